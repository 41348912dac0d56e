/*
 * Shows a list of contract accounts in a data grid and reports the grid's current row as
 * SelectedContract. Whenever a non-null Contracts list is set, it is wrapped in a new BindingList
 * exposed as ContractBindingList. The XAML can bind that list and IsReadOnly, which defaults to
 * true.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Dorvolor.DataTypes.DataClasses;
using Xceed.Wpf.Controls;
using Xceed.Wpf.DataGrid;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    public partial class ContractAllocationViewer : OurBaseUserControl
    {
        #region Properties

        public bool IsReadOnly
        {
            get { return (bool) GetValue( IsReadOnlyProperty ); }
            set { SetValue( IsReadOnlyProperty, value ); }
        }
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register( "IsReadOnly", typeof( bool ),
            typeof( ContractAllocationViewer ),
            new FrameworkPropertyMetadata( true ) );

        public BindingList<LedgerAccount> ContractBindingList
        {
            get { return (BindingList<LedgerAccount>) GetValue( ContractBindingListProperty ); }
            set { SetValue( ContractBindingListProperty, value ); }
        }
        public static readonly DependencyProperty ContractBindingListProperty =
            DependencyProperty.Register( "ContractBindingList", typeof( BindingList<LedgerAccount> ),
            typeof( ContractAllocationViewer ),
            new FrameworkPropertyMetadata( null ) );

        public List<LedgerAccount> Contracts
        {
            get { return (List<LedgerAccount>) GetValue( ContractsProperty ); }
            set { SetValue( ContractsProperty, value ); }
        }
        public static readonly DependencyProperty ContractsProperty =
            DependencyProperty.Register( "Contracts", typeof( List<LedgerAccount> ),
            typeof( ContractAllocationViewer ),
            new FrameworkPropertyMetadata( null, OnContractsChanged ) );

        private static void OnContractsChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ContractAllocationViewer) d ).OnContractsChanged( e );
        }

        public LedgerAccount SelectedContract
        {
            get { return (LedgerAccount) GetValue( SelectedContractProperty ); }
            set { SetValue( SelectedContractProperty, value ); }
        }
        public static readonly DependencyProperty SelectedContractProperty =
            DependencyProperty.Register( "SelectedContract", typeof( LedgerAccount ),
            typeof( ContractAllocationViewer ),
            new FrameworkPropertyMetadata( null, OnSelectedContractChanged ) );

        private static void OnSelectedContractChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ContractAllocationViewer) d ).OnSelectedContractChanged( e );
        }

        #endregion // Properties

        #region Constructor

        public ContractAllocationViewer()
        {
            InitializeComponent();
        }

        #endregion // Constructor

        #region Event Handlers

        /// <summary>
        /// A null Contracts leaves the previous ContractBindingList in place rather than clearing
        /// it.
        /// </summary>
        protected virtual void OnContractsChanged( DependencyPropertyChangedEventArgs e )
        {
            if ( Contracts == null )
            {
                return;
            }

            ContractBindingList = new BindingList<LedgerAccount>( Contracts );
        }

        protected virtual void OnSelectedContractChanged( DependencyPropertyChangedEventArgs e )
        {

        }

        /// <summary>
        /// Pushes the grid's selection out through SelectedContract so bound consumers see the
        /// chosen account; a non-account item yields null.
        /// </summary>
        private void DataGridControl_SelectionChanged( object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e )
        {
            var ctrl = sender as DataGridControl;
            if ( ctrl == null )
            {
                return;
            }

            SelectedContract = ctrl.SelectedItem as LedgerAccount;
        }

        /// <summary>
        /// Selecting the whole value on focus lets typing replace the amount instead of appending
        /// to it.
        /// </summary>
        private void NumericTextBox_GotFocus( object sender, RoutedEventArgs e )
        {
            var ctrl = sender as NumericTextBox;
            if ( ctrl == null )
            {
                return;
            }

            ctrl.SelectAll();
        }

        #endregion // Event Handlers
    }
}
