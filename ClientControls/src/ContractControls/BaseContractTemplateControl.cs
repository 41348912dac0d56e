using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Base of the contract template fee creators. MaxPercent is the part of the template (a
    /// fraction of one) that percentages may still take; the template editor lowers it as fees
    /// are allocated, and at 0 no percentage fee can be added.
    /// </summary>
    public class BaseContractTemplateControl : OurBaseUserControl
    {
        public float MaxPercent
        {
            get { return (float)GetValue(MaxPercentProperty); }
            set { SetValue(MaxPercentProperty, value); }
        }

        public static readonly DependencyProperty MaxPercentProperty =
            DependencyProperty.Register("MaxPercent", typeof(float), typeof(BaseContractTemplateControl), new FrameworkPropertyMetadata(1.0f));
    }
}
