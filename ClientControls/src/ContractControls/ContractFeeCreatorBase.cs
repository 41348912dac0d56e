using System;
using System.Windows;
using System.Windows.Input;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Base of the contract fee creators (initial, retention, adjustment, period). It holds the
    /// contract the new fees are added to and the create command; each creator says when the
    /// command can run and builds the fees. The look (the creator's content beside an Add button
    /// bound to the command) comes from Themes/Generic.xaml.
    /// </summary>
    public class ContractFeeCreatorBase : OurBaseUserControl
    {
        private static RoutedCommand _createContractFeeCommand;

        static ContractFeeCreatorBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ContractFeeCreatorBase), new FrameworkPropertyMetadata(typeof(ContractFeeCreatorBase)));

            _createContractFeeCommand = new RoutedCommand("CreateContractFee", typeof(ContractFeeCreatorBase));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeCreatorBase),
                new CommandBinding(CreateContractFeeCommand, OnExecuteCreateContractFeeCommand, OnQueryCreateContractFeeCommand));
        }

        public static RoutedCommand CreateContractFeeCommand
        {
            get { return _createContractFeeCommand; }
        }

        public LedgerAccount Contract
        {
            get { return (LedgerAccount)GetValue(ContractProperty); }
            set { SetValue(ContractProperty, value); }
        }

        public static readonly DependencyProperty ContractProperty =
            DependencyProperty.Register("Contract", typeof(LedgerAccount), typeof(ContractFeeCreatorBase),
                new FrameworkPropertyMetadata(null, OnContractChanged));

        private static void OnContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractFeeCreatorBase)d).OnContractChanged(e);
        }

        /// <summary>
        /// Follows the transactions of the new contract only, so a replaced contract no longer
        /// refreshes the creator.
        /// </summary>
        protected virtual void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((LedgerAccount)e.OldValue).TransactionsChanged -= Contract_TransactionsChanged;
            }
            if (e.NewValue != null)
            {
                ((LedgerAccount)e.NewValue).TransactionsChanged += Contract_TransactionsChanged;
            }
        }

        /// <summary>
        /// Called after the contract's transactions changed, e.g. when a fee was added or deleted.
        /// </summary>
        protected virtual void OnTransactionsChanged()
        {
        }

        protected virtual bool CanCreateContractFeeCommandExecute()
        {
            return Contract != null;
        }

        protected virtual void OnCreateContractFeeCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
        }

        public override void Cleanup()
        {
            Contract = null;
            base.Cleanup();
        }

        private void Contract_TransactionsChanged(object sender, EventArgs e)
        {
            OnTransactionsChanged();
        }

        private static void OnQueryCreateContractFeeCommand(object target, CanExecuteRoutedEventArgs args)
        {
            var creator = target as ContractFeeCreatorBase;
            if (creator == null)
            {
                return;
            }

            args.CanExecute = creator.CanCreateContractFeeCommandExecute();
        }

        private static void OnExecuteCreateContractFeeCommand(object target, ExecutedRoutedEventArgs args)
        {
            var creator = target as ContractFeeCreatorBase;
            if (creator == null)
            {
                return;
            }

            creator.OnCreateContractFeeCommandExecute(target, args);
        }
    }
}
