/*
 * Exposes a bindable ResponsibleParty on a control built on OurBaseUserControl and adds to its
 * cleanup. The static change callback forwards to a virtual instance method, which is empty here
 * and can be overridden. Cleanup runs the base cleanup first and then the cleanup of the
 * userDefinedTextLink element.
 */
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.ResponsiblePartyControls
{
    /// <summary>
    /// Interaction logic for ResponsiblePartyBiographical.xaml
    /// </summary>
    public partial class ResponsiblePartyBiographical : OurBaseUserControl
    {
        public ResponsiblePartyBiographical()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Extends the base cleanup so the userDefinedTextLink child is also cleaned up whenever
        /// this control is.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            userDefinedTextLink.Cleanup();
        }

        public ResponsibleParty ResponsibleParty
        {
            get { return (ResponsibleParty)GetValue(ResponsiblePartyProperty); }
            set { SetValue(ResponsiblePartyProperty, value); }
        }

        public static readonly DependencyProperty ResponsiblePartyProperty =
            DependencyProperty.Register("ResponsibleParty", typeof(ResponsibleParty), typeof(ResponsiblePartyBiographical), new FrameworkPropertyMetadata(null, OnResponsiblePartyChanged));

        private static void OnResponsiblePartyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResponsiblePartyBiographical)d).OnResponsiblePartyChanged(e);
        }

        protected virtual void OnResponsiblePartyChanged(DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
