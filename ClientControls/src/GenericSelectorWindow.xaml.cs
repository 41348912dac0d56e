/*
 * Implements a modal picker window: the caller fills ItemsSource, Description and either
 * DisplayMemberPath or ItemTemplate, shows it, and reads SelectedItem after a true dialog result.
 * The static constructor binds the shared SelectCommand once for the whole class. Its static
 * handlers cast the routing target back to the window and forward to the virtual
 * CanSelectCommandExecute and OnSelectCommandExecute. A double-click in the list goes through the
 * same command checks, so both paths obey the same enable rule.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class GenericSelectorWindow : Window
    {
        /// <summary>
        /// A class command binding runs once per type, not per instance, so every window handles
        /// SelectCommand without adding its own CommandBindings entry.
        /// </summary>
        static GenericSelectorWindow()
        {
            CommandManager.RegisterClassCommandBinding(typeof(GenericSelectorWindow),
                    new CommandBinding(SelectCommand,
                            new ExecutedRoutedEventHandler(OnExecuteSelectCommand),
                            new CanExecuteRoutedEventHandler(OnQuerySelectCommand)));
        }
        public GenericSelectorWindow()
        {
            InitializeComponent();
        }

        #region Members

        /// <summary>
        /// The two string properties default to empty rather than null, and ItemTemplate defaults
        /// to null.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
                DependencyProperty.Register("Description", typeof(string), typeof(GenericSelectorWindow),
                        new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty DisplayMemberPathProperty =
                DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(GenericSelectorWindow),
                        new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty ItemTemplateProperty =
                DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(GenericSelectorWindow),
                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// SelectedItem starts null, so the command stays disabled until the list reports a
        /// selection.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
                DependencyProperty.Register("SelectedItem", typeof(object), typeof(GenericSelectorWindow),
                        new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ItemsSourceProperty =
                DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(GenericSelectorWindow),
                        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// There is one RoutedCommand instance, owned by this type, shared by every window.
        /// </summary>
        private static RoutedCommand _selectCommand = new RoutedCommand("Select", typeof(GenericSelectorWindow));

        #endregion

        #region Events

        /// <summary>
        /// Setting DialogResult to true makes ShowDialog return true; WPF only allows this on a
        /// window opened with ShowDialog and throws InvalidOperationException otherwise.
        /// </summary>
        protected virtual void OnSelectCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Passing this as the target routes the call through the class binding.
        /// OnQuerySelectCommand therefore decides whether OnExecuteSelectCommand runs, so an
        /// override of CanSelectCommandExecute also gates double-clicks.
        /// </summary>
        private void lstDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SelectedItem != null &&
                SelectCommand.CanExecute(null,this))
            {
                SelectCommand.Execute(null,this);
            }
        }

        #endregion

        #region status

        /// <summary>
        /// An override can add more conditions. The base rule only requires a non-null
        /// SelectedItem.
        /// </summary>
        protected virtual bool CanSelectCommandExecute(CanExecuteRoutedEventArgs args)
        {
            return ! (SelectedItem == null);
        }
        #endregion


        #region Class properties

        public string Description
        {
            get
            {
                return (string)GetValue(DescriptionProperty);
            }
            set
            {
                SetValue(DescriptionProperty, value);
            }
        }
        public string DisplayMemberPath
        {
            get
            {
                return (string)GetValue(DisplayMemberPathProperty);
            }
            set
            {
                SetValue(DisplayMemberPathProperty, value);
            }
        }

        public DataTemplate ItemTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ItemTemplateProperty);
            }
            set
            {
                SetValue(ItemTemplateProperty, value);
            }
        }
        public object SelectedItem
        {
            get
            {
                return GetValue(SelectedItemProperty);
            }
            set
            {
                SetValue(SelectedItemProperty, value);
            }
        }
        public System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }
        #endregion

        #region Commands

        public static RoutedCommand SelectCommand
        {
            get
            {
                return _selectCommand;
            }
        }

        /// <summary>
        /// CanExecuteRoutedEventArgs.CanExecute starts false, so an early return for a target that
        /// is not a GenericSelectorWindow leaves the command disabled.
        /// </summary>
        private static void OnQuerySelectCommand(object target, CanExecuteRoutedEventArgs args)
        {
            GenericSelectorWindow w = target as GenericSelectorWindow;
            if (w == null)
            {
                return;
            }
            args.CanExecute = w.CanSelectCommandExecute(args);
        }

        /// <summary>
        /// An early return for a foreign target means nothing happens. Otherwise the virtual hook
        /// receives the original target and args unchanged.
        /// </summary>
        private static void OnExecuteSelectCommand(object target, ExecutedRoutedEventArgs args)
        {
            GenericSelectorWindow w = target as GenericSelectorWindow;
            if (w == null)
            {
                return;
            }
            w.OnSelectCommandExecute(target, args);
        }

        #endregion

    }
}
