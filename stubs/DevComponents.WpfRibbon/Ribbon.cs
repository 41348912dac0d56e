// Stand-ins for the vendor's ribbon (not served by any registry), written from their callers
// (ClientControls, MelsaFen): a ribbon is a row of tabs under a quick access toolbar whose
// selected tab shows its content unless the ribbon is minimized; a tab holds a RibbonBarPanel of
// RibbonBars; a RibbonBar is a titled group of controls with a dialog launcher button, whose drop
// down PopulateDialog fills with the bar's hidden controls.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevComponents.WpfRibbon
{
    public class RibbonWindow : Window
    {
    }

    public class Ribbon : TabControl
    {
        public static readonly DependencyProperty IsMinimizedProperty =
            DependencyProperty.Register("IsMinimized", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty QuickAccessToolBarProperty =
            DependencyProperty.Register("QuickAccessToolBar", typeof(QuickAccessToolBar), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        static Ribbon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ribbon), new FrameworkPropertyMetadata(typeof(Ribbon)));
        }

        /// <summary>A minimized ribbon shows its tabs but not the selected tab's content.</summary>
        public bool IsMinimized
        {
            get { return (bool)GetValue(IsMinimizedProperty); }
            set { SetValue(IsMinimizedProperty, value); }
        }

        public QuickAccessToolBar QuickAccessToolBar
        {
            get { return (QuickAccessToolBar)GetValue(QuickAccessToolBarProperty); }
            set { SetValue(QuickAccessToolBarProperty, value); }
        }
    }

    /// <summary>A ribbon tab; the RibbonBars written inside it go into its content, a RibbonBarPanel.</summary>
    [ContentProperty("Bars")]
    public class RibbonTab : TabItem
    {
        public RibbonTab()
        {
            Content = new RibbonBarPanel();
        }

        public UIElementCollection Bars
        {
            get { return ((RibbonBarPanel)Content).Children; }
        }
    }

    /// <summary>A row of ribbon bars.</summary>
    public class RibbonBarPanel : StackPanel
    {
        public RibbonBarPanel()
        {
            Orientation = Orientation.Horizontal;
        }
    }

    public class RibbonBar : HeaderedItemsControl
    {
        public static readonly DependencyProperty DialogLauncherVisibleProperty =
            DependencyProperty.Register("DialogLauncherVisible", typeof(Visibility), typeof(RibbonBar), new FrameworkPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty IsDialogPopupProperty =
            DependencyProperty.Register("IsDialogPopup", typeof(bool), typeof(RibbonBar), new FrameworkPropertyMetadata(true));

        static RibbonBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonBar), new FrameworkPropertyMetadata(typeof(RibbonBar)));
        }

        public RibbonBar()
        {
            DialogButton = new ButtonDropDown { Header = "..." };
        }

        /// <summary>The dialog launcher; its drop down holds the controls hidden from the bar.</summary>
        public ButtonDropDown DialogButton { get; private set; }

        public Visibility DialogLauncherVisible
        {
            get { return (Visibility)GetValue(DialogLauncherVisibleProperty); }
            set { SetValue(DialogLauncherVisibleProperty, value); }
        }

        /// <summary>Whether the dialog launcher drops down the bar's hidden controls.</summary>
        public bool IsDialogPopup
        {
            get { return (bool)GetValue(IsDialogPopupProperty); }
            set { SetValue(IsDialogPopupProperty, value); }
        }

        /// <summary>Moves the bar's collapsed controls into the dialog launcher's drop down, shown there.</summary>
        public void PopulateDialog()
        {
            if (!IsDialogPopup)
                return;
            List<FrameworkElement> hidden = new List<FrameworkElement>();
            foreach (object item in Items)
            {
                FrameworkElement element = item as FrameworkElement;
                if (element != null && element.Visibility == Visibility.Collapsed)
                    hidden.Add(element);
            }
            foreach (FrameworkElement element in hidden)
            {
                Items.Remove(element);
                element.Visibility = Visibility.Visible;
                DialogButton.Items.Add(element);
            }
        }
    }

    /// <summary>A row of small controls inside a ribbon bar.</summary>
    public class ButtonPanel : StackPanel
    {
        public ButtonPanel()
        {
            Orientation = Orientation.Horizontal;
        }
    }

    public class GroupPanel : ButtonPanel
    {
    }

    /// <summary>A list of choices shown inside a ribbon bar.</summary>
    public class Gallery : ListBox
    {
    }

    public class QuickAccessToolBar : ItemsControl
    {
        static QuickAccessToolBar()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanelProperty.OverrideMetadata(typeof(QuickAccessToolBar), new FrameworkPropertyMetadata(new ItemsPanelTemplate(panel)));
        }
    }

    /// <summary>The quick access toolbar's menu: one check item per toolbar command that shows or hides it.</summary>
    public class QatCustomizeButton : ButtonDropDown
    {
        public QatCustomizeButton()
        {
            Header = "v";
            Items.Add(new MenuItem());
        }

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            Items.Clear();
            QuickAccessToolBar toolBar = ItemsControlFromItemContainer(this) as QuickAccessToolBar;
            if (toolBar != null)
            {
                foreach (object item in toolBar.Items)
                {
                    ButtonDropDown button = item as ButtonDropDown;
                    if (button == null || button == this)
                        continue;
                    MenuItem toggle = new MenuItem { Header = button.Header, IsCheckable = true, IsChecked = button.Visibility == Visibility.Visible };
                    toggle.Click += (s, a) => button.Visibility = toggle.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    Items.Add(toggle);
                }
            }
            base.OnSubmenuOpened(e);
        }
    }

    /// <summary>The Office 2013 colour seed of the ribbon's theme.</summary>
    public enum Office2013ThemeSeed
    {
        Default
    }
}
