/*
 * Window that keeps a point balance, a count of points earned and a PatientRewardSettings object
 * as dependency properties, which callers or bindings set after construction. The code-behind has
 * no logic beyond InitializeComponent and the property wrappers.
 */
using System.Windows;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.SignIn
{
    /// <summary>
    /// Interaction logic for PointAccumulationWindow.xaml
    /// </summary>
    public partial class PointAccumulationWindow : Window
    {
        /// <summary>
        /// Starts at 0 until set, and the wrapper applies no range check, so any int, negative
        /// included, is stored as given.
        /// </summary>
        public static readonly DependencyProperty PointBalanceProperty =
            DependencyProperty.Register("PointBalance", typeof (int), typeof (PointAccumulationWindow),
                                        new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Also starts at 0; it is kept apart from PointBalance and is not added to it here.
        /// </summary>
        public static readonly DependencyProperty PointsEarnedProperty =
            DependencyProperty.Register("PointsEarned", typeof (int), typeof (PointAccumulationWindow),
                                        new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Defaults to null, so anything that reads Settings must allow for it never having been
        /// set.
        /// </summary>
        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register("Settings", typeof (PatientRewardSettings), typeof (PointAccumulationWindow),
                                        new FrameworkPropertyMetadata(null));

        public PointAccumulationWindow()
        {
            InitializeComponent();
        }

        public int PointBalance
        {
            get { return (int) GetValue(PointBalanceProperty); }
            set { SetValue(PointBalanceProperty, value); }
        }

        public int PointsEarned
        {
            get { return (int) GetValue(PointsEarnedProperty); }
            set { SetValue(PointsEarnedProperty, value); }
        }

        public PatientRewardSettings Settings
        {
            get { return (PatientRewardSettings) GetValue(SettingsProperty); }
            set { SetValue(SettingsProperty, value); }
        }
    }
}
