/*
 * Declares the bindable properties and routed commands of the notepad viewer/editor control. Each
 * property is registered with the WPF dependency property system. Where a property has a change
 * callback, a static handler casts the sender back to the control and forwards to a protected
 * virtual instance method of the same name. The three commands are bound once per class in the
 * static constructor, so every instance answers them. The static query and execute handlers call
 * the virtual Can...Execute and On...Execute methods.
 */
namespace Dorvolor.Client.Controls.ClientControls {
    using System.Windows;
    using System.Windows.Input;
    using System.Collections.ObjectModel;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Enumerations;

    public partial class NotepadViewerEditor {

        #region AutoLoadData Property...
            /// <summary>
            /// Has no change callback and is read only inside OnPrimaryKeyChanged, so switching it
            /// on later loads nothing until PrimaryKey changes again.
            /// </summary>
            public static readonly DependencyProperty AutoLoadDataProperty = DependencyProperty.Register(
                    "AutoLoadData",
                    typeof(bool),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(false)
            );

            public bool AutoLoadData {
                get { return (bool)GetValue(AutoLoadDataProperty); }
                set { SetValue(AutoLoadDataProperty, value); }
            }

        #endregion

        #region NotepadDetails Property...
            /// <summary>
            /// The callback fires only when the whole collection is replaced, not when items are
            /// added to or removed from it. It rebuilds the category bindings and the filtered,
            /// date-sorted view that the list displays.
            /// </summary>
            public static readonly DependencyProperty NotepadDetailsProperty = DependencyProperty.Register(
                    "NotepadDetails",
                    typeof(ObservableCollection<NotepadDetail>),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(null, OnNotepadDetailsChanged)
            );

            public ObservableCollection<NotepadDetail> NotepadDetails {
                get { return (ObservableCollection<NotepadDetail>)GetValue(NotepadDetailsProperty); }
                set { SetValue(NotepadDetailsProperty, value); }
            }

            /// <summary>
            /// Static callbacks cannot reach instance members, so the sender is cast back and the
            /// work is handed to the virtual instance overload, which derived controls can replace.
            /// </summary>
            private static void OnNotepadDetailsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
                NotepadViewerEditor viewer = (NotepadViewerEditor)d;
                viewer.OnNotepadDetailsChanged(e);
            }

        #endregion

        #region PrimaryKey Property...
            /// <summary>
            /// Default 0. Any key of 0 or less means no saved entity: the callback clears the
            /// list's ItemsSource, and adding a note shows a message instead. A positive key
            /// triggers a load only when AutoLoadData is true.
            /// </summary>
            public static readonly DependencyProperty PrimaryKeyProperty = DependencyProperty.Register(
                    "PrimaryKey",
                    typeof(int),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(0, OnPrimaryKeyChanged)
            );

            public int PrimaryKey {
                get { return (int)GetValue(PrimaryKeyProperty); }
                set { SetValue(PrimaryKeyProperty, value); }
            }

            private static void OnPrimaryKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
                NotepadViewerEditor viewer = (NotepadViewerEditor)d;
                viewer.OnPrimaryKeyChanged(e);
            }
        #endregion

        #region Mode Property...
            /// <summary>
            /// Selects which set of category filter settings FilterNotepadCategories and
            /// SetupBindings read; defaults to Patient. The instance change handler has an empty
            /// body, so a new Mode takes effect only when the view is refreshed or NotepadDetails
            /// is next replaced.
            /// </summary>
            public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
                    "Mode",
                    typeof(NotepadViewerEditorMode),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(NotepadViewerEditorMode.Patient, OnModeChanged)
            );

            public NotepadViewerEditorMode Mode {
                get { return (NotepadViewerEditorMode)GetValue(ModeProperty); }
                set { SetValue(ModeProperty, value); }
            }

            private static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
                NotepadViewerEditor viewer = (NotepadViewerEditor)d;
                viewer.OnModeChanged(e);
            }
        #endregion

        #region SelectedOurRichTextBox Property...
            /// <summary>
            /// Updated by the GotFocus handlers to whichever rich text box last took focus, either
            /// the new-entry box or an existing entry; the instance change handler does nothing
            /// with it.
            /// </summary>
            public static readonly DependencyProperty SelectedOurRichTextBoxProperty = DependencyProperty.Register(
                    "SelectedOurRichTextBox",
                    typeof(OurRichTextBox),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(null, OnSelectedOurRichTextBoxChanged)
            );

            public OurRichTextBox SelectedOurRichTextBox {
                get { return (OurRichTextBox)GetValue(SelectedOurRichTextBoxProperty); }
                set { SetValue(SelectedOurRichTextBoxProperty, value); }
            }

            private static void OnSelectedOurRichTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
                NotepadViewerEditor viewer = (NotepadViewerEditor)d;
                viewer.OnSelectedOurRichTextBoxChanged(e);
            }
        #endregion

        #region Editing Property...
            /// <summary>
            /// True shows the editor grid and collapses the viewer grid; false does the reverse.
            /// AlwaysEditing copies itself into this value. Save turns it off unless AlwaysEditing
            /// is set, and Cancel always turns it off.
            /// </summary>
            public static readonly DependencyProperty EditingProperty = DependencyProperty.Register(
                    "Editing",
                    typeof(bool),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(false, OnEditingChanged)
            );

            public bool Editing {
                get { return (bool)GetValue(EditingProperty); }
                set { SetValue(EditingProperty, value); }
            }

            private static void OnEditingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
                NotepadViewerEditor viewer = (NotepadViewerEditor)d;
                viewer.OnEditingChanged(e);
            }
        #endregion

        #region RoutedCommands..fields..
            /// <summary>
            /// Static, so one command object per action is shared by every instance of the control.
            /// </summary>
            private static RoutedCommand _addNotepadEntryCommand = new RoutedCommand("AddNotepadEntry", typeof(NotepadViewerEditor));
            private static RoutedCommand _deleteNotepadEntryCommand = new RoutedCommand("DeleteNotepadEntry", typeof(NotepadViewerEditor));
            private static RoutedCommand _editNotepadEntryCommand = new RoutedCommand("EditNotepadEntry", typeof(NotepadViewerEditor));

            /// <summary>
            /// Class-level bindings mean no instance has to add its own CommandBindings entry; each
            /// binding pairs a command with its execute handler and its can-execute handler.
            /// </summary>
            static NotepadViewerEditor() {
                CommandManager.RegisterClassCommandBinding(typeof(NotepadViewerEditor), new CommandBinding(AddNotepadEntryCommand, OnExecuteAddNotepadEntryCommand, OnQueryAddNotepadEntryCommand));
                CommandManager.RegisterClassCommandBinding(typeof(NotepadViewerEditor), new CommandBinding(DeleteNotepadEntryCommand, OnExecuteDeleteNotepadEntryCommand, OnQueryDeleteNotepadEntryCommand));
                CommandManager.RegisterClassCommandBinding(typeof(NotepadViewerEditor), new CommandBinding(EditNotepadEntryCommand, OnExecuteEditNotepadEntryCommand, OnQueryEditNotepadEntryCommand));
            }

        #endregion

        #region AddNotepadEntryCommand..
            public static RoutedCommand AddNotepadEntryCommand {
                get { return NotepadViewerEditor._addNotepadEntryCommand; }
            }

            /// <summary>
            /// When the target is not this control, CanExecute is left at its default of false, so
            /// the command reports itself disabled.
            /// </summary>
            private static void OnQueryAddNotepadEntryCommand(object target, CanExecuteRoutedEventArgs args) {
                NotepadViewerEditor notepadViewerEditor = target as NotepadViewerEditor;
                if (notepadViewerEditor == null)
                    return;

                args.CanExecute = notepadViewerEditor.CanAddNotepadEntryCommandExecute(args);
            }

            /// <summary>
            /// Same guard as the query handler; the target is passed on to the instance method
            /// unchanged.
            /// </summary>
            private static void OnExecuteAddNotepadEntryCommand(object target, ExecutedRoutedEventArgs args) {
                NotepadViewerEditor notepadViewerEditor = target as NotepadViewerEditor;
                if (notepadViewerEditor == null)
                    return;

                notepadViewerEditor.OnAddNotepadEntryCommandExecute(target, args);
            }
        #endregion

        #region DeleteNotepadEntryCommand..
            public static RoutedCommand DeleteNotepadEntryCommand {
                get { return NotepadViewerEditor._deleteNotepadEntryCommand; }
            }

            /// <summary>
            /// CanDeleteNotepadEntryCommandExecute checks only the security model. Whether an entry
            /// was actually captured from a context menu is checked when the command executes.
            /// </summary>
            private static void OnQueryDeleteNotepadEntryCommand(object target, CanExecuteRoutedEventArgs args) {
                NotepadViewerEditor notepadViewerEditor = target as NotepadViewerEditor;
                if (notepadViewerEditor == null)
                    return;

                args.CanExecute = notepadViewerEditor.CanDeleteNotepadEntryCommandExecute(args);
            }

            /// <summary>
            /// Execution does nothing if no entry was captured when the context menu opened.
            /// </summary>
            private static void OnExecuteDeleteNotepadEntryCommand(object target, ExecutedRoutedEventArgs args) {
                NotepadViewerEditor notepadViewerEditor = target as NotepadViewerEditor;
                if (notepadViewerEditor == null)
                    return;

                notepadViewerEditor.OnDeleteNotepadEntryCommandExecute(target, args);
            }
        #endregion

        #region EditNotepadEntryCommand..
            public static RoutedCommand EditNotepadEntryCommand {
                get { return NotepadViewerEditor._editNotepadEntryCommand; }
            }

            /// <summary>
            /// As with delete, the query checks only security, and execution returns early when no
            /// rich text box was captured.
            /// </summary>
            private static void OnQueryEditNotepadEntryCommand(object target, CanExecuteRoutedEventArgs args) {
                NotepadViewerEditor notepadViewerEditor = target as NotepadViewerEditor;
                if (notepadViewerEditor == null)
                    return;

                args.CanExecute = notepadViewerEditor.CanEditNotepadEntryCommandExecute(args);
            }

            private static void OnExecuteEditNotepadEntryCommand(object target, ExecutedRoutedEventArgs args) {
                NotepadViewerEditor notepadViewerEditor = target as NotepadViewerEditor;
                if (notepadViewerEditor == null)
                    return;

                notepadViewerEditor.OnEditNotepadEntryCommandExecute(target, args);
            }
        #endregion

        #region IsReadOnly Property...
            /// <summary>
            /// When true, the viewer grid is collapsed. OnEditingChanged also sets that grid's
            /// visibility, so whichever of the two properties changes last decides what is shown.
            /// </summary>
            public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
                    "IsReadOnly",
                    typeof(bool),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged, CoerceIsReadOnlyValue)
            );

            public bool IsReadOnly {
                get { return (bool)GetValue(IsReadOnlyProperty); }
                set { SetValue(IsReadOnlyProperty, value); }
            }

            private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
                NotepadViewerEditor viewer = (NotepadViewerEditor)d;
                viewer.OnIsReadOnlyChanged(e);
            }

            protected virtual void OnIsReadOnlyChanged(DependencyPropertyChangedEventArgs e) {
                this.grdViewer.Visibility = (IsReadOnly) ? Visibility.Collapsed : Visibility.Visible;
            }

            /// <summary>
            /// Returns the incoming value unchanged, so every bool is accepted as given.
            /// </summary>
            private static object CoerceIsReadOnlyValue(DependencyObject d, object value) {
                return value;
            }
        #endregion

        #region AlwaysEditing Property...
            /// <summary>
            /// Copies its value into Editing and hides the edit link text. While it is true, Save
            /// leaves editing mode on and OnEditingChanged leaves the background brushes untouched.
            /// </summary>
            public static readonly DependencyProperty AlwaysEditingProperty = DependencyProperty.Register(
                    "AlwaysEditing",
                    typeof(bool),
                    typeof(NotepadViewerEditor),
                    new FrameworkPropertyMetadata(false, OnAlwaysEditingChanged)
            );

            public bool AlwaysEditing {
                get { return (bool)GetValue(AlwaysEditingProperty); }
                set { SetValue(AlwaysEditingProperty, value); }
            }

            private static void OnAlwaysEditingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
                NotepadViewerEditor viewer = (NotepadViewerEditor)d;
                viewer.OnAlwaysEditingChanged(e);
            }
        #endregion
    }
}
