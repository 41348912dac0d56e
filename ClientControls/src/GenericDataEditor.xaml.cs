/*
 * Builds an editing form at run time for whatever object is assigned to DataClass. It does this by
 * reflecting over the object's properties that carry a GenericDataInputAttribute. Each such
 * property gets one grid row in dynamicContainer, in ascending attribute Order: a label in column
 * 0 and a generated control in column 1. Most controls are WPF bindings to the property. Password
 * boxes and buttons go through reflection instead: the password is written back by name, and a
 * button click invokes a method named in the attribute. Assigning a new DataClass rebuilds the
 * rows; assigning null removes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class GenericDataEditor : OurBaseUserControl
    {
        #region Dependency Properties
        /// <summary>
        /// Typed as object so any class can be edited. The change callback drives the whole build
        /// of the form.
        /// </summary>
        public static readonly DependencyProperty DataClassProperty = DependencyProperty.Register(
            "DataClass",
            typeof(object),
            typeof(GenericDataEditor),
            new FrameworkPropertyMetadata(null, OnDataClassChanged)
            );
        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title",
            typeof(string),
            typeof(GenericDataEditor),
            new FrameworkPropertyMetadata(string.Empty)
            );

        public object DataClass
        {
            get { return GetValue(DataClassProperty); }
            set { SetValue(DataClassProperty, value); }
        }

        /// <summary>
        /// Static callbacks are required by the dependency property system, so this forwards to the
        /// instance method.
        /// </summary>
        static void OnDataClassChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GenericDataEditor)d).OnDataClassChanged(e);
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        #endregion
        #region Constructors
        public GenericDataEditor()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary>
        /// Null clears the form. Any other value, including the same object assigned again after a
        /// clear, triggers a full rebuild through CreateInputControls.
        /// </summary>
        protected virtual void OnDataClassChanged(DependencyPropertyChangedEventArgs e)
        {
            if (DataClass == null)
            {
                ClearInputControls();
                return;
            }
            CreateInputControls();
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// The button's Tag holds the TextBox created beside it in CreateFileBrowser. The chosen
        /// path goes into that TextBox, and its two-way binding copies the path into DataClass.
        /// Cancelling the dialog leaves the text unchanged.
        /// </summary>
        private void BrowseFileButton_Click(object sender, RoutedEventArgs e)
        {
            Button openFileDialogButton = sender as Button;
            TextBox fileBrowserControl = openFileDialogButton.Tag as TextBox;
            var dialog = new System.Windows.Forms.OpenFileDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileBrowserControl.Text = dialog.FileName;
            }
        }
        /// <summary>
        /// Same pattern as the file browser, but it uses a folder dialog rooted at My Computer and
        /// takes SelectedPath.
        /// </summary>
        private void BrowseFolderButton_Click(object sender, RoutedEventArgs e)
        {
            Button openFileDialogButton = sender as Button;
            TextBox fileBrowserControl = openFileDialogButton.Tag as TextBox;
            var dialog = new System.Windows.Forms.FolderBrowserDialog { RootFolder = Environment.SpecialFolder.MyComputer };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileBrowserControl.Text = dialog.SelectedPath;
            }
        }
        /// <summary>
        /// Fires on every keystroke in a generated password box and copies the new password into
        /// DataClass.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox changedPasswordBox = sender as PasswordBox;
            if (changedPasswordBox == null) return;
            SetPassword(changedPasswordBox);
        }
        #endregion

        #region MethodsOverride DataClass
        /// <summary>
        /// PasswordBox.Password is not a dependency property and cannot be bound. So the target
        /// property name is kept in Tag and written by reflection here. A blank Tag means nothing
        /// is written.
        /// </summary>
        protected void SetPassword(PasswordBox passwordBox)
        {
            string propertyName = passwordBox.Tag as string;
            if (string.IsNullOrWhiteSpace(propertyName)) return;
            var propertyInfo = DataClass.GetType().GetProperty(propertyName);
            propertyInfo.SetValue(DataClass, passwordBox.Password, null);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the first attribute of type T declared on an enum member. It looks up the member
        /// by its ToString name. A value with no matching member name, such as an undefined number,
        /// yields an empty member array, and the method then returns null.
        /// </summary>
        public static T GetAttributeOfType<T>(Enum enumVal) where T : Attribute
        {
            Type type = enumVal.GetType();
            MemberInfo[] memInfo = type.GetMember(enumVal.ToString());
            if (memInfo == null || memInfo.Length == 0) return default(T);
            object[] attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            if (attributes == null || attributes.Length == 0) return default(T);
            return (T)attributes[0];
        }
        /// <summary>
        /// Collects the properties carrying exactly one GenericDataInputAttribute. Properties with
        /// none, or with several, are skipped. The map is returned with its keys inserted in
        /// ascending Order. Example: properties with Order 2, 0 and 1 come back as the Order 0, 1
        /// and 2 properties. CreateInputControls enumerates them in that sequence, so they land in
        /// rows 0, 1 and 2.
        /// </summary>
        private static Dictionary<PropertyInfo, GenericDataInputAttribute> GetInputAttributeProperties(object dataClass)
        {
            var propertyToAttributeMap = new Dictionary<PropertyInfo, GenericDataInputAttribute>();
            var propertyInfos = dataClass.GetType().GetProperties();
            foreach (var propertyInfo in propertyInfos)
            {
                var customAttributes = propertyInfo.GetCustomAttributes(typeof(GenericDataInputAttribute), false);
                if (customAttributes.Length != 1) continue;
                var genericDataInputAttribute = customAttributes[0] as GenericDataInputAttribute;
                propertyToAttributeMap[propertyInfo] = genericDataInputAttribute;
            }
            // OrderBy is stable, so properties with equal Order keep the sequence in which
            // reflection returned them.
            List<KeyValuePair<PropertyInfo, GenericDataInputAttribute>> sortedList = propertyToAttributeMap.OrderBy(keyValue => keyValue.Value.Order).ToList();
            // The dictionary is rebuilt from the sorted list so that its entries are added in
            // sorted sequence.
            propertyToAttributeMap = new Dictionary<PropertyInfo, GenericDataInputAttribute>();
            foreach (var keyValuePair in sortedList)
            {
                propertyToAttributeMap.Add(keyValuePair.Key, keyValuePair.Value);
            }
            return propertyToAttributeMap;
        }
        /// <summary>
        /// The null check covers a call made before the named container element exists. Rows are
        /// cleared along with children so that row indices start again at zero.
        /// </summary>
        private void ClearInputControls()
        {
            if (dynamicContainer == null) return;
            dynamicContainer.Children.Clear();
            dynamicContainer.RowDefinitions.Clear();
        }
        /// <summary>
        /// Builds a text box bound to the property and a button beside it. The button's Tag carries
        /// the text box, so the click handler knows which box to fill. The panel sits in column 1
        /// of the given row.
        /// </summary>
        private UIElement CreateFileBrowser(string propertyName, int rowCounter)
        {
            var wrapPanel = new WrapPanel();
            Grid.SetRow(wrapPanel, rowCounter);
            Grid.SetColumn(wrapPanel, 1);
            // The styles named in this class are in GenericDataEditor.xaml's resources.
            var textBoxStyle = FindResource("BrowserTextBoxStyle") as Style;
            var buttonStyle = FindResource("BrowserButtonStyle") as Style;
            var browseTextBox = new TextBox { Style = textBoxStyle };
            // A two-way binding with a PropertyChanged trigger writes each edit, whether typed or
            // picked through the dialog, straight back to the property.
            var textBoxBinding = new Binding(propertyName);
            textBoxBinding.Source = DataClass;
            textBoxBinding.Mode = BindingMode.TwoWay;
            textBoxBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            browseTextBox.SetBinding(TextBox.TextProperty, textBoxBinding);
            var browseButton = new Button { Style = buttonStyle, Tag = browseTextBox };
            browseButton.Click += BrowseFileButton_Click;
            wrapPanel.Children.Add(browseTextBox);
            wrapPanel.Children.Add(browseButton);
            return wrapPanel;
        }
        /// <summary>
        /// Identical to CreateFileBrowser except that the button opens a folder dialog.
        /// </summary>
        private UIElement CreateFolderBrowser(string propertyName, int rowCounter)
        {
            var wrapPanel = new WrapPanel();
            Grid.SetRow(wrapPanel, rowCounter);
            Grid.SetColumn(wrapPanel, 1);
            var textBoxStyle = FindResource("BrowserTextBoxStyle") as Style;
            var buttonStyle = FindResource("BrowserButtonStyle") as Style;
            var browseTextBox = new TextBox { Style = textBoxStyle };
            var textBoxBinding = new Binding(propertyName);
            textBoxBinding.Source = DataClass;
            textBoxBinding.Mode = BindingMode.TwoWay;
            textBoxBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            browseTextBox.SetBinding(TextBox.TextProperty, textBoxBinding);
            var browseButton = new Button { Style = buttonStyle, Tag = browseTextBox };
            browseButton.Click += BrowseFolderButton_Click;
            wrapPanel.Children.Add(browseTextBox);
            wrapPanel.Children.Add(browseButton);
            return wrapPanel;
        }
        /// <summary>
        /// The attribute's label text becomes the check box's own content instead of a separate
        /// label. AccessText lets an underscore in that text mark an access key.
        /// </summary>
        private UIElement CreateInputCheckBox(string propertyName, string content, int rowCounter)
        {
            var checkBox = new CheckBox();
            checkBox.Style = FindResource("InputCheckBoxStyle") as Style;
            var checkContent = new AccessText();
            checkContent.Text = content;
            checkContent.Style = FindResource("AccessTextStyle") as Style;
            checkBox.Content = checkContent;
            Grid.SetRow(checkBox, rowCounter);
            Grid.SetColumn(checkBox, 1);
            var binding = new Binding(propertyName);
            binding.Source = DataClass;
            // IsChecked binds two-way by default, so toggling the box updates the property without
            // setting Mode.
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, binding);
            return checkBox;
        }
        /// <summary>
        /// The list shows the enum's values minus any marked Obsolete. SelectedItem is bound to the
        /// property, so the property must hold a value of that same enum type.
        /// </summary>
        private UIElement CreateInputComboBox(string propertyName, Type enumType, int rowCounter)
        {
            var comboBox = new ComboBox();
            comboBox.MinWidth = 100;
            comboBox.Style = FindResource("InputComboBoxStyle") as Style;
            Grid.SetRow(comboBox, rowCounter);
            Grid.SetColumn(comboBox, 1);
            comboBox.ItemsSource = GetEnumerationValues(enumType);
            var binding = new Binding(propertyName);
            binding.Source = DataClass;
            comboBox.SetBinding(Selector.SelectedItemProperty, binding);
            return comboBox;
        }
        /// <summary>
        /// Enum.GetValues returns boxed values. Each one is cast back to Enum so the Obsolete check
        /// can look up its member.
        /// </summary>
        private IEnumerable GetEnumerationValues(Type enumType)
        {
            Array enumList = Enum.GetValues(enumType);
            List<object> returnList = new List<object>();
            foreach (object enumerationItem in enumList)
            {
                var obsoleteAttribute = GetAttributeOfType<ObsoleteAttribute>((Enum)enumerationItem);
                if (obsoleteAttribute == null)
                {
                    returnList.Add(enumerationItem);
                }
            }
            return returnList;
        }
        /// <summary>
        /// Items come from a collection supplied by DataClass itself. Example: with
        /// SelectedValuePath "Id" and DisplayMemberPath "Name", the list shows each item's Name and
        /// writes the chosen item's Id to the property.
        /// </summary>
        private UIElement CreateInputComboBoxWithDataSource(string propertyName, IEnumerable dataSource, string selectedValuePath, string displayMemberPath, int rowCounter)
        {
            var comboBox = new ComboBox();
            comboBox.MinWidth = 100;
            comboBox.Style = FindResource("InputComboBoxStyle") as Style;
            Grid.SetRow(comboBox, rowCounter);
            Grid.SetColumn(comboBox, 1);
            comboBox.ItemsSource = dataSource;
            var binding = new Binding(propertyName);
            binding.Source = DataClass;
            comboBox.SelectedValuePath = selectedValuePath;
            comboBox.DisplayMemberPath = displayMemberPath;
            comboBox.SetBinding(Selector.SelectedValueProperty, binding);
            return comboBox;
        }
        /// <summary>
        /// Each attributed property yields one row: a control in column 1, usually a label in
        /// column 0, and one RowDefinition. The row count therefore equals the number of attributed
        /// properties.
        /// </summary>
        private void CreateInputControls()
        {
            // Clears the previous object's controls and rows before the new ones are built.
            SetupDynamicContainer();
            var attributeProperties = GetInputAttributeProperties(DataClass);
            var rowCounter = 0;
            foreach (var keyValuePair in attributeProperties)
            {
                UIElement generatedInputControl = null;
                UIElement generatedInputLabels = null;
                switch (keyValuePair.Value.InputControlType)
                {
                    case GenericDataInputControlType.TextBox:
                        generatedInputControl = CreateInputTextBox(keyValuePair.Key.Name, rowCounter);
                        generatedInputLabels = CreateLabelControl(keyValuePair.Value.LabelText, rowCounter);
                        break;
                    case GenericDataInputControlType.CheckBox:
                        generatedInputControl = CreateInputCheckBox(keyValuePair.Key.Name, keyValuePair.Value.LabelText, rowCounter);
                        // The label text is already inside the check box, so an empty label keeps
                        // column 0 occupied without repeating it.
                        generatedInputLabels = CreateLabelControl(string.Empty, rowCounter);
                        break;
                    case GenericDataInputControlType.ComboBox:
                        generatedInputControl = CreateInputComboBox(keyValuePair.Key.Name, keyValuePair.Value.DataSourceEnumType, rowCounter);
                        generatedInputLabels = CreateLabelControl(keyValuePair.Value.LabelText, rowCounter);
                        break;
                    case GenericDataInputControlType.PasswordBox:
                        generatedInputControl = CreateInputPasswordBox(keyValuePair.Key.Name, rowCounter);
                        generatedInputLabels = CreateLabelControl(keyValuePair.Value.LabelText, rowCounter);
                        break;
                    case GenericDataInputControlType.FolderBrowser:
                        generatedInputControl = CreateFolderBrowser(keyValuePair.Key.Name, rowCounter);
                        generatedInputLabels = CreateLabelControl(keyValuePair.Value.LabelText, rowCounter);
                        break;
                    case GenericDataInputControlType.FileBrowser:
                        generatedInputControl = CreateFileBrowser(keyValuePair.Key.Name, rowCounter);
                        generatedInputLabels = CreateLabelControl(keyValuePair.Value.LabelText, rowCounter);
                        break;
                    case GenericDataInputControlType.ComboBoxWithDataSource:
                        // DataSourceName names another property on DataClass. If that property is
                        // missing or not enumerable, the combo box is built with no items.
                        var dataSourcePropertyInfo = DataClass.GetType().GetProperty(keyValuePair.Value.DataSourceName);
                        IEnumerable dataSource = null;
                        if (dataSourcePropertyInfo != null)
                        {
                            dataSource = dataSourcePropertyInfo.GetValue(DataClass, null) as IEnumerable;
                        }
                        generatedInputControl = CreateInputComboBoxWithDataSource(keyValuePair.Key.Name, dataSource, keyValuePair.Value.SelectedValuePath, keyValuePair.Value.DisplayMemberPath, rowCounter);
                        generatedInputLabels = CreateLabelControl(keyValuePair.Value.LabelText, rowCounter);
                        break;
                    // A button row has no label. Its label text becomes the button's caption
                    // instead.
                    case GenericDataInputControlType.Button:
                        generatedInputControl = CreateButton(keyValuePair.Key.Name, rowCounter, keyValuePair.Value.ClickEvent, keyValuePair.Value.LabelText);
                        generatedInputLabels = null;
                        break;
                    default:
                        // An unhandled control type throws after the earlier rows have already
                        // been added to the container.
                        throw new NotImplementedException("Provider input control type has not been implemented.");
                }
                if (generatedInputControl != null) dynamicContainer.Children.Add(generatedInputControl);
                if (generatedInputLabels != null) dynamicContainer.Children.Add(generatedInputLabels);
                // One row is added per property even when only the control is placed, as with a
                // button, so later rows keep their indices.
                dynamicContainer.RowDefinitions.Add(new RowDefinition());
                rowCounter++;
            }
        }
        /// <summary>
        /// The method named by clickEventHandler is found on the runtime type, public or not,
        /// instance or static, and is stored in Tag. If no such method exists, Tag is null and
        /// clicks do nothing.
        /// </summary>
        private UIElement CreateButton(string propertyName, int rowCounter, string clickEventHandler, string content)
        {
            var button = new Button();
            button.Style = FindResource("StandardButtonStyle") as Style;
            button.Content = content;
            Grid.SetRow(button, rowCounter);
            Grid.SetColumn(button, 1);
            button.Tag = GetType().GetMethod(clickEventHandler, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            button.Click += ButtonControl_Click;
            return button;
        }
        private void ButtonControl_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null) return;
            MethodInfo eventHandler = button.Tag as MethodInfo;
            if (eventHandler == null) return;
            // The target method is called with the same sender and event arguments as a normal
            // click handler, so it must accept exactly those two parameters.
            eventHandler.Invoke(this, new[] { sender, e });
        }
        /// <summary>
        /// The box is filled from the property's current value once. It cannot bind, so later edits
        /// flow back only through PasswordChanged and SetPassword.
        /// </summary>
        private UIElement CreateInputPasswordBox(string propertyName, int rowCounter)
        {
            var passwordBox = new PasswordBox();
            passwordBox.Style = FindResource("PasswordBoxStyle") as Style;
            var value = DataClass.GetType().GetProperty(propertyName).GetValue(DataClass, null);
            passwordBox.Password = value as string;
            Grid.SetRow(passwordBox, rowCounter);
            Grid.SetColumn(passwordBox, 1);
            // The property name in Tag is what SetPassword uses to find where to write.
            passwordBox.Tag = propertyName;
            // The handler is attached after the initial password is set, so filling the box does
            // not immediately write the same value back.
            passwordBox.PasswordChanged += PasswordBox_PasswordChanged;
            return passwordBox;
        }
        private UIElement CreateInputTextBox(string propertyName, int rowCounter)
        {
            var textBox = new TextBox();
            textBox.Style = FindResource("InputTextBoxStyle") as Style;
            Grid.SetRow(textBox, rowCounter);
            Grid.SetColumn(textBox, 1);
            var binding = new Binding(propertyName);
            binding.Source = DataClass;
            // Text already binds two-way by default. The PropertyChanged trigger makes each
            // keystroke update the property instead of waiting for focus to leave the box.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBox.SetBinding(TextBox.TextProperty, binding);
            return textBox;
        }
        private UIElement CreateLabelControl(string labelText, int rowCounter)
        {
            var textBlock = new TextBlock();
            textBlock.Text = labelText;
            textBlock.Style = FindResource("LabelControlStyle") as Style;
            // No column is set, so the label stays in column 0, left of its control.
            Grid.SetRow(textBlock, rowCounter);
            return textBlock;
        }
        /// <summary>
        /// Unlike ClearInputControls, this has no null check and expects dynamicContainer to exist.
        /// </summary>
        private void SetupDynamicContainer()
        {
            dynamicContainer.Children.Clear();
            dynamicContainer.RowDefinitions.Clear();
        }
        #endregion
    }
}
