/*
 * Stores layout settings for a set of panels as WPF dependency properties, with each panel
 * described by an int position and a bool visibility flag. Each pair is registered once, when the
 * type is first used, and read back through GetValue, which returns a locally set value or the
 * metadata default. Every position defaults to 1, so until positions are set all panels report the
 * same position and ordering by it cannot separate them. All visibility flags default to true
 * except CompensationHistoryPanelVisible, which starts false.
 */
using System.Windows;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Microsoft.Win32;

namespace Dorvolor.Client.SettingsSubClass.DorvolorMainSettings
{
    public class HrPanels : DependencyObject
    {     
        /// <summary>
        /// The wrapper sits above its field, which is harmless: the getter reads the static field
        /// only when called, and by then every static field has been initialized.
        /// </summary>
        public int PersonalPanelPosition
        {
            get { return (int)GetValue(PersonalPanelPositionProperty); }
            set { SetValue(PersonalPanelPositionProperty, value); }
        }
        /// <summary>
        /// Register checks the default of 1 against typeof(int); the name string must stay equal to
        /// the wrapper name for XAML and binding lookups.
        /// </summary>
        public static readonly DependencyProperty PersonalPanelPositionProperty =
            DependencyProperty.Register("PersonalPanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        /// <summary>
        /// Visibility is stored apart from position, so hiding a panel leaves its position value
        /// unchanged.
        /// </summary>
        public bool PersonalPanelVisible
        {
            get { return (bool)GetValue(PersonalPanelVisibleProperty); }
            set { SetValue(PersonalPanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty PersonalPanelVisibleProperty =
            DependencyProperty.Register("PersonalPanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));






        /// <summary>
        /// Same default of 1 as the personal panel, so the two share a position until one is set;
        /// nothing here keeps positions unique.
        /// </summary>
        public int EmergencyPanelPosition
        {
            get { return (int)GetValue(EmergencyPanelPositionProperty); }
            set { SetValue(EmergencyPanelPositionProperty, value); }
        }
        /// <summary>
        /// No validate callback is passed to Register, so any int, including 0 or a negative
        /// number, is accepted as a position.
        /// </summary>
        public static readonly DependencyProperty EmergencyPanelPositionProperty =
            DependencyProperty.Register("EmergencyPanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool EmergencyPanelVisible
        {
            get { return (bool)GetValue(EmergencyPanelVisibleProperty); }
            set { SetValue(EmergencyPanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty EmergencyPanelVisibleProperty =
            DependencyProperty.Register("EmergencyPanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));







        /// <summary>
        /// Adding a panel means a new int and bool registration with names unique to HrPanels,
        /// since a repeated name throws when the type initializes.
        /// </summary>
        public int FamilyPanelPosition
        {
            get { return (int)GetValue(FamilyPanelPositionProperty); }
            set { SetValue(FamilyPanelPositionProperty, value); }
        }
        public static readonly DependencyProperty FamilyPanelPositionProperty =
            DependencyProperty.Register("FamilyPanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool FamilyPanelVisible
        {
            get { return (bool)GetValue(FamilyPanelVisibleProperty); }
            set { SetValue(FamilyPanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty FamilyPanelVisibleProperty =
            DependencyProperty.Register("FamilyPanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));










        /// <summary>
        /// GetValue and SetValue throw InvalidOperationException when called from a thread other
        /// than the one that owns this instance.
        /// </summary>
        public int OfficePanelPosition
        {
            get { return (int)GetValue(OfficePanelPositionProperty); }
            set { SetValue(OfficePanelPositionProperty, value); }
        }
        public static readonly DependencyProperty OfficePanelPositionProperty =
            DependencyProperty.Register("OfficePanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool OfficePanelVisible
        {
            get { return (bool)GetValue(OfficePanelVisibleProperty); }
            set { SetValue(OfficePanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty OfficePanelVisibleProperty =
            DependencyProperty.Register("OfficePanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));








        /// <summary>
        /// The registration is shared by all instances, but SetValue stores a local value per
        /// instance, so setting a position on one HrPanels leaves others unchanged.
        /// </summary>
        public int ChecklistPanelPosition
        {
            get { return (int)GetValue(ChecklistPanelPositionProperty); }
            set { SetValue(ChecklistPanelPositionProperty, value); }
        }
        public static readonly DependencyProperty ChecklistPanelPositionProperty =
            DependencyProperty.Register("ChecklistPanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool ChecklistPanelVisible
        {
            get { return (bool)GetValue(ChecklistPanelVisibleProperty); }
            set { SetValue(ChecklistPanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty ChecklistPanelVisibleProperty =
            DependencyProperty.Register("ChecklistPanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));







        /// <summary>
        /// Example: if only NotepadPanelPosition is set to 3, it reads 3 while every other position
        /// still reads the default 1.
        /// </summary>
        public int NotepadPanelPosition
        {
            get { return (int)GetValue(NotepadPanelPositionProperty); }
            set { SetValue(NotepadPanelPositionProperty, value); }
        }
        public static readonly DependencyProperty NotepadPanelPositionProperty =
            DependencyProperty.Register("NotepadPanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool NotepadPanelVisible
        {
            get { return (bool)GetValue(NotepadPanelVisibleProperty); }
            set { SetValue(NotepadPanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty NotepadPanelVisibleProperty =
            DependencyProperty.Register("NotepadPanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));







        public int CorrespondencePanelPosition
        {
            // GetValue returns object; the unboxing cast holds because the stored value is always
            // a boxed int, as SetValue rejects other types.
            get { return (int)GetValue(CorrespondencePanelPositionProperty); }
            set { SetValue(CorrespondencePanelPositionProperty, value); }
        }
        public static readonly DependencyProperty CorrespondencePanelPositionProperty =
            DependencyProperty.Register("CorrespondencePanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool CorrespondencePanelVisible
        {
            get { return (bool)GetValue(CorrespondencePanelVisibleProperty); }
            set { SetValue(CorrespondencePanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty CorrespondencePanelVisibleProperty =
            DependencyProperty.Register("CorrespondencePanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));


        public int CompensationPanelPosition
        {
            get { return (int)GetValue(CompensationPanelPositionProperty); }
            set { SetValue(CompensationPanelPositionProperty, value); }
        }
        public static readonly DependencyProperty CompensationPanelPositionProperty =
            DependencyProperty.Register("CompensationPanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool CompensationPanelVisible
        {
            get { return (bool)GetValue(CompensationPanelVisibleProperty); }
            set { SetValue(CompensationPanelVisibleProperty, value); }
        }
        public static readonly DependencyProperty CompensationPanelVisibleProperty =
            DependencyProperty.Register("CompensationPanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(true));




        public int CompensationHistoryPanelPosition
        {
            get { return (int)GetValue(CompensationHistoryPanelPositionProperty); }
            set { SetValue(CompensationHistoryPanelPositionProperty, value); }
        }
        public static readonly DependencyProperty CompensationHistoryPanelPositionProperty =
            DependencyProperty.Register("CompensationHistoryPanelPosition", typeof(int), typeof(HrPanels), new PropertyMetadata(1));

        public bool CompensationHistoryPanelVisible
        {
            get { return (bool)GetValue(CompensationHistoryPanelVisibleProperty); }
            set { SetValue(CompensationHistoryPanelVisibleProperty, value); }
        }
        /// <summary>
        /// Unlike every other panel flag, this one defaults to false, so it reads false until set
        /// to true while its position still reads 1.
        /// </summary>
        public static readonly DependencyProperty CompensationHistoryPanelVisibleProperty =
            DependencyProperty.Register("CompensationHistoryPanelVisible", typeof(bool), typeof(HrPanels), new PropertyMetadata(false));
    }
}
