/*
 * Keeps correspondence history filter settings as WPF dependency properties: a display-all flag
 * that defaults to true, and a collection of HistoryCategory items.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Settings.DorvolorMainSubSettings
{
    public class ProfessionalFolder : DependencyObject
    {
        /// <summary>
        /// Only a default value is given to FrameworkPropertyMetadata, so no framework options such
        /// as inheritance or layout effects are set.
        /// </summary>
        public static readonly DependencyProperty CorrespondenceHistoryFilterDisplayAllProperty =
           DependencyProperty.Register("CorrespondenceHistoryFilterDisplayAll",
           typeof(bool), typeof(ProfessionalFolder), new FrameworkPropertyMetadata(true));

        public bool CorrespondenceHistoryFilterDisplayAll
        {
            get
            {
                return (bool)GetValue(CorrespondenceHistoryFilterDisplayAllProperty);
            }
            set
            {
                SetValue(CorrespondenceHistoryFilterDisplayAllProperty, value);
            }
        }

        /// <summary>
        /// The default collection is created once at registration, so every instance without its
        /// own value returns that same object, and items added through the getter appear on all
        /// such instances; assigning a new collection gives an instance its own.
        /// </summary>
        public static readonly DependencyProperty CorrespondenceHistoryFilterProperty =
            DependencyProperty.Register("CorrespondenceHistoryFilter",
            typeof(ObservableCollection<HistoryCategory>), typeof(ProfessionalFolder), new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));

        /// <summary>
        /// Control History Window Table Filter Based on catIds
        /// </summary>
        public ObservableCollection<HistoryCategory> CorrespondenceHistoryFilter
        {
            get
            {
                return (ObservableCollection<HistoryCategory>)GetValue(CorrespondenceHistoryFilterProperty);
            }
            set
            {
                SetValue(CorrespondenceHistoryFilterProperty, value);
            }
        }
    }
}
