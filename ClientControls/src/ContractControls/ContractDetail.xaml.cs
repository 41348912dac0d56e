/*
 * A user control that exposes one ledger account as its SelectedContract dependency property. When
 * the value changes, the static callback hands the change to a virtual instance hook that is empty
 * here, so derived controls can react. Cleanup runs the base cleanup first and then cleans the
 * percentage bar container.
 */
using System.Windows;
using System.Windows.Controls;

using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls {
	public partial class ContractDetail : OurBaseUserControl {

		public static readonly DependencyProperty SelectedContractProperty = DependencyProperty.Register(
			"SelectedContract", typeof(LedgerAccount), typeof(ContractDetail), new FrameworkPropertyMetadata((LedgerAccount)null, new PropertyChangedCallback(OnSelectedContractChanged))
		);

		public ContractDetail() {
			this.InitializeComponent();
		}

		/// <summary>
		/// The hook does nothing in this class. Override it to react to a new SelectedContract,
		/// using e.OldValue and e.NewValue.
		/// </summary>
		protected virtual void OnSelectedContractChanged(DependencyPropertyChangedEventArgs e) { }

		#region Methods

		public override void Cleanup()
		{
			base.Cleanup();
			contractPercentageBarContainer.Cleanup();
		}

		public LedgerAccount SelectedContract {
      get { return (LedgerAccount)GetValue(SelectedContractProperty); }
      set { SetValue(SelectedContractProperty, value); }
    }

    /// <summary>
    /// WPF needs a static callback. It casts the sender back to this control and calls the instance
    /// hook.
    /// </summary>
    private static void OnSelectedContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((ContractDetail)d).OnSelectedContractChanged(e);
    }

		#endregion Methods

	}
}
