namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using DataTypes.DataClasses;

    /// <summary>
    /// Base of the contract progress bars: shows Header over a bar filled to Percent (0 to 1) with
    /// BarMaximum at its end. Each bar computes its Percent from the Contract, again whenever the
    /// contract's transactions or amounts change. The look comes from Themes/Generic.xaml.
    /// </summary>
    public abstract class ContractPercentageBar : OurBaseControl
    {
        static ContractPercentageBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ContractPercentageBar), new FrameworkPropertyMetadata(typeof(ContractPercentageBar)));
        }

        public LedgerAccount Contract
        {
            get { return (LedgerAccount)GetValue(ContractProperty); }
            set { SetValue(ContractProperty, value); }
        }

        public static readonly DependencyProperty ContractProperty =
            DependencyProperty.Register("Contract", typeof(LedgerAccount), typeof(ContractPercentageBar),
                new FrameworkPropertyMetadata(null, OnContractChanged));

        private static void OnContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractPercentageBar)d).OnContractChanged(e);
        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(ContractPercentageBar), new FrameworkPropertyMetadata(string.Empty));

        public double Percent
        {
            get { return (double)GetValue(PercentProperty); }
            set { SetValue(PercentProperty, value); }
        }

        public static readonly DependencyProperty PercentProperty =
            DependencyProperty.Register("Percent", typeof(double), typeof(ContractPercentageBar), new FrameworkPropertyMetadata(0d));

        public string BarMaximum
        {
            get { return (string)GetValue(BarMaximumProperty); }
            set { SetValue(BarMaximumProperty, value); }
        }

        public static readonly DependencyProperty BarMaximumProperty =
            DependencyProperty.Register("BarMaximum", typeof(string), typeof(ContractPercentageBar), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Sets Percent and BarMaximum from the Contract.
        /// </summary>
        protected abstract void CalculateProgressPercentage();

        protected virtual void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((LedgerAccount)e.OldValue).PropertyChanged -= Contract_PropertyChanged;
            }
            if (e.NewValue != null)
            {
                ((LedgerAccount)e.NewValue).PropertyChanged += Contract_PropertyChanged;
            }
            CalculateProgressPercentage();
        }

        public override void Cleanup()
        {
            Contract = null;
            base.Cleanup();
        }

        private void Contract_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Transactions" || e.PropertyName == "AllocatedAmount")
            {
                CalculateProgressPercentage();
            }
        }
    }
}
