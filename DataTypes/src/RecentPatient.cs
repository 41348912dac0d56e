namespace Dorvolor.DataTypes
{
    using System.Windows;

    /// <summary>
    /// Patient for log on default selection
    /// </summary>
    public class RecentPatient : DependencyObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order"> Order </param>
        /// <param name="patient"> Patient </param>
        public RecentPatient(int order, Patient patient)
        {
            // As a DependencyObject, an instance belongs to the thread that created it, and Order
            // must be read and set on that thread.
            Order = order;
            Patient = patient;
        }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public RecentPatient()
        {
        }

        /// <summary>
        /// Patient
        /// </summary>
        public Patient Patient { get; set; }

        /// <summary>
        /// Order
        /// </summary>
        public int Order
        {
            // Order is a dependency property, so bindings see its changes, while Patient is a
            // plain property and raises nothing. Its default of 0 comes from the registered
            // metadata, which keeps the int cast valid.
            get { return (int)GetValue(OrderProperty); }
            set { SetValue(OrderProperty, value); }
        }

        /// <summary>
        /// Order property
        /// </summary>
        public static readonly DependencyProperty OrderProperty =
            DependencyProperty.Register("Order", typeof(int), typeof(RecentPatient), new FrameworkPropertyMetadata(0));
    }
}
