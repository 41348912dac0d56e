/*
 * Turns a ribbon's controls into an XML settings tree and builds a tree-view editor over the same
 * controls. It also writes the editor's choices back into that XML and applies stored XML settings
 * to live tabs. Capture starts in GetXElement, which sorts each bar's controls into per-kind
 * lists, then BuildXElements and CombineXElements nest them as RibbonTab/Controls/<kind
 * list>/<control> with Name and Visibility attributes. Each editor node carries a pair of
 * kind-list name and control name, which SetControlProperties uses to find the matching XML
 * element, so both sides must use the same list names. ApplyRibbonSettings reads the settings
 * string from DorvolorMain.Default and applies it to each tab's buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using DevComponents.WpfRibbon;
using Dorvolor.Client.Controls.ClientControls.RibbonOptions;
using Dorvolor.Client.Helpers;
using Dorvolor.Client.Settings;
using Xceed.Wpf.DataGrid;

namespace Dorvolor.Client.Controls.ClientControls.Helpers
{
    public static class RibbonOptionsHelper
    {
        public static XDocument DefaultRibbonSettings;
        /// <summary>
        /// Applies only the ButtonDropDowns part of a tab's stored Controls; other kind lists in
        /// the element are not read here. Each stored button is looked up by its Name attribute in
        /// the panel's name scope via FindName. A name that does not resolve, or resolves to
        /// something other than a ButtonDropDown, gives null, which ApplyButtonDropDownSettings
        /// ignores.
        /// </summary>
        private static void ApplyControlSettings(RibbonBarPanel panel, XElement element)
        {
            foreach (XElement xbutton in element.Elements("Controls").Elements("ButtonDropDowns").Elements())
            {
                ApplyButtonDropDownSettings(panel.FindName(xbutton.Attributes("Name").FirstOrDefault().Value) as ButtonDropDown, xbutton);
            }
        }

        /// <summary>
        /// Converts each non-empty kind list into its list element and hands them all to
        /// CombineXElements. An empty list leaves its variable null, and LINQ to XML drops null
        /// content, so an empty kind produces no element at all rather than an empty one. Buttons
        /// go through CreateButtonDropDownElement because only they store Header, ImageHeight and
        /// ImagePosition. Every other kind uses CreateBasicElement with a plural list name and a
        /// singular item name, e.g. "Galleries" and "Gallery".
        /// </summary>
        private static XElement BuildXElements(RibbonBarPanel panel, List<FrameworkElement> appointmentLabels, List<ButtonDropDown> buttonDropDowns, List<ButtonPanel> buttonPanels, List<Gallery> galleries, List<Grid> grids, List<GroupPanel> groupPanels, List<FrameworkElement> imageListPanels, List<StackPanel> stackPanels, string header = "", bool isPatientTab = false, bool isPatientSubBars = false, bool hasToothChart = false)
        {
            XElement xAppointmentLabels = null;
            XElement xButtonDropDown = null;
            XElement xButtonPanel = null;
            XElement xGallery = null;
            XElement xGrid = null;
            XElement xGroupPanel = null;
            XElement xImageListPanel = null;
            XElement xStackPanel = null;

            if (appointmentLabels.Count() > 0)
            {
                xAppointmentLabels = CreateBasicElement(appointmentLabels, "AppointmentLabels", "AppointmentLabel");
            }
            if (buttonDropDowns.Count() > 0)
            {
                xButtonDropDown = CreateButtonDropDownElement(buttonDropDowns);
            }
            if (buttonPanels.Count() > 0)
            {
                xButtonPanel = CreateBasicElement(buttonPanels, "ButtonPanels", "ButtonPanel");
            }
            if (galleries.Count() > 0)
            {
                xGallery = CreateBasicElement(galleries, "Galleries", "Gallery");
            }
            if (grids.Count() > 0)
            {
                xGrid = CreateBasicElement(grids, "Grids", "Grid");
            }
            if (groupPanels.Count() > 0)
            {
                xGroupPanel = CreateBasicElement(groupPanels, "GroupPanels", "GroupPanel");
            }
            if (imageListPanels.Count() > 0)
            {
                xImageListPanel = CreateBasicElement(imageListPanels, "ImageListPanels", "ImageListPanel");
            }
            if (stackPanels.Count() > 0)
            {
                xStackPanel = CreateBasicElement(stackPanels, "StackPanels", "StackPanel");
            }

            return CombineXElements(panel, xAppointmentLabels, xButtonDropDown, xButtonPanel, xGallery, xGrid, xGroupPanel, xImageListPanel, xStackPanel, header, isPatientTab, isPatientSubBars, hasToothChart);
        }

        /// <summary>
        /// Chooses one of three shapes. For the patient tab it writes a RibbonTab element whose
        /// Controls are followed by four nested sections, each captured by GetXElement from a child
        /// RibbonBarPanel. For a patient sub-panel it writes an element named after header,
        /// optionally followed by a ToothChart section. Otherwise it writes a plain RibbonTab. The
        /// Header and Type attributes written here are what PopulateControlLists later matches on.
        /// </summary>
        private static XElement CombineXElements(RibbonBarPanel panel, XElement appointmentLabelElement, XElement buttonDropDownElement, XElement buttonPanelElement, XElement galleryElement, XElement gridElement, XElement groupPanelElement, XElement imageListPanelElement, XElement stackPanelElement, string header = "", bool isPatientTab = false, bool isPatientSubBars = false, bool hasToothChart = false)
        {
            XElement xElement = null;

            if (isPatientTab)
            {
                // Sub-panels are identified by the name of their runtime type, so renaming one of
                // those classes changes which section gets captured.
                RibbonBarPanel financialPanel = panel.Children.OfType<RibbonBarPanel>().Where(w => w.GetType().Name == "FinancialRibbonBars").FirstOrDefault();
                RibbonBarPanel treatmentPlanPanel = panel.Children.OfType<RibbonBarPanel>().Where(w => w.GetType().Name == "TxChartRibbonBars").FirstOrDefault();
                RibbonBarPanel treatmentFindingsPanel = panel.Children.OfType<RibbonBarPanel>().Where(w => w.GetType().Name == "TxFindingsRibbonBars").FirstOrDefault();
                RibbonBarPanel txPlanPanel = panel.Children.OfType<RibbonBarPanel>().Where(w => w.GetType().Name == "TxPlanRibbonBars").FirstOrDefault();

                // The tab's Header text and full CLR type name become attributes; panel.Parent
                // must be a RibbonTab here. TreatmentChart and TreatmentFindings are captured with
                // hasToothChart set, so each gets its own nested ToothChart element.
                // PopulatePatientControlLists later reaches these as TreatmentChart/ToothChart and
                // TreatmentFindings/ToothChart.
                xElement = new XElement("RibbonTab",
                    new XAttribute("Header", ((panel.Parent as RibbonTab).Header).ToString()),
                    new XAttribute("Type", (panel.Parent as RibbonTab).GetType().ToString()),
                        new XElement("Controls",
                            appointmentLabelElement,
                            buttonDropDownElement,
                            buttonPanelElement,
                            galleryElement,
                            gridElement,
                            groupPanelElement,
                            imageListPanelElement,
                            stackPanelElement),
                            GetXElement(financialPanel, "Financial", false, true),
                            GetXElement(treatmentPlanPanel, "TreatmentChart", false, true, true),
                            GetXElement(treatmentFindingsPanel, "TreatmentFindings", false, true, true),
                            GetXElement(txPlanPanel, "TreatmentPlan", false, true)
                );
            }
            else if (isPatientSubBars)
            {
                XElement xToothChart = null;
                // The tooth chart panel is looked up only when hasToothChart is true; otherwise
                // xToothChart stays null and is left out of the element.
                if (hasToothChart) xToothChart = GetXElement(panel.Children.OfType<RibbonBarPanel>().Where(w => w.GetType().Name == "ToothChartRibbonBars").FirstOrDefault(), "ToothChart", false, true);
                // The element name is the caller's header, such as "TreatmentChart", so header
                // must be a valid XML name; the empty default would make XElement throw.
                xElement = new XElement(header,
                    new XElement("Controls",
                        appointmentLabelElement,
                        buttonDropDownElement,
                        buttonPanelElement,
                        galleryElement,
                        gridElement,
                        groupPanelElement,
                        imageListPanelElement,
                        stackPanelElement),
                xToothChart);
            }
            else
            {
                // Plain tabs get only the Header and Type attributes and one Controls element.
                xElement = new XElement("RibbonTab",
                    new XAttribute("Header", ((panel.Parent as RibbonTab).Header).ToString()),
                    new XAttribute("Type", (panel.Parent as RibbonTab).GetType().ToString()),
                        new XElement("Controls",
                            appointmentLabelElement,
                            buttonDropDownElement,
                            buttonPanelElement,
                            galleryElement,
                            gridElement,
                            groupPanelElement,
                            imageListPanelElement,
                            stackPanelElement));
            }

            return xElement;
        }

        /// <summary>
        /// Adds one editor node under tvi for each button whose header text is not "Dummy". The
        /// starting height comes from the rendered image when the button has an Image: the Height
        /// of an Image, Rectangle or Border render element, else 0, which GetTreeViewItem shows as
        /// "Auto". The size and position boxes appear only when the button's Image is an Image or a
        /// Rectangle.
        /// </summary>
        private static void CreateButtonDropDownTreeViewItem(IEnumerable<ButtonDropDown> buttons, ref TreeViewItem tvi, OurBaseEditorPage page)
        {
            double height;
            foreach (var button in buttons.Where(w => w.Header.ToString() != "Dummy"))
            {
                // Reset for each button so one button's height never carries over to the next.
                height = 0;
                if (button.Image != null)
                {
                    if (button.RenderImage is Image) height = (button.RenderImage as Image).Height;
                    if (button.RenderImage is System.Windows.Shapes.Rectangle) height = (button.RenderImage as System.Windows.Shapes.Rectangle).Height;
                    if (button.RenderImage is Border) height = (button.RenderImage as Border).Height;
                }
                // The key "ButtonDropDowns" must equal the list element name
                // CreateButtonDropDownElement writes, since SetControlProperties looks the button
                // up under Controls/ButtonDropDowns by this key and the button's Name.
                tvi.Items.Add(GetTreeViewItem(button.Header.ToString(), button.Visibility, new KeyValuePair<string, string>("ButtonDropDowns", button.Name), (button.Image is Image || button.Image is System.Windows.Shapes.Rectangle), page, height, button.ImagePosition));
            }
        }

        /// <summary>
        /// Adds a visibility-only node for each panel, labelled by its Tag; the key "StackPanels"
        /// matches the list name used by GetXElement for stack panels.
        /// </summary>
        private static void CreateStackPanelTreeViewItem(IEnumerable<StackPanel> panels, ref TreeViewItem tvi, OurBaseEditorPage page)
        {
            foreach (var panel in panels)
            {
                tvi.Items.Add(GetTreeViewItem(panel.Tag.ToString(), panel.Visibility, new KeyValuePair<string, string>("StackPanels", panel.Name), false, page));
            }
        }

        /// <summary>
        /// Walks up the logical Parent chain recursively until it meets a Ribbon. It returns null
        /// on reaching an element with no parent, or one whose parent is not a FrameworkElement,
        /// for instance a bar not yet placed in a ribbon.
        /// </summary>
        private static Ribbon GetRibbon(FrameworkElement elem)
        {
            if (elem == null)
            {
                return null;
            }

            Ribbon ribbon = elem as Ribbon;
            if(ribbon == null)
            {
                return GetRibbon(elem.Parent as FrameworkElement);
            }
            return ribbon;
        }


        /// <summary>
        /// Overload for a filtered sequence of tree nodes. Each node's children are handled first
        /// through the ItemCollection overload, with typeRoot passed on so no lookup by header and
        /// type happens; then the node itself is written into typeRoot's Controls. Group nodes have
        /// no HeaderContentControl tag, so SetControlProperties leaves them alone.
        /// </summary>
        private static void PopulateControlLists(IEnumerable<TreeViewItem> items, string header, string type, XElement typeRoot, ref XDocument doc)
        {
            foreach (var tvi in items)
            {
                if (tvi.HasItems)
                {
                    PopulateControlLists(tvi.Items, header, type, ref doc, typeRoot);
                }
                SetControlProperties(tvi, typeRoot.Elements("Controls"));
            }
        }

        /// <summary>
        /// Same depth-first walk as PopulateControlLists, but it stays on this overload, so every
        /// node below is written into the one section given as typeRoot, such as the Financial
        /// element.
        /// </summary>
        private static void PopulatePatientControlLists(IEnumerable<TreeViewItem> items, XElement typeRoot, ref XDocument doc)
        {
            foreach (var tvi in items)
            {
                if (tvi.HasItems)
                {
                    PopulatePatientControlLists(tvi.Items.OfType<TreeViewItem>(), typeRoot, ref doc);
                }
                SetControlProperties(tvi, typeRoot.Elements("Controls"));
            }
        }

        /// <summary>
        /// Copies one editor node back into the XML. The node's Tag holds the HeaderContentControl
        /// built by GetTreeViewItem, whose own Tag is the pair of list element name and control
        /// name. The pair locates Controls/&lt;list&gt;/&lt;item&gt; whose Name attribute equals
        /// the control name. Nodes without that tag, without a StackPanel body or without a
        /// matching element are skipped.
        /// </summary>
        private static void SetControlProperties(TreeViewItem control, IEnumerable<XElement> controlsElement)
        {
            HeaderContentControl header = control.Tag as HeaderContentControl;
            if (header == null) return;

            // Unboxing cast: the tag must be a KeyValuePair<string, string>, which is what
            // GetTreeViewItem stores there.
            var headerTag = (KeyValuePair<string, string>) header.Tag;
            string elementName = headerTag.Key;
            string controlName = headerTag.Value;

            StackPanel stack = header.Content as StackPanel;
            if (stack == null) return;

            CheckBox visibleControl = stack.Children.OfType<CheckBox>().FirstOrDefault();

            // controlsElement is a sequence, so Elements(elementName) searches every Controls
            // child of typeRoot; the first item with the matching Name wins.
            XElement element = controlsElement.Elements(elementName).Elements().Where(w => w.Attribute("Name").Value == controlName).FirstOrDefault();
            if (element == null) return;

            // A checked box writes "Visible"; unchecked or indeterminate (IsChecked null) both
            // write "Collapsed", never "Hidden".
            element.Attributes("Visibility").FirstOrDefault().Value = visibleControl.IsChecked.HasValue ? (visibleControl.IsChecked.Value == true ? System.Windows.Visibility.Visible.ToString() : System.Windows.Visibility.Collapsed.ToString()) : System.Windows.Visibility.Collapsed.ToString();
            if (elementName == "ButtonDropDowns")
            {
                // The first ComboBox in the stack is the image size box and the last is the image
                // position box, because GetTreeViewItem adds them in that order. Values are
                // written as shown, e.g. "24px" or "Auto", and ApplyButtonDropDownSettings later
                // strips "px". A button node built without these boxes keeps its stored
                // ImageHeight and ImagePosition.
                ComboBox height = stack.Children.OfType<ComboBox>().FirstOrDefault();
                if (height != null) element.Attributes("ImageHeight").FirstOrDefault().Value = (height.SelectedItem as ComboBoxItem).Content.ToString();
                ComboBox buttonImagePosition = stack.Children.OfType<ComboBox>().LastOrDefault();
                if (buttonImagePosition != null) element.Attributes("ImagePosition").FirstOrDefault().Value = (buttonImagePosition.SelectedItem as ComboBoxItem).Content.ToString();
            }
        }

        /// <summary>
        /// Loads an XML template embedded as a WPF resource in the ClientControls assembly and
        /// returns it through doc. The resource is addressed by a relative component URI such as
        /// /ClientControls;component/&lt;settingFileName&gt;. The returned FileInfo is made from
        /// the same string as a file-system path; the document itself comes only from the resource
        /// stream.
        /// </summary>
        public static FileInfo GetRibbonTemplate(string settingFileName, out XDocument doc)
        {
            FileInfo file = new System.IO.FileInfo(string.Format("/ClientControls;component/{0}", settingFileName));

            Uri resourceUri = new Uri(string.Format("/ClientControls;component/{0}", settingFileName), UriKind.Relative);
            System.Windows.Resources.StreamResourceInfo resourceStreamInfo = Application.GetResourceStream(resourceUri);
            doc = XDocument.Load(resourceStreamInfo.Stream);

            return file;
        }

        /// <summary>
        /// Puts a "Customize the Ribbon..." entry at the top of a bar's dialog drop-down.
        /// OnApplyTemplate is called first, so DialogButton is read after the template is applied;
        /// a bar that still has none gets nothing. At click time the handler picks which options
        /// page to open from where the bar sits in the panel hierarchy.
        /// </summary>
        public static void AddCustomizeRibbonBar(RibbonBar bar)
        {
            bar.OnApplyTemplate();

            //Add a RibbonBar dialog.
            if (bar.DialogButton == null) return;

            ButtonDropDown button = new ButtonDropDown() { Header = "Customize the Ribbon..." };
            button.Click += (object o, RoutedEventArgs r) =>
            {
                WindowRibbonOptions wro = null;
                // The ribbon is found when the entry is clicked, by walking up from the bar, not
                // when the entry is added.
                Ribbon ribbon = GetRibbon(bar);
                // Case one: the bar's panel is a tab's content, so the page comes from the tab
                // header via GetOptionsPage, and an unknown header gives an empty page name. A
                // "Morph" header on a tab whose type is RealMorphRibbonTab gives
                // PageMorphRibbonOptions, which is then replaced by PageRealMorphRibbonOptions.
                if (((bar.Parent as RibbonBarPanel).Parent is RibbonTab))
                {
                    string windowOption = GetOptionsPage(((bar.Parent as RibbonBarPanel).Parent as RibbonTab).Header.ToString());
                    if (windowOption == "PageMorphRibbonOptions" && (bar.Parent as RibbonBarPanel).Parent.GetType().Name == "RealMorphRibbonTab")
                    {
                        windowOption = "PageRealMorphRibbonOptions";
                    }
                    // The bar's Tag, when set, is passed as an extra argument to the window.
                    wro = bar.Tag != null ? new WindowRibbonOptions(windowOption, ribbon, bar.Header.ToString(), bar.Tag.ToString()) : new WindowRibbonOptions(windowOption, ribbon, bar.Header.ToString());
                }
                else if (((bar.Parent as RibbonBarPanel).Parent as RibbonBarPanel).Parent is RibbonTab)
                {
                    // Case two: the bar sits one panel deeper, inside a sub-panel of a tab's
                    // panel, and the patient options page is opened.
                    wro = new WindowRibbonOptions("PagePatientRibbonOptions", ribbon, bar.Header.ToString());
                }
                else if (((bar.Parent as RibbonBarPanel).Parent as RibbonBarPanel).Parent is RibbonBarPanel)
                {
                    // Case three: two panels deep. The extra argument joins, with no separator,
                    // the runtime type names of the outer sub-panel and the bar's own panel, and
                    // is passed to the patient page.
                    string parentsParentType = string.Format("{0}{1}", ((bar.Parent as RibbonBarPanel).Parent as RibbonBarPanel).Parent.GetType().Name, bar.Parent.GetType().Name);
                    wro = new WindowRibbonOptions("PagePatientRibbonOptions", ribbon, bar.Header.ToString(), parentsParentType);
                }
                if (wro == null) return;

                // The window is owned by the bar's window. ShowDialog blocks, so the drop-down
                // popup is closed only after the options window closes.
                wro.Owner = VisualWalker.FindTypedParentInVisualTree<Window>(bar);
                wro.Title = "Customize Ribbon";
                wro.ShowDialog();

                bar.DialogButton.Popup.IsOpen = false;
            };

            // Index 0 places the entry first; MoveControlsFromDialogToParent removes it again by
            // matching its header text.
            bar.DialogButton.Items.Insert(0, button);
        }

        /// <summary>
        /// Applies visibility to each named child of parentElement. Children without a Name
        /// attribute are skipped, and the rest are resolved in panel's name scope and passed to the
        /// element overload. The list is built with ToList before any control is touched, and a
        /// null container does nothing.
        /// </summary>
        public static void ApplyBasicSettings(XContainer parentElement, FrameworkElement panel)
        {
            if (parentElement == null) return;

            var processList = parentElement.Elements()
                .Where(ele => ele.Attributes("Name").FirstOrDefault() != null).Select(ele => new { Name = ele.Attributes("Name").First().Value, Element = ele }).ToList();

            processList.ForEach(wrapper =>
            {
                ApplyBasicSettings(panel.FindName(wrapper.Name) as FrameworkElement, wrapper.Element);
            });
        }

        /// <summary>
        /// Applies the stored settings string to the whole ribbon; the string must be well-formed
        /// XML with a root element, or XDocument.Parse throws. Every tab except Development, Home
        /// and Widget Library goes through the RibbonTab extension, which parses the settings again
        /// for each tab. Home and Widget Library are handled below with the same three steps, and
        /// Development gets no settings.
        /// </summary>
        public static void ApplyRibbonSettings(Ribbon ribbon)
        {
            XDocument doc;

            doc = XDocument.Parse(DorvolorMain.Default.RibbonSettings);

            foreach (RibbonTab item in ribbon.Items.OfType<RibbonTab>().Where(w => w.Header.ToString() != "Development" && w.Header.ToString() != "Home" && w.Header.ToString() != "Widget Library"))
            {
                item.ApplyRibbonSettings(ribbon);
            }

            //Home
            RibbonTab homeRibbonTab = ribbon.Items.OfType<RibbonTab>().Where(w => w.Header.ToString() == "Home").FirstOrDefault();
            // The first RibbonTab element whose Header attribute is "Home" is used; when the tab
            // or its entry is missing, this step is skipped.
            XElement homeRibbonTabElement = doc.Root.Elements("RibbonTab").Where(w => w.Attribute("Header").Value == "Home").FirstOrDefault();
            if (homeRibbonTabElement != null && homeRibbonTab != null)
            {
                RibbonBarPanel panel = homeRibbonTab.Content as RibbonBarPanel;
                if (panel != null)
                {
                    ApplyControlSettings(panel, homeRibbonTabElement);
                    foreach (RibbonBar bar in panel.Children.OfType<RibbonBar>())
                    {
                        // AddCustomizeRibbonBar runs after PopulateDialog, so the customize entry
                        // is inserted at index 0 after whatever PopulateDialog did to the dialog.
                        bar.PopulateDialog();
                        AddCustomizeRibbonBar(bar);
                    }
                }
            }

            //Widget Library
            var widgetRibbonTab = ribbon.Items.OfType<RibbonTab>().Where(w => w.Header.ToString() == "Widget Library").FirstOrDefault();
            // Same steps as Home, for the Widget Library tab and its entry.
            var widgetRibbonTabElement = doc.Root.Elements("RibbonTab").Where(w => w.Attribute("Header").Value == "Widget Library").FirstOrDefault();
            if (widgetRibbonTabElement != null && widgetRibbonTab != null)
            {
                var panel = widgetRibbonTab.Content as RibbonBarPanel;
                if (panel != null)
                {
                    ApplyControlSettings(panel, widgetRibbonTabElement);
                    foreach (var bar in panel.Children.OfType<RibbonBar>())
                    {
                        bar.PopulateDialog();
                        AddCustomizeRibbonBar(bar);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the stored settings of one tab: its entry is matched by the tab's Header, as the
        /// Home tab's is, and its bars get their dialog and customize entry again.
        /// </summary>
        public static void ApplyRibbonSettings(this RibbonTab ribbonTab, Ribbon ribbon)
        {
            // Parsed again on each call, so the current value of the settings string is always
            // used; ApplyRibbonSettings(Ribbon) thereby parses once per tab.
            XDocument doc = XDocument.Parse(DorvolorMain.Default.RibbonSettings);
            XElement ribbonTabElement = doc.Root.Elements("RibbonTab").Where(w => w.Attribute("Header").Value == ribbonTab.Header.ToString()).FirstOrDefault();
            RibbonBarPanel panel = ribbonTab.Content as RibbonBarPanel;
            // Tabs whose content is not a RibbonBarPanel, or that have no stored entry, are left
            // unchanged, and so are their bars' dialogs.
            if (ribbonTabElement == null || panel == null) return;

            ApplyControlSettings(panel, ribbonTabElement);
            foreach (RibbonBar bar in panel.Children.OfType<RibbonBar>())
            {
                bar.PopulateDialog();
                AddCustomizeRibbonBar(bar);
            }
        }

        /// <summary>
        /// Sets one control's visibility from its Visibility attribute: "Hidden" and "Collapsed"
        /// map to those values, and any other text, such as "Visible" or a misspelling, gives
        /// Visible. A null control does nothing, and the control named alAppointmentLabel is never
        /// changed.
        /// </summary>
        public static void ApplyBasicSettings(FrameworkElement control, XElement element)
        {
            if (control != null)
            {
                if (control.Name == "alAppointmentLabel") return;

                string visibility = element.Attributes("Visibility").FirstOrDefault().Value;
                control.Visibility = visibility == Visibility.Hidden.ToString() ? Visibility.Hidden : (visibility == Visibility.Collapsed.ToString() ? Visibility.Collapsed : Visibility.Visible);
            }
        }

        /// <summary>
        /// Button counterpart of ApplyBasicSettings(XContainer, FrameworkElement). Named children
        /// of the container are resolved in panel's name scope; anything that is not a
        /// ButtonDropDown becomes null and is ignored by the per-button overload.
        /// </summary>
        public static void ApplyButtonDropDownSettings(XContainer parentElement, FrameworkElement panel)
        {
            if (parentElement == null) return;

            var processList = parentElement.Elements()
                .Where(ele => ele.Attributes("Name").FirstOrDefault() != null).Select(ele => new { Name = ele.Attributes("Name").First().Value, Element = ele }).ToList();

            processList.ForEach(wrapper =>
            {
                ApplyButtonDropDownSettings(panel.FindName(wrapper.Name) as ButtonDropDown, wrapper.Element);
            });
        }


        /// <summary>
        /// Applies stored image size, visibility and image position to one button. The seven listed
        /// names are never changed; they are the same names MoveControlsFromDialogToParent leaves
        /// in the dialog.
        /// </summary>
        public static void ApplyButtonDropDownSettings(ButtonDropDown control, XElement element)
        {
            if (control != null)
            {
                if (control.Name == "btnEditPatient" ||
                    control.Name == "btnEdit" ||
                    control.Name == "btnCancel" ||
                    control.Name == "btnEditMarkers" ||
                    control.Name == "btnViewMorph" ||
                    control.Name == "btnClockIn" ||
                    control.Name == "btnClockOut")
                {
                    return;
                }

                double imageHeight = double.NaN;
                // The stored text is "16", "24" or "32" from capture, "16px"-style text from the
                // editor, "Auto", or empty. After "px" is stripped, "24px" parses to 24. "Auto" or
                // empty fail to parse, so TryParse sets the result to 0, and the next line turns 0
                // into 16, giving a 16 by 16 image.
                double.TryParse(element.Attributes("ImageHeight").FirstOrDefault().Value.Replace("px", string.Empty), out imageHeight);
                imageHeight = imageHeight == 0 ? 16 : imageHeight;
                // Width and height are both set to the same value; buttons with no rendered image
                // keep their size.
                if (control.RenderImage != null) control.SetImageWidthHeight(imageHeight, imageHeight);

                eButtonImagePosition imagePosition;
                // If the text is not an eButtonImagePosition name or value, TryParse leaves the
                // enum's default value, which is then applied.
                Enum.TryParse(element.Attribute("ImagePosition").Value, out imagePosition);

                string visibility = element.Attributes("Visibility").FirstOrDefault().Value;
                // Same mapping as ApplyBasicSettings: only "Hidden" and "Collapsed" are
                // recognised, and anything else gives Visible.
                control.Visibility = visibility == Visibility.Hidden.ToString() ? Visibility.Hidden : (visibility == Visibility.Collapsed.ToString() ? Visibility.Collapsed : Visibility.Visible);
                control.ImagePosition = imagePosition;
            }
        }

        /// <summary>
        /// Writes one item element per control with Name, Tag and Visibility attributes. A null Tag
        /// becomes an empty attribute, and Visibility is stored by enum name, e.g. "Collapsed",
        /// which is the text ApplyBasicSettings and SetControlProperties compare against. An empty
        /// sequence gives an empty list element.
        /// </summary>
        public static XElement CreateBasicElement(IEnumerable<FrameworkElement> elements, string controlListName, string controlType)
        {
            return new XElement(controlListName,
                    elements.Select(item => new XElement(controlType,
                    new XAttribute("Name", item.Name),
                    new XAttribute("Tag", item.Tag ?? string.Empty),
                    new XAttribute("Visibility", item.Visibility)
                )));
        }

        /// <summary>
        /// Like CreateBasicElement, but it also stores Header, ImageHeight and ImagePosition.
        /// ImageHeight is the Image's height as text only when it is exactly 16, 24 or 32. Any
        /// other height, including an unset NaN height, is stored as "Auto", and a button whose
        /// Image is not an Image stores an empty string. Those three sizes are the ones the
        /// editor's size box offers.
        /// </summary>
        public static XElement CreateButtonDropDownElement(IEnumerable<ButtonDropDown> buttons)
        {
            return new XElement("ButtonDropDowns",
                    buttons.Select(item => new XElement("ButtonDropDown",
                    new XAttribute("Header", item.Header ?? string.Empty),
                    new XAttribute("ImageHeight", item.Image != null && item.Image is Image ? ((item.Image as Image).Height == 16 || (item.Image as Image).Height == 24 || (item.Image as Image).Height == 32 ? (item.Image as Image).Height.ToString() : "Auto") : string.Empty),
                    new XAttribute("ImagePosition", item.ImagePosition),
                    new XAttribute("Name", item.Name),
                    new XAttribute("Tag", item.Tag ?? string.Empty),
                    new XAttribute("Visibility", item.Visibility)
                )));
        }

        /// <summary>
        /// Turns off the dialog pop-up for each direct RibbonBar child of the panel and hides its
        /// launcher and, where present, its dialog button; bars in nested panels are not visited.
        /// </summary>
        public static void DisableRibbonBarDialogButtons(RibbonBarPanel panel)
        {
            foreach(var bar in panel.Children.OfType<RibbonBar>())
            {
                bar.IsDialogPopup = false;
                bar.DialogLauncherVisible = Visibility.Collapsed;
                if (bar.DialogButton != null) bar.DialogButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Maps a tab header to the name of its options page. The match is exact and
        /// case-sensitive, and unmatched headers give an empty string. Some headers differ from
        /// their page names, e.g. "Employee Information" gives PageHumanResourcesRibbonOptions and
        /// "Quick Report" gives PageReportingRibbonOptions.
        /// </summary>
        public static string GetOptionsPage(string header)
        {
            switch(header)
            {
                case "Company Calendar":
                    return "PageCompanyCalendarRibbonOptions";
                case "Home":
                    return "PageHomeRibbonOptions";
                case "Employee Information":
                    return "PageHumanResourcesRibbonOptions";
                case "Imaging":
                    return "PageImagingRibbonOptions";
                case "Messages":
                    return "PageMessagingRibbonOptions";
                case "Morph":
                    return "PageMorphRibbonOptions";
                case "Patient":
                    return "PagePatientRibbonOptions";
                case "Professional":
                    return "PageProfessionalRibbonOptions";
                case "Real Morph":
                    return "PageRealMorphRibbonOptions";
                case "Quick Report":
                    return "PageReportingRibbonOptions";
                case "Responsible Party":
                    return "PageResponsiblePartyRibbonOptions";
                case "Scheduler":
                    return "PageSchedulerRibbonOptions";
                case "Widget Library":
                    return "PageWidgetLibraryRibbonOptions";
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds one editor node. Its Tag is a HeaderContentControl whose body is a StackPanel
        /// holding an Is Visible check box and, when includeImageHeight is set, a size box and a
        /// position box. The control pair goes on the HeaderContentControl's Tag.
        /// SetControlProperties relies on this exact layout: the check box first, the size box as
        /// the first ComboBox and the position box as the last.
        /// </summary>
        public static TreeViewItem GetTreeViewItem(string header, Visibility visibility, KeyValuePair<string, string> control, bool includeImageHeight, OurBaseEditorPage page, double height = 0, eButtonImagePosition imagePosition = default(eButtonImagePosition))
        {
            TreeViewItem tvi = new TreeViewItem()
            {
                Header = header
            };

            HeaderContentControl hcc = new HeaderContentControl()
            {
                Header = header
            };

            StackPanel sp = new StackPanel()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                Orientation = Orientation.Vertical
            };

            // Checked only for Visible; Hidden and Collapsed both start unchecked. Saving an
            // unchecked box writes Collapsed, so a control stored as Hidden comes back Collapsed
            // once saved.
            CheckBox visibleControl = new CheckBox()
            {
                Content = "Is Visible",
                HorizontalAlignment = HorizontalAlignment.Left,
                IsChecked = visibility == Visibility.Visible ? true : false,
                Margin = new Thickness(4.0)
            };
            // Each handler captures page and marks it changed on any toggle, even one that returns
            // the box to its starting state.
            visibleControl.Checked += (object sender, RoutedEventArgs e) =>
            {
                page.IsChanged = true;
            };
            visibleControl.Unchecked += (object sender, RoutedEventArgs e) =>
            {
                page.IsChanged = true;
            };
            sp.Children.Add(visibleControl);

            if (includeImageHeight)
            {
                sp.Children.Add(new TextBlock()
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Margin = new Thickness(4.0),
                    Foreground = Application.Current.Resources["TextBrush"] as Brush,
                    Text = "Image Size"
                });

                ComboBox imageHeight = new ComboBox()
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Margin = new Thickness(4.0)
                };
                // Exactly one size entry starts selected. Auto is selected when height is anything
                // but 16, 24 or 32, e.g. 0 for a button without a rendered image or NaN for an
                // unset height. The Content strings are the exact text SetControlProperties
                // stores.
                imageHeight.Items.Add(new ComboBoxItem()
                {
                    Content = "Auto",
                    IsSelected = height != 16 && height != 24 && height != 32 ? true : false
                });
                imageHeight.Items.Add(new ComboBoxItem()
                {
                    Content = "16px",
                    IsSelected = height == 16 ? true : false
                });
                imageHeight.Items.Add(new ComboBoxItem()
                {
                    Content = "24px",
                    IsSelected = height == 24 ? true : false
                });
                imageHeight.Items.Add(new ComboBoxItem()
                {
                    Content = "32px",
                    IsSelected = height == 32 ? true : false
                });
                imageHeight.SelectionChanged += (object sender, SelectionChangedEventArgs e) =>
                {
                    page.IsChanged = true;
                };
                sp.Children.Add(imageHeight);

                sp.Children.Add(new TextBlock()
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Margin = new Thickness(4.0),
                    Foreground = Application.Current.Resources["TextBrush"] as Brush,
                    Text = "Image Position"
                });

                ComboBox buttonImagePosition = new ComboBox()
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Margin = new Thickness(4.0),
                };
                // One entry per eButtonImagePosition name, and the one equal to imagePosition's
                // name starts selected. With the default parameter, that is the member whose value
                // is zero, if the enum defines one.
                foreach (string name in Enum.GetNames(typeof(eButtonImagePosition)))
                {
                    buttonImagePosition.Items.Add(new ComboBoxItem()
                    {
                        Content = name,
                        IsSelected = name == imagePosition.ToString()
                    });
                }
                buttonImagePosition.SelectionChanged += (object sender, SelectionChangedEventArgs e) =>
                {
                    page.IsChanged = true;
                };
                sp.Children.Add(buttonImagePosition);
            }

            // The pair goes on the HeaderContentControl, and that control on the tree node's Tag;
            // SetControlProperties unwinds this chain.
            hcc.Content = sp;
            hcc.Tag = control;
            tvi.Tag = hcc;
            return tvi;
        }

        /// <summary>
        /// Captures a panel's current layout as XML. It collects controls from each direct
        /// RibbonBar child into per-kind lists, sorted within each bar by Tag or Header text, then
        /// hands them to BuildXElements. Buttons inside untagged ButtonPanels are gathered as plain
        /// buttons, and tagged StackPanels inside untagged Grids as stack panels, so those
        /// containers are not recorded themselves. Tagged containers are recorded with visibility
        /// only, and items of a kind that needs a Tag but have none are left out.
        /// </summary>
        public static XElement GetXElement(RibbonBarPanel panel, string header = "", bool isPatientTab = false, bool isPatientSubBars = false, bool hasToothChart = false)
        {
            List<FrameworkElement> appointmentLabels = new List<FrameworkElement>();
            List<ButtonDropDown> buttonDropDowns = new List<ButtonDropDown>();
            List<ButtonPanel> buttonPanels = new List<ButtonPanel>();
            List<Gallery> galleries = new List<Gallery>();
            List<Grid> grids = new List<Grid>();
            List<GroupPanel> groupPanels = new List<GroupPanel>();
            List<FrameworkElement> imageListPanels = new List<FrameworkElement>();
            List<StackPanel> stackPanels = new List<StackPanel>();

            foreach (var bar in panel.Children.OfType<RibbonBar>())
            {
                // Appointment labels and image list panels are matched by runtime type name, so
                // subclasses under other names are not picked up.
                appointmentLabels.AddRange(bar.Items.OfType<FrameworkElement>().Where(w => w.GetType().Name == "AppointmentLabel").OrderBy(o => o.Tag.ToString()));
                buttonDropDowns.AddRange(bar.Items.OfType<ButtonDropDown>().Where(w => w.Header != null).OrderBy(o => o.Header.ToString()));
                var tempButtonPanels = bar.Items.OfType<ButtonPanel>().Where(w => w.Tag == null).ToList();
                tempButtonPanels.ForEach(buttonPanel =>
                {
                    buttonDropDowns.AddRange(buttonPanel.Children.OfType<ButtonDropDown>().Where(w => w.Header != null).OrderBy(o => o.Header));
                });

                // Tagged ButtonPanels are recorded as panels. An item whose exact type is
                // GroupPanel is excluded here and collected with the group panels instead.
                buttonPanels.AddRange(bar.Items.OfType<ButtonPanel>().Where(w => w.Tag != null && w.GetType() != typeof(GroupPanel)).OrderBy(o => o.Tag.ToString()));
                galleries.AddRange(bar.Items.OfType<Gallery>().Where(w => w.Tag != null).OrderBy(o => o.Tag.ToString()));
                grids.AddRange(bar.Items.OfType<Grid>().Where(w => w.Tag != null).OrderBy(o => o.Tag.ToString()));
                groupPanels.AddRange(bar.Items.OfType<GroupPanel>().Where(w => w.Tag != null).OrderBy(o => o.Tag.ToString()));
                imageListPanels.AddRange(bar.Items.OfType<FrameworkElement>().Where(w => w.GetType().Name == "ImageListPanel" && w.Tag != null).OrderBy(o => o.Tag.ToString()));
                stackPanels.AddRange(bar.Items.OfType<StackPanel>().Where(w => w.Tag != null).OrderBy(o => o.Tag.ToString()));
                var tempGrids = bar.Items.OfType<Grid>().Where(w => w.Tag == null).ToList();
                tempGrids.ForEach(grid =>
                {
                    stackPanels.AddRange(grid.Children.OfType<StackPanel>().Where(w => w.Tag != null).OrderBy(o => o.Tag.ToString()));
                });
            }

            return BuildXElements(panel, appointmentLabels, buttonDropDowns, buttonPanels, galleries, grids, groupPanels, imageListPanels, stackPanels, header, isPatientTab, isPatientSubBars, hasToothChart);
        }

        /// <summary>
        /// Undoes the dialog pop-up: items in the bar's dialog drop-down are collapsed and moved
        /// back into the bar's own Items. rtfFormat, alAppointmentLabel, "Dummy" buttons, the seven
        /// fixed button names and btnCapture on a bar headed Imaging stay where they are. The
        /// "Customize the Ribbon..." entry from AddCustomizeRibbonBar is removed without being
        /// moved.
        /// </summary>
        public static void MoveControlsFromDialogToParent(RibbonBar bar, ButtonDropDown dialogButton)
        {
            //Move Everything from dialog pop-up to parent.
            if (dialogButton == null) return;

            if (dialogButton.Items.Count > 0)
            {
                // A ToList snapshot is iterated because items are removed from dialogButton.Items
                // inside the loop, which would break an enumeration of the live collection.
                foreach (var item in dialogButton.Items.OfType<FrameworkElement>().ToList())
                {
                    if (item.Name != "rtfFormat")
                    {
                        // The exact runtime type name is compared, so a subclass of ButtonDropDown
                        // takes the other branch: it is collapsed and moved without the name and
                        // header checks.
                        if (item.GetType().Name == "ButtonDropDown")
                        {
                            if ((item as ButtonDropDown).Name == "btnEditPatient" ||
                                (item as ButtonDropDown).Name == "btnEdit" ||
                                (item as ButtonDropDown).Name == "btnCancel" ||
                                (item as ButtonDropDown).Name == "btnEditMarkers" ||
                                (item as ButtonDropDown).Name == "btnViewMorph" ||
                                (item as ButtonDropDown).Name == "btnClockIn" ||
                                (item as ButtonDropDown).Name == "btnClockOut" ||
                                bar.Header.ToString() == "Imaging" && (item as ButtonDropDown).Name == "btnCapture")
                            {
                                continue;
                            }

                            if (Convert.ToString((item as ButtonDropDown).Header) != "Dummy")
                            {
                                ItemsControl parent = (item as ButtonDropDown).Parent as ItemsControl;
                                if (Convert.ToString((item as ButtonDropDown).Header) == "Customize the Ribbon...")
                                {
                                    parent.Items.Remove(item);
                                }
                                else
                                {
                                    (item as ButtonDropDown).Visibility = Visibility.Collapsed;
                                    // An item must leave its old ItemsControl before being added
                                    // to the bar, since a WPF element can have only one logical
                                    // parent.
                                    if (parent != null) parent.Items.Remove(item);
                                    bar.Items.Add(item);
                                }
                            }
                        }
                        else
                        {
                            if (item.Name != "alAppointmentLabel")
                            {
                                item.Visibility = Visibility.Collapsed;
                                ItemsControl parent = item.Parent as ItemsControl;
                                if (parent != null) parent.Items.Remove(item);
                                bar.Items.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the editor tree back into doc. With no typeRoot given, the tab entry is found by
        /// both its Header and its Type attribute, as written by CombineXElements, and that root is
        /// passed down the recursion so the lookup happens once. Children are written before their
        /// parent node. Changes are made in place on doc's elements.
        /// </summary>
        public static void PopulateControlLists(ItemCollection items, string header, string type, ref XDocument doc, XElement typeRoot = null)
        {
            //Set typeRoot value.
            if (typeRoot == null)
            {
                typeRoot = doc.Root.Elements().Where(w => w.Attribute("Header").Value == header && w.Attribute("Type").Value == type).FirstOrDefault();
            }

            // The foreach casts each item to TreeViewItem, so items must hold only tree nodes.
            foreach (TreeViewItem tvi in items)
            {
                if (tvi.HasItems)
                {
                    PopulateControlLists(tvi.Items, header, type, ref doc, typeRoot);
                }
                SetControlProperties(tvi, typeRoot.Elements("Controls"));
            }
        }

        /// <summary>
        /// Writes the patient editor tree back, sending each top-level node to its own section of
        /// the Patient entry. The first tree node is taken as the patient root. Its Patient, Panels
        /// and Notepad Font children go to the Patient tab's own Controls, while Financial,
        /// Treatment Plan, Treatment Chart and Treatment Findings go to the nested elements
        /// CombineXElements created.
        /// </summary>
        public static void PopulatePatientControlLists(ItemCollection items, ref XDocument doc)
        {
            // The Patient entry is found by Header only, unlike PopulateControlLists, which also
            // checks Type.
            XElement typeRoot = doc.Root.Elements().Where(w => w.Attribute("Header").Value == "Patient").FirstOrDefault();

            //Populate the Patient Tab First.
            PopulateControlLists(((items.OfType<TreeViewItem>().FirstOrDefault()).Items.OfType<TreeViewItem>()
                .Where(w => w.Header.ToString() == "Patient" || w.Header.ToString() == "Panels" || w.Header.ToString() == "Notepad Font")),
                "Patient", "Dorvolor.Client.RibbonTabs.PatientRibbonTab", typeRoot, ref doc);

            //Populate Financial Patient Tab.
            PopulatePatientControlLists(((items.OfType<TreeViewItem>().FirstOrDefault()).Items.OfType<TreeViewItem>()
                .Where(w => w.Header.ToString() == "Financial")), typeRoot.Element("Financial"), ref doc);

            // Tree headers contain spaces and XML element names do not, e.g. the "Treatment Plan"
            // node is written to the TreatmentPlan element.
            PopulatePatientControlLists(((items.OfType<TreeViewItem>().FirstOrDefault()).Items.OfType<TreeViewItem>()
                .Where(w => w.Header.ToString() == "Treatment Plan")), typeRoot.Element("TreatmentPlan"), ref doc);

            PopulatePatientControlLists(((items.OfType<TreeViewItem>().FirstOrDefault()).Items.OfType<TreeViewItem>()
                .Where(w => w.Header.ToString() == "Treatment Chart")), typeRoot.Element("TreatmentChart"), ref doc);

            // The Treatment Chart call above also walks into the Tooth Chart node, but it only
            // searches TreatmentChart's own Controls; this call searches the nested ToothChart
            // element.
            PopulatePatientControlLists(((((items.OfType<TreeViewItem>().FirstOrDefault()).Items.OfType<TreeViewItem>()
                .Where(w => w.Header.ToString() == "Treatment Chart")).FirstOrDefault()).Items.OfType<TreeViewItem>().Where(w1 => w1.Header.ToString() == "Tooth Chart")), typeRoot.Element("TreatmentChart").Element("ToothChart"), ref doc);

            PopulatePatientControlLists(((items.OfType<TreeViewItem>().FirstOrDefault()).Items.OfType<TreeViewItem>()
                .Where(w => w.Header.ToString() == "Treatment Findings")), typeRoot.Element("TreatmentFindings"), ref doc);

            // Same as above, for the Tooth Chart node under Treatment Findings and that section's
            // ToothChart element.
            PopulatePatientControlLists(((((items.OfType<TreeViewItem>().FirstOrDefault()).Items.OfType<TreeViewItem>()
                .Where(w => w.Header.ToString() == "Treatment Findings")).FirstOrDefault()).Items.OfType<TreeViewItem>().Where(w1 => w1.Header.ToString() == "Tooth Chart")), typeRoot.Element("TreatmentFindings").Element("ToothChart"), ref doc);
        }

        /// <summary>
        /// Builds the editor subtree for one bar: a node labelled by the bar's Tag, or its Header
        /// when Tag is null, with one child per editable control. Controls are classified by
        /// runtime type name, and each key is the type name plus "s", e.g. "StackPanel" gives
        /// "StackPanels", matching the list names in the XML. Untagged ButtonPanels and Grids are
        /// flattened into the buttons, group panels and stack panels they hold.
        /// </summary>
        public static TreeViewItem PopulateRootTreeViewItem(RibbonBar ribbonBar, OurBaseEditorPage page)
        {
            TreeViewItem tvi = new TreeViewItem()
            {
                Header = ribbonBar.Tag != null ? ribbonBar.Tag : ribbonBar.Header
            };

            foreach (var item in ribbonBar.Items.OfType<FrameworkElement>())
            {
                if (item.GetType().Name == "ButtonDropDown" && Convert.ToString((item as ButtonDropDown).Header) != "Dummy")
                {
                    double height = 0;
                    ButtonDropDown button = item as ButtonDropDown;
                    if (item.Name != "rtfFormat")
                    {
                        // Each fixed button is hidden from the editor only on its own bar: the
                        // edit, cancel and capture buttons on Imaging, the marker and morph
                        // buttons on General, and the clock buttons on Timeclock. For example,
                        // btnCapture on a bar headed General is still listed.
                        if (button != null && ((ribbonBar.Header.ToString() != "Imaging") ||
                        (button.Name != "btnEditPatient" &&
                        button.Name != "btnEdit" &&
                        button.Name != "btnCancel" &&
                        button.Name != "btnCapture")) &&
                        ((ribbonBar.Header.ToString() != "General") ||
                        (button.Name != "btnEditMarkers" &&
                        button.Name != "btnViewMorph")) &&
                        ((ribbonBar.Header.ToString() != "Timeclock") ||
                        (button.Name != "btnClockIn" &&
                        button.Name != "btnClockOut")))
                        {
                            if (button.Image != null)
                            {
                                if (button.RenderImage is Image) height = (button.RenderImage as Image).Height;
                                if (button.RenderImage is System.Windows.Shapes.Rectangle) height = (button.RenderImage as System.Windows.Shapes.Rectangle).Height;
                                if (button.RenderImage is Border) height = (button.RenderImage as Border).Height;
                            }
                            if (button.Header != null)
                            {
                                // Here a Border image also brings the size and position boxes,
                                // whereas CreateButtonDropDownTreeViewItem offers them only for an
                                // Image or a Rectangle.
                                tvi.Items.Add(GetTreeViewItem(button.Header.ToString(), button.Visibility, new KeyValuePair<string, string>(string.Format("{0}s", item.GetType().Name), button.Name), button.Image is Image || button.Image is System.Windows.Shapes.Rectangle || button.Image is Border, page, height, button.ImagePosition));
                            }
                        }
                    }
                }
                else if (((item.GetType().Name == "ImageListPanel" || item.GetType().Name == "StackPanel")) && item.Tag != null)
                {
                    tvi.Items.Add(GetTreeViewItem(item.Tag.ToString(), item.Visibility, new KeyValuePair<string, string>(string.Format("{0}s", item.GetType().Name), item.Name), false, page));
                }
                else if (item.GetType().Name == "ButtonPanel" && ((item as ButtonPanel).Tag == null))
                {
                    CreateButtonDropDownTreeViewItem((((ButtonPanel)item).Children.OfType<ButtonDropDown>().Where(w => w.Header != null).OrderBy(o => o.Header.ToString())), ref tvi, page);

                    // Group panels inside an untagged ButtonPanel are listed only when their Tag
                    // has non-whitespace text.
                    IEnumerable<GroupPanel> groupPanels = ((ButtonPanel)item).Children.OfType<GroupPanel>().Where(w => w.Tag != null && !string.IsNullOrWhiteSpace(w.Tag.ToString()));
                    foreach (var panel in groupPanels)
                    {
                        tvi.Items.Add(GetTreeViewItem(panel.Tag.ToString(), panel.Visibility, new KeyValuePair<string, string>(string.Format("{0}s", panel.GetType().Name), panel.Name), false, page));
                    }
                }
                else if (item.GetType().Name == "ButtonPanel" && ((item as ButtonPanel).Tag != null))
                {
                    tvi.Items.Add(GetTreeViewItem(item.Tag.ToString(), item.Visibility, new KeyValuePair<string, string>(string.Format("{0}s", item.GetType().Name), (item as ButtonPanel).Name), false, page));
                }
                else if (item.GetType().Name == "Grid")
                {
                    if ((item as Grid).Tag == null)
                    {
                        CreateStackPanelTreeViewItem(((item as Grid).Children.OfType<StackPanel>().Where(w => w.Tag != null).OrderBy(o => o.Tag.ToString())), ref tvi, page);
                    }
                    else
                    {
                        tvi.Items.Add(GetTreeViewItem((item as Grid).Tag.ToString(), (item as Grid).Visibility, new KeyValuePair<string, string>(string.Format("{0}s", item.GetType().Name), (item as Grid).Name), false, page));
                    }
                }
                else if ((item.GetType().Name == "Gallery" || item.GetType().Name == "GroupPanel") && item.Tag != null)
                {
                    // "Gallery" plus "s" would give "Gallerys", which matches no list element, so
                    // the key is spelled out as "Galleries".
                    tvi.Items.Add(GetTreeViewItem(item.Tag.ToString(), item.Visibility, new KeyValuePair<string, string>(item.GetType().Name == "Gallery" ? "Galleries" : string.Format("{0}s", item.GetType().Name), item.Name), false, page));
                }
            }

            // Sorting is set on the items' view, so the child nodes appear in header order
            // whatever order they were added in.
            tvi.Items.SortDescriptions.Clear();
            tvi.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));

            return tvi;
        }

        /// <summary>
        /// Groups several bars under one header node, ordered by each bar's header text.
        /// </summary>
        public static TreeViewItem PopulateRootTreeViewItem(string header, IEnumerable<RibbonBar> bars, OurBaseEditorPage page)
        {
            TreeViewItem tvi = new TreeViewItem()
            {
                Header = header
            };

            foreach(RibbonBar bar in bars.OrderBy(o => o.Header.ToString()))
            {
                tvi.Items.Add(PopulateRootTreeViewItem(bar, page));
            }

            return tvi;
        }

        /// <summary>
        /// Builds a tab's editor root with one subtree per direct RibbonBar, in panel order; bars
        /// inside nested panels are not included, and the tab's content must be a RibbonBarPanel.
        /// </summary>
        public static TreeViewItem PopulateRootTreeViewItem(RibbonTab ribbonTab, OurBaseEditorPage page, string header)
        {
            TreeViewItem tvi = new TreeViewItem()
            {
                Header = header
            };

            foreach (var item in (ribbonTab.Content as RibbonBarPanel).Children.OfType<RibbonBar>())
            {
                tvi.Items.Add(PopulateRootTreeViewItem(item, page));
            }

            return tvi;
        }

        /// <summary>
        /// Pulls dialog contents back into their bars for each tab it knows, calling
        /// MoveControlsFromDialogToParent on each bar. Most tabs are found by runtime type name,
        /// Home and Widget Library by header text, and each is expected to be present with
        /// RibbonBarPanel content. The Morph tab's Tool Options bar is left as it is. The Patient
        /// tab also has its sub-panels and the panels nested in them walked.
        /// </summary>
        public static void ResetDialogDropDownContent(Ribbon ribbon)
        {
            var companyCalendarTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "CompanyCalendarRibbonTab")).FirstOrDefault();
            var panel = companyCalendarTab.Content as RibbonBarPanel;
            foreach (var item in panel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Home
            var homeTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.Header.ToString() == "Home")).FirstOrDefault();
            var homePanel = homeTab.Content as RibbonBarPanel;
            foreach (var item in homePanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Human Resources
            var hrTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "HumanResourcesRibbonTab")).FirstOrDefault();
            var hrPanel = hrTab.Content as RibbonBarPanel;
            foreach (var item in hrPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Imaging
            var imagingTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ImagingRibbonTab")).FirstOrDefault();
            var imagingPanel = imagingTab.Content as RibbonBarPanel;
            foreach (var item in imagingPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Messaging
            var messagingTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "MessagingRibbonTab")).FirstOrDefault();
            var messagingPanel = messagingTab.Content as RibbonBarPanel;
            foreach (var item in messagingPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Morph
            var morphTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "MorphRibbonTab")).FirstOrDefault();
            var morphPanel = morphTab.Content as RibbonBarPanel;
            foreach (var item in morphPanel.Children.OfType<RibbonBar>().Where(w => w.Header.ToString() != "Tool Options"))
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Patient
            var patientTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "PatientRibbonTab")).FirstOrDefault();
            var patientPanel = patientTab.Content as RibbonBarPanel;
            foreach (var item in patientPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }
            // For each patient sub-panel, the bars of its nested panels are processed inside the
            // loop over the sub-panel's own bars. So they are visited once per bar of the
            // sub-panel, and a sub-panel with no bars of its own has its nested panels skipped.
            // After the first visit only items that are always left in place remain in those
            // dialogs, so later visits move nothing more.
            foreach (var item in patientPanel.Children.OfType<RibbonBarPanel>())
            {
                foreach (var patientSubBar in item.Children.OfType<RibbonBar>())
                {
                    foreach (var barPanel in item.Children.OfType<RibbonBarPanel>())
                    {
                        foreach (var barItem in barPanel.Children.OfType<RibbonBar>()) MoveControlsFromDialogToParent(barItem, barItem.DialogButton);
                    }
                    if (patientTab == null) return;
                    MoveControlsFromDialogToParent(patientSubBar, patientSubBar.DialogButton);
                }
            }

            //Professional
            var professionalTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ProfessionalRibbonTab")).FirstOrDefault();
            var professionalPanel = professionalTab.Content as RibbonBarPanel;
            foreach (var item in professionalPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Real Morph
            var realMorphTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "RealMorphRibbonTab")).FirstOrDefault();
            var realMorphPanel = realMorphTab.Content as RibbonBarPanel;
            foreach (var item in realMorphPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Reporting
            var reportingTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ReportingRibbonTab")).FirstOrDefault();
            var reportingPanel = reportingTab.Content as RibbonBarPanel;
            foreach (var item in reportingPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Responsible Party
            var resPartyTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ResPartyRibbonTab")).FirstOrDefault();
            var resPartyPanel = resPartyTab.Content as RibbonBarPanel;
            foreach (var item in resPartyPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Scheduler
            var schedulerTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "GridSchedulerRibbonTab")).FirstOrDefault();
            var schedulerPanel = schedulerTab.Content as RibbonBarPanel;
            foreach (var item in schedulerPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }

            //Widget Library.
            var widgetTab = (ribbon.Items.OfType<RibbonTab>().Where(w => w.Header.ToString() == "Widget Library")).FirstOrDefault();
            var widgetPanel = widgetTab.Content as RibbonBarPanel;
            foreach (var item in widgetPanel.Children.OfType<RibbonBar>())
            {
                MoveControlsFromDialogToParent(item, item.DialogButton);
            }
        }
    }
}
