using System.Windows;
using System.Collections.ObjectModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Client.Settings.DorvolorMainSubSettings

{
    /// <summary>
    /// Holds the same pair of correspondence history filter settings as PatientPanels, registered
    /// separately on this type. Values are not shared between the two classes.
    /// </summary>
    public class RespartyFolder : DependencyObject

    {
        /// <summary>
        /// Flag to indicate that the Correspondence History filter has been set to display all (blank Notepad Category filter)
        /// </summary>
        public bool CorrespondenceHistoryFilterDisplayAll
        {
            // Defaults to true, meaning a blank filter that shows every category.
            get { return (bool)GetValue(CorrespondenceHistoryFilterDisplayAllProperty); }
            set { SetValue(CorrespondenceHistoryFilterDisplayAllProperty, value); }
        }

        /// <summary>
        /// CorrespondenceHistoryFilterDisplayAll Dependency Property.
        /// </summary>
        public static readonly DependencyProperty CorrespondenceHistoryFilterDisplayAllProperty =
                DependencyProperty.Register ("CorrespondenceHistoryFilterDisplayAll", typeof (bool), typeof (RespartyFolder), new FrameworkPropertyMetadata (true));

        #region CorrespondenceHistoryFilter


        /// <summary>
        /// The Correspondence History filter 
        /// </summary>
        public ObservableCollection<HistoryCategory> CorrespondenceHistoryFilter
        {
            // The default collection is one object created in the metadata and shared by every
            // RespartyFolder that has not assigned its own. Items added to it without first
            // assigning a new collection are seen by all those instances.
            get { return (ObservableCollection<HistoryCategory>)GetValue(CorrespondenceHistoryFilterProperty); }
            set { SetValue(CorrespondenceHistoryFilterProperty, value); }
        }

        /// <summary>
        /// CorrespondenceHistoryFilter Dependency Property.
        /// </summary>
        public static readonly DependencyProperty CorrespondenceHistoryFilterProperty =
                DependencyProperty.Register (
                    "CorrespondenceHistoryFilter",
                    typeof (ObservableCollection<HistoryCategory>),
                    typeof (RespartyFolder),
                    new FrameworkPropertyMetadata (new ObservableCollection<HistoryCategory> ()));


        #endregion


    }
}
