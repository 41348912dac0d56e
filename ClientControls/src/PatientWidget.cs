using Dorvolor.DataTypes;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base class for the widgets that show the data of a patient folder
    /// </summary>
    public class PatientWidget : Widget
    {
        // Data
            
        public PatientFolderData Data
        {
            get { return (PatientFolderData)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// The default is null, so subclasses must cope with no patient folder being set.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(PatientFolderData), typeof(PatientWidget),
                new FrameworkPropertyMetadata(null));

        // Constructor

        public PatientWidget()
        {
        }

        /// <summary>
        /// The id is passed to Widget, where it keys the settings lookup.
        /// </summary>
        public PatientWidget(string widgetId) : base(widgetId)
        {
        }
    }
}
