using Dorvolor.DataTypes.Enumerations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevComponents.WpfRibbon;
using DevComponents.WpfDock.themes;
using System.Windows;

namespace Dorvolor.Client
{
    /// <summary>
    /// This class serves as the base class for the individual application theme.
    /// </summary>
    public class OurBaseTheme : INotifyPropertyChanged
    {
        /// <summary>
        /// The local variable that hold the list of the resource dictionaries for the theme
        /// </summary>
        private List<string> _resourceDictionaryPaths;

        /// <summary>
        /// The local variable that hold the theme discription
        /// </summary>
        private string _description;

        /// <summary>
        /// The local variable that hold the theme name
        /// </summary>
        private string _name;

        /// <summary>
        /// The local variable that hold the boolean value whether the theme
        /// would like to display the optional images or not.
        /// </summary>
        private Boolean _showOptionalImages;

        /// <summary>
        /// The local Office 2013 seed for the dock
        /// </summary>
        private Office2013DockThemeSeed _office2013ThemeSeedDock = Office2013DockThemeSeed.Default;

        /// <summary>
        /// The local Office 2013 seed for the schedule
        /// </summary>
        private DevComponents.WpfSchedule.Themes.Office2013DockThemeSeed _office2013ThemeSeedSchedule = DevComponents.WpfSchedule.Themes.Office2013DockThemeSeed.Default;

        /// <summary>
        /// The local Office 2013 seed for the editors
        /// </summary>
        private DevComponents.WpfEditors.Themes.Office2013DockThemeSeed _office2013ThemeSeedEditors = DevComponents.WpfEditors.Themes.Office2013DockThemeSeed.Default;

        /// <summary>
        /// The local Office 2013 seed for the ribbon
        /// </summary>
        private Office2013ThemeSeed _office2013ThemeSeedRibbon = Office2013ThemeSeed.Default;

        /// <summary>
        /// The wallpaper to display on the operator startup page
        /// </summary>
        private WallpaperType _operatorStartPageWallpaper;

        /// <summary>
        /// The parameterless constructor required to create derived class
        /// </summary>
        public OurBaseTheme()
        {
        }

        /// <summary>
        /// An override that allows for setting a theme-specific color palette.  This will be
        /// used instead of the 3 color palette settings that are defined by the user.  So this
        /// allows a theme to use a fixed color palette, or to use a color palette defined by the user.
        /// </summary>
        public OurBaseTheme ColorPaletteOverride { get; set; }

        /// <summary>
        /// Theme Name getter property
        /// </summary>
        public string Name
        {
            // Name is the runtime class name of the derived theme, so renaming a theme class
            // changes its Name, and with it the Description fallback. Two theme classes with the
            // same name in different namespaces get the same Name.
            get
            {
                // Invoke getter
                return this.GetType().Name;
            }
        }

        /// <summary>
        /// Resource Dictionary getter property
        /// </summary>
        public List<string> ResourceDictionaryPaths
        {
            get
            {
                // The list is created on first read, so this property never returns null. Callers
                // add their paths to the returned list itself, and adding or removing paths raises
                // no PropertyChanged.
                if (this._resourceDictionaryPaths == null)
                {
                    this._resourceDictionaryPaths = new List<string>();
                }
                // Invoke getter
                return this._resourceDictionaryPaths;
            }
        }

        /// <summary>
        /// Defines the property change event which can be used to notify the property changes 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the change event for the specified property
        /// </summary>
        /// <param name="name">The property name to raise the change event for</param>
        public void RaisePropertyChanged(string name)
        {
            // With no subscribers the call does nothing. The name passed must match the property
            // name exactly, or bound views will not refresh.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Description getter property
        /// </summary>
        public string Description
        {
            // Both null and an empty string fall back to Name, so assigning "" brings back the
            // class name rather than showing a blank description.
            get
            {
                // Check if the value is set or not
                if (String.IsNullOrEmpty(this._description))
                {
                    // Return the theme name as description id the
                    // description is not set yet
                    return this.Name;
                }
                return this._description;
            }
            set
            {
                // Set the description
                this._description = value;
                // The event is raised on every assignment, even when the value is unchanged. The
                // same holds for the other setters below.
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Return true if the theme would like to display
        /// the optional images, otherwise returns false
        /// </summary>
        public Boolean ShowOptionalImages
        {
            get
            {
                return this._showOptionalImages;
            }
            set
            {
                // Set the optionalLogo value
                this._showOptionalImages = value;
                RaisePropertyChanged("ShowOptionalImages");
            }
        }

        /// <summary>
        /// The Office2013 seed for the dock
        /// </summary>
        public Office2013DockThemeSeed Office2013ThemeSeedDock
        {
            get
            {
                return this._office2013ThemeSeedDock;
            }
            set
            {
                // Each seed starts at its own library's Default value. The schedule and editor
                // seeds use types of the same name from their own DevComponents namespaces, so
                // each control library is seeded separately.
                this._office2013ThemeSeedDock = value;
                RaisePropertyChanged("Office2013ThemeSeedDock");
            }
        }

        /// <summary>
        /// The Office2013 seed for the schedule
        /// </summary>
        public DevComponents.WpfSchedule.Themes.Office2013DockThemeSeed Office2013ThemeSeedSchedule
        {
            get
            {
                return this._office2013ThemeSeedSchedule;
            }
            set
            {
                this._office2013ThemeSeedSchedule = value;
                RaisePropertyChanged("Office2013ThemeSeedSchedule");
            }
        }

        /// <summary>
        /// The Office2013 seed for the editors
        /// </summary>
        public DevComponents.WpfEditors.Themes.Office2013DockThemeSeed Office2013ThemeSeedEditors
        {
            get
            {
                return this._office2013ThemeSeedEditors;
            }
            set
            {
                this._office2013ThemeSeedEditors = value;
                RaisePropertyChanged("Office2013ThemeSeedEditors");
            }
        }

        /// <summary>
        /// The Office2013 seed for the ribbon
        /// </summary>
        public Office2013ThemeSeed Office2013ThemeSeedRibbon
        {
            get
            {
                return this._office2013ThemeSeedRibbon;
            }
            set
            {
                this._office2013ThemeSeedRibbon = value;
                RaisePropertyChanged("Office2013ThemeSeedRibbon");
            }
        }

        /// <summary>
        /// The wallpaper to display on the operator startup page when this theme is selected
        /// </summary>
        public WallpaperType OperatorStartPageWallpaper
        {
            get
            {
                // Until it is set, this holds the default (zero) value of WallpaperType.
                return this._operatorStartPageWallpaper;
            }
            set
            {
                this._operatorStartPageWallpaper = value;
                RaisePropertyChanged("OperatorStartPageWallpaper");
            }
        }

        /// <summary>
        /// Enables a theme to decide whether it is enabled (appears in the theme list)
        /// or not. This is a runtime choice, and can be made on any criteria that make sense.
        /// </summary>
        /// <returns>Whether the theme should be enabled, and hence appear in the theme list</returns>
        protected virtual Boolean IsThemeActive()
        {
            // Derived themes override this to hide themselves from the theme list. The base class
            // always lists itself.
            return true;
        }

        /// <summary>
        /// Returns whether the theme is active, and should appear in the theme list
        /// </summary>
        public Boolean IsActive
        {
            get
            {
                // This is evaluated on every read, with no caching and no change notification, so
                // a change in the criteria only shows when the theme list is read again.
                return this.IsThemeActive();
            }
        }
    }
}
