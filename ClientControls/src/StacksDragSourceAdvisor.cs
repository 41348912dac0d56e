using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.Helpers.DragDropManager;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// A drag source advisor for stack entries shown as TextBlocks.
    /// It allows copy and move and puts the stack entry id, the cursor offset
    /// and the dragged visual into the data object.
    /// </summary>
    public class StacksDragSourceAdvisor : IDragSourceAdvisor
    {
        #region IDragSourceAdvisor Members
        /// <summary>
        /// Custom format name under which the dragged visual is stored, for the drop side to read
        /// back.
        /// </summary>
        private static DataFormat SupportedFormat = DataFormats.GetDataFormat("DragElement");
        public DragDropEffects SupportedEffects
        {
            get { return DragDropEffects.Copy | DragDropEffects.Move; }
        }
         public UIElement SourceUI
        {
            get
            {
                return _sourceUI;
            }
            set
            {
                _sourceUI = value;
            }
        }
         private UIElement _sourceUI;
        public DataObject GetDataObject(UIElement draggedElt,Point offsetPoint)
        {
            DataObject data = new DataObject();

             //we need the position of the cursor on item to avoid jump when dragging
                data.SetData("Offset", MouseUtilities.GetMousePosition(draggedElt));

            // This expects a TextBlock bound to a DataRowView with a "seid" column. Any other
            // element makes tb or item null and throws.
            TextBlock tb = draggedElt as TextBlock;
            DataRowView item = tb.DataContext as DataRowView;
            int seid=Convert.ToInt32(item["seid"]);

            data.SetData("StackEntryId",seid);

            data.SetData(SupportedFormat.Name,DragDropManager.GetVisualElement(tb));
            return data;
        }

        public void FinishDrag(UIElement draggedElt, DragDropEffects finalEffects)
        {
            //a callback called at the end of a drag'n drop operation
        }

        public bool IsDraggable(UIElement dragElt)
        {
            //you can reject a drag operation according to the dragged element
            return true; 
        }
        #endregion
    }
}
