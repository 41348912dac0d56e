/*
 * Base for ribbon widgets that holds the widget's id, a set of capability flags, the class names
 * used for its settings and the settings object itself. LoadWidgetSettings resolves the settings
 * type by name and fetches the instance for this WidgetId from the shared Settings.Widgets.Default
 * store. Cleanup hands that instance back to the store and clears the reference. Refresh, Search
 * and OnLayoutModeChanged do nothing here and are left for subclasses to override.
 */
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.WidgetSettings;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base class for all the widgets in the ribbon
    /// </summary>
    public class Widget : OurBasePage
    {
        private WidgetSettings _widgetSettings;

        // The id of the widget
        public string WidgetId { get; set; }
        /// <summary>
        /// These flags and class names are plain properties with no change notification, so a
        /// binding to one of them only sees the value it reads first.
        /// </summary>
        public bool IsMultipleAllowed { get; set; }

        public bool HasSettings { get; set; }
        public bool HasRefresh { get; set; }
        public bool HasClose { get; set; }
        public bool HasFloat { get; set; }
        public bool HasSearch { get; set; }

        public string SettingsClassName { get; set; }
        public string SettingsEditorClassName { get; set; }

        public virtual void OnLayoutModeChanged(OurBasePanelLayoutModes newMode)
        {
        }

        /// <summary>
        /// Backed by an ordinary field rather than a dependency property, so setting it raises no
        /// change notification.
        /// </summary>
        public WidgetSettings WidgetSettings
        {
            get { return _widgetSettings; }
            set { _widgetSettings = value; }
        }

        // Dependency Properties

        // Icon

        public Image Icon
        {
            get { return (Image)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(Image), typeof(Widget),
                new FrameworkPropertyMetadata(null));

        // StatusBarText

        public string StatusBarText
        {
            get { return (string)GetValue(StatusBarTextProperty); }
            set { SetValue(StatusBarTextProperty, value); }
        }

        public static readonly DependencyProperty StatusBarTextProperty =
            DependencyProperty.Register("StatusBarText", typeof(string), typeof(Widget),
                new FrameworkPropertyMetadata(null));

        // Constructor

        public Widget()
        {
        }

        public Widget(string widgetId)
        {
            WidgetId = widgetId;
        }

        public virtual void Cleanup()
        {
            base.Cleanup();

            // The reference is null when settings were never loaded or were already removed, so a
            // repeated Cleanup stops here.
            if (WidgetSettings == null)
                return;

            Settings.Widgets.Default.RemoveWidgetSettings(WidgetSettings);
            WidgetSettings = null;
        }

        protected void LoadWidgetSettings()
        {
            // Needs HasSettings and a non-empty class name; otherwise WidgetSettings keeps its
            // current value.
            if (HasSettings && (SettingsClassName != null) && (SettingsClassName != ""))
            {
                // Type.GetType needs an assembly-qualified name unless the type is in the calling
                // assembly or mscorlib.
                Type settingsType = Type.GetType(SettingsClassName);
                // The store is keyed by both type and WidgetId, so the id must be set, for example
                // through the id constructor, before this runs.
                WidgetSettings = Settings.Widgets.Default.GetWidgetSettings(settingsType, WidgetId);               
            }
        }

        public virtual void Refresh()
        {
        }

        public virtual void Search(string searchText)
        {
        }
    }
}
