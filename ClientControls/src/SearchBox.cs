/*
 * Turns a labeled text box into a search field whose up and down arrow keys move the selection of
 * an associated list, grid or tree while focus stays in the box. The constructor sets the
 * placeholder label and hooks the key handler. OnApplyTemplate then requires the template's clear
 * button and search image and wires the clear and click handlers. Clearing either empties the text
 * locally or, when ClearEvent has subscribers, leaves that to them. Arrow navigation does nothing
 * until ParentItemsControl is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.DataGrid;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class SearchBox : LabeledTextBox
    {
        public static readonly DependencyProperty SearchImageToolTipProperty = DependencyProperty.Register("SearchImageToolTip",typeof(object),typeof(SearchBox),new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Target of arrow-key navigation; while it is null, SearchBox_PreviewKeyDown returns at
        /// once for every key.
        /// </summary>
        public static readonly DependencyProperty ParentItemsControlProperty = DependencyProperty.Register("ParentItemsControl",typeof(ItemsControl),typeof(SearchBox),new FrameworkPropertyMetadata(null));
        
        static SearchBox()
        {
            // Makes the control look up an implicit style keyed by its own type, and that template
            // must supply PART_ClearButton and PART_SearchImage or OnApplyTemplate throws.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                                      typeof(SearchBox),
                                       new FrameworkPropertyMetadata(typeof(SearchBox)));
        }

        public SearchBox()
        {
            LabelOpacity = .8;
            LabelFontStyle = FontStyles.Italic;
            LabelText = "Search";
            // Using the tunneling preview event lets Up and Down be marked handled before the
            // inner text box receives them.
            this.PreviewKeyDown += new KeyEventHandler(SearchBox_PreviewKeyDown);
        }

        public object SearchImageToolTip
        {
            get { return GetValue(SearchImageToolTipProperty); }
            set { SetValue(SearchImageToolTipProperty, value); }
        }

        public ItemsControl ParentItemsControl
        {
            get { return (ItemsControl) GetValue(ParentItemsControlProperty); }
            set { SetValue(ParentItemsControlProperty,value); }
        }

        /// <summary>A callback for the Clear button.  Fires <see cref="ClearEvent" />
        /// if necessary.</summary>
        /// <param name="sender">The button that was clicked.</param>
        /// <param name="e">Unused.</param>
        protected void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber the box empties itself and takes focus back. With subscribers the
            // text is left alone, so a handler that wants the box emptied must do it itself. Label
            // visibility is refreshed in both cases.
            if (ClearEvent == null)
            {                
                Text = "";
                SetFocusToTextBox();
                UpdateLabelVisibility();
            }
            else
            {
                RaiseClearEvent();
                UpdateLabelVisibility();
            }
            // Marking the click handled stops it bubbling on to ancestors of the button.
            e.Handled = true;            
        }

        private void SearchBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RaiseClickEvent(sender);
        }

        void SearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ParentItemsControl == null)
            {
                return;
            }
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Selector and DataGridControl both go through SelectedIndex in MoveSelectorIndex.
                // Any other ItemsControl type is ignored, and the key is left unhandled.
                if (ParentItemsControl is Selector || ParentItemsControl is DataGridControl)
                {
                    MoveSelectorIndex( e.Key == Key.Down);
                    e.Handled = true;
                }
                else if (ParentItemsControl is TreeView)
                {
                    MoveTreeViewIndex(ParentItemsControl as TreeView, e.Key == Key.Down);
                    e.Handled = true;
                }
            }
        }
        

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // Both parts are checked before any handler is attached, so a template missing either
            // one throws with nothing wired.
            var clearButton = GetTemplateChild("PART_ClearButton") as Button;
            if (clearButton == null)
            {
                throw new ArgumentNullException("PART_ClearButton not found");
            }

            var searchImage = GetTemplateChild("PART_SearchImage") as Image;
            if (searchImage == null)
            {
                throw new ArgumentNullException("PART_SearchImage not found");
            }


            clearButton.Click += ClearButton_Click;
            // Clicks on the text box, the label and the search image all end in RaiseClickEvent.
            _textBox.PreviewMouseUp += new MouseButtonEventHandler(SearchBox_MouseUp);
            _label.PreviewMouseUp += new MouseButtonEventHandler(SearchBox_MouseUp);
            searchImage.PreviewMouseUp += new MouseButtonEventHandler(SearchBox_MouseUp);
        }
        
        /// <summary>
        /// Collects the visible leaves of the whole tree in display order by recursing into each
        /// top-level container. Items whose containers have not been generated are skipped.
        /// </summary>
        private List<TreeViewItem> GetVisibleChildNodes(TreeView treeView)
        {
            List<TreeViewItem> lstTreeViewItems = new List<TreeViewItem>();

            foreach (object oItem in treeView.Items)
            {
                TreeViewItem tItem = oItem as TreeViewItem;
                if (tItem == null)
                {
                    tItem = treeView.ItemContainerGenerator.ContainerFromItem(oItem) as TreeViewItem;
                }

                if (tItem != null)
                {
                    lstTreeViewItems.AddRange(this.GetVisibleChildNodes(tItem));
                }
            }

            return lstTreeViewItems;
        }

        /// <summary>
        /// Only leaves are returned: an item with children contributes its descendants, not itself,
        /// so parent nodes are never reached by arrow navigation. A leaf counts only while
        /// IsVisible is true, which excludes leaves under a collapsed parent.
        /// </summary>
        private List<TreeViewItem> GetVisibleChildNodes(TreeViewItem treeViewItem)
        {
            List<TreeViewItem> lstTreeViewItems = new List<TreeViewItem>();

            if (treeViewItem.Items.Count == 0)
            {
                if (treeViewItem.IsVisible)
                {
                    lstTreeViewItems.Add(treeViewItem);
                }
            }
            else
            {
                foreach (object oItem in treeViewItem.Items)
                {
                    TreeViewItem tViewItem = oItem as TreeViewItem;
                    if (tViewItem == null)
                    {
                        tViewItem = treeViewItem.ItemContainerGenerator.ContainerFromItem(oItem) as TreeViewItem;
                    }
                    if (tViewItem != null)
                    {
                        lstTreeViewItems.AddRange(this.GetVisibleChildNodes(tViewItem));
                    }
                }
            }

            return lstTreeViewItems;
        }


        private void MoveSelectorIndex(bool increaseSelection)
        {

            // The member lookups happen at run time, so one piece of code serves both Selector and
            // DataGridControl through the same Items.Count and SelectedIndex names.
            dynamic scontrol = ParentItemsControl;

            if (scontrol == null)
            {
                return;
            }

            // count is the last valid index. For three items it is 2, so Down at index 2 stays at
            // 2 and Up at 0 stays at 0. With no selection (-1), Down moves to 0 and Up does
            // nothing.
            var count = scontrol.Items.Count - 1;

            if (increaseSelection)
            {
                if (scontrol.SelectedIndex < count)
                {
                    scontrol.SelectedIndex += 1;
                }
            }
            else
            {
                if (scontrol.SelectedIndex > 0)
                {
                    scontrol.SelectedIndex -= 1;
                }
            }
            
        }

        private void MoveTreeViewIndex(TreeView treeView, bool increaseSelection)
        {
            if (treeView.Items.Count == 0)
            {
                return;
            }
            List<TreeViewItem> lvisibleTreeViewItems = this.GetVisibleChildNodes(treeView);
            if (lvisibleTreeViewItems == null)
            {
                return;
            }
            // Stays -1 when nothing is selected or the selection is not a visible leaf.
            int itemIndex = -1;
            if (treeView.SelectedItem is TreeViewItem)
            {
                itemIndex = lvisibleTreeViewItems.IndexOf(treeView.SelectedItem as TreeViewItem);
            }
            else
            {
                // For data-bound trees the selected item is compared by reference with each leaf
                // container's Header.
                TreeViewItem matchedSelectedItem = lvisibleTreeViewItems.FirstOrDefault(tItem => tItem.Header == treeView.SelectedItem);
                if (matchedSelectedItem != null)
                {
                    itemIndex = lvisibleTreeViewItems.IndexOf(matchedSelectedItem);
                }
            }
            // With five visible leaves: index 4 plus Down gives 5 and nothing changes. No match
            // plus Down gives 0, the first leaf. No match plus Up gives -2, which is remapped to
            // 4, the last leaf. Index 0 plus Up gives -1 and nothing changes.
            itemIndex = itemIndex + (increaseSelection ? 1 : -1);
            if (itemIndex == -2 && lvisibleTreeViewItems.Count > 0)
            {
                itemIndex = lvisibleTreeViewItems.Count - 1;
            }
            if (itemIndex >= 0 && itemIndex < lvisibleTreeViewItems.Count)
            {
                lvisibleTreeViewItems[itemIndex].IsSelected = true;
            }
        }

        private void RaiseClearEvent()
        {
            if (ClearEvent != null)
            {                
                ClearEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Passes on the element that was clicked rather than this control, and refreshes label
        /// visibility only when a subscriber exists.
        /// </summary>
        private void RaiseClickEvent(object sender)
        {
            if (ClickEvent != null)
            {
                ClickEvent(sender, new EventArgs());
                UpdateLabelVisibility();
            }
        }
        
        /// <summary>
        /// Subscribing switches ClearButton_Click from clearing the text itself to only raising
        /// this event.
        /// </summary>
        public event EventHandler ClearEvent;

        public event EventHandler ClickEvent;
    }
}
