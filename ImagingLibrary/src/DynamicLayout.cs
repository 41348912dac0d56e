/*
 * Models an image layout built from groups, each holding an ordered list of items that carry an
 * image type, plus two card layouts that preset it to a single vertical group. Groups are
 * addressed by list position, but each also stores a GroupId, and that GroupId is what gets
 * compared against GroupCount. FillWithDummyItems pads the structure for editing by adding missing
 * groups and an empty trailing item per group. RemoveInvalidItems strips items without an image
 * type, which includes those placeholders, and drops groups beyond GroupCount. Lookups walk groups
 * in list order and return the first match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Runtime.Serialization;

namespace ImagingLibrary
{
    [DataContract]
    public class DynamicLayout : Layout
    {
        /// <summary>
        /// Backing fields for the two properties below whose setters raise change notification;
        /// writing these fields directly skips NotifyPropertyChanged.
        /// </summary>
        protected Orientation _dynamicOrientation;
        protected int _groupCount;

        [DataMember]
        public Orientation DynamicOrientation
        {
            get { return _dynamicOrientation; }
            set
            {
                // Notification fires only on an actual change, so assigning the current value
                // raises nothing.
                if (value != _dynamicOrientation)
                {
                    _dynamicOrientation = value;
                    NotifyPropertyChanged("DynamicOrientation");
                }
            }
        }

        /// <summary>
        /// Target number of groups: FillWithDummyItems adds groups up to it, and RemoveInvalidItems
        /// drops groups whose GroupId is GroupCount or higher, e.g. with GroupCount 2 a group with
        /// GroupId 2 is removed.
        /// </summary>
        [DataMember]
        public int GroupCount
        {
            get { return _groupCount; }
            set
            {
                if (value != _groupCount)
                {
                    _groupCount = value;
                    NotifyPropertyChanged("GroupCount");
                }
            }
        }

        [DataMember]
        public int Margin { get; set; }

        [DataMember]
        public List<DynamicLayoutGroup> LayoutGroups { get; set; }

        [DataMember]
        public bool IsFitToContainer { get; set; }
        [DataMember]
        public Orientation TimePointOrientation { get; set; }

        /// <summary>
        /// Creates only the empty group list; this class's orientations, GroupCount and
        /// IsFitToContainer are not assigned here, so derived layouts set them.
        /// </summary>
        public DynamicLayout(int id, string name, bool isTxChartLayout)
            : base(id, name, isTxChartLayout)
        {
            this.LayoutGroups = new List<DynamicLayoutGroup>();
        }

        /// <summary>
        /// Passes -1 as the id and otherwise delegates to the full constructor.
        /// </summary>
        public DynamicLayout(string name, bool isTxChartLayout, bool isGroupVertical, bool isTimePointVertical, int groupCount, bool isStretchToFit, bool isEqualRowHeights, ImageControlType controlType)
            : this(-1, name, isTxChartLayout, isGroupVertical, isTimePointVertical, groupCount, isStretchToFit, isEqualRowHeights, controlType)
        {
        }

        public DynamicLayout(int id, string name, bool isTxChartLayout, bool isGroupVertical, bool isTimePointVertical, int groupCount, bool isStretchToFit, bool isEqualRowHeights, ImageControlType controlType)
            : base(id, name, isTxChartLayout)
        {
            this.LayoutGroups = new List<DynamicLayoutGroup>();
           // The bool flags map true to Vertical and false to Horizontal; no groups are created
           // here, so the group list stays empty until FillWithDummyItems or a caller adds them.
           this.DynamicOrientation = isGroupVertical ? Orientation.Vertical : Orientation.Horizontal;
            this.TimePointOrientation = isTimePointVertical ? Orientation.Vertical : Orientation.Horizontal;
            this.GroupCount = groupCount;
            this.Margin = 0;
            this.IsFitToContainer = true;
            this.IsStretchToFit = isStretchToFit;
            this.IsEqualRowHeights = isEqualRowHeights;
            this.ControlType = controlType;
        }

        /// <summary>
        /// Fills the layout with all the grid slots so the editor knows which ones are free
        /// </summary>
        public override void FillWithDummyItems()
        {
            // Starts at the current group count, so only missing groups are appended, each with
            // GroupId equal to its index; e.g. one existing group and GroupCount 3 adds groups
            // with GroupId 1 and 2. Nothing is added when there are already GroupCount or more
            // groups.
            for (int n = this.LayoutGroups.Count; n < this.GroupCount; n++)
            {
                this.LayoutGroups.Add(new DynamicLayoutGroup(n));
            }
            foreach (DynamicLayoutGroup layoutGroup in this.LayoutGroups)
            {
                // Appends a blank slot only when the group is empty or its last item is filled, so
                // repeated calls keep one trailing placeholder instead of stacking several.
                if (layoutGroup.LayoutItems.Count == 0 || layoutGroup.LayoutItems.ElementAt(layoutGroup.LayoutItems.Count - 1).ImageType != null)
                {
                    layoutGroup.LayoutItems.Add(new DynamicLayoutItem(-1, null));
                }
            }
        }

        public override void RemoveInvalidItems()
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited; groups are
            // judged by their GroupId, not their list position.
            for (int n = LayoutGroups.Count - 1; n >= 0; n--)
            {
                DynamicLayoutGroup dynamicLayoutGroup = LayoutGroups.ElementAt(n);
                if (dynamicLayoutGroup.GroupId > this.GroupCount - 1) LayoutGroups.RemoveAt(n);
                else
                {
                    // Inside kept groups every item without an image type is removed, including
                    // the placeholders FillWithDummyItems appends.
                    for (int i = dynamicLayoutGroup.LayoutItems.Count - 1; i >= 0; i--)
                    {
                        DynamicLayoutItem item = dynamicLayoutGroup.LayoutItems[i];
                        if (item.ImageType == null)
                            dynamicLayoutGroup.LayoutItems.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Find the DynamicLayoutItem which contains the provided type
        /// </summary>
        /// <param name="imageType">The type of image we are looking for</param>
        /// <returns>The layout item contained it</returns>
        public DynamicLayoutItem GetLayoutItemByImageType(Dorvolor.DataTypes.ImagingClasses.ImageType imageType)
        {
            if (this.LayoutGroups == null) return null;
            // Searches groups in list order and returns the first item whose ImageType Id equals
            // the given one; matching is by Id, not by reference.
            foreach (DynamicLayoutGroup group in LayoutGroups)
            {
                DynamicLayoutItem item = group.LayoutItems.Find(delegate (DynamicLayoutItem li) { return li.ImageType.Id == imageType.Id; });
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        public void GetGroupAndNumber(DynamicLayoutItem item, out int group, out int num)
        {
            // Positions are list indices: group is the index in LayoutGroups (not the GroupId) and
            // num the index within that group. Matching is by reference, and both stay -1 when the
            // item is not found or LayoutGroups is null.
            group = -1;
            num = -1;
            if (LayoutGroups == null) return;
            for (int g = 0; g < LayoutGroups.Count; g++)
            {
                DynamicLayoutGroup dlg = LayoutGroups[g];
                for (int i = 0; i < dlg.LayoutItems.Count; i++)
                {
                    DynamicLayoutItem di = dlg.LayoutItems[i];
                    if (di == item)
                    {
                        group = g;
                        num = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of GetGroupAndNumber, taking list indices; returns null when a list is null or
        /// an index lies past the end, e.g. group 2 when there are two groups.
        /// </summary>
        public DynamicLayoutItem GetItemByLocation(int group, int number)
        {
            if (LayoutGroups == null || group > LayoutGroups.Count - 1) return null;
            DynamicLayoutGroup dlg = LayoutGroups[group];
            if (dlg.LayoutItems == null || number > dlg.LayoutItems.Count - 1) return null;
            return dlg.LayoutItems[number];
        }

        /// <summary>
        /// Collects image types group by group in item order, skipping placeholder items with no
        /// image type; duplicates are kept.
        /// </summary>
        public override List<Dorvolor.DataTypes.ImagingClasses.ImageType> GetImageTypes()
        {
            List<Dorvolor.DataTypes.ImagingClasses.ImageType> list = new List<Dorvolor.DataTypes.ImagingClasses.ImageType>();
            foreach (DynamicLayoutGroup dlg in this.LayoutGroups)
            {
                foreach (DynamicLayoutItem item in dlg.LayoutItems)
                {
                    if (item.ImageType != null)
                        list.Add(item.ImageType);
                }
            }
            return list;
        }

        /// <summary>
        /// Empties each group's items but keeps the groups themselves, so their GroupId values and
        /// GroupCount survive.
        /// </summary>
        public override void Clear()
        {
            foreach(DynamicLayoutGroup dynamicLayoutGroup in this.LayoutGroups)
            {
                dynamicLayoutGroup.LayoutItems.Clear();
            }
        }
    }

    /// <summary>
    /// One group of a DynamicLayout; GroupId is what the layout compares with GroupCount, while the
    /// single-argument constructor sets Id to -1.
    /// </summary>
    [DataContract]
    public class DynamicLayoutGroup
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int GroupId { get; set; }

        [DataMember]
        public List<DynamicLayoutItem> LayoutItems { get; set; }

        public DynamicLayoutGroup(int groupId)
            : this(-1, groupId)
        {
        }

        public DynamicLayoutGroup(int id, int groupId)
        {
            this.LayoutItems = new List<DynamicLayoutItem>();
            this.Id = id;
            this.GroupId = groupId;
        }
    }

    /// <summary>
    /// A DynamicLayout preset to one vertical group with horizontal time points, fit to container,
    /// stretched and with equal row heights.
    /// </summary>
    [DataContract]
    public class CardFlowLayout : DynamicLayout
    {
        /// <summary>
        /// Only this constructor and the one built on it add group 0; the id constructor leaves the
        /// group list empty.
        /// </summary>
        public CardFlowLayout(string name, bool isTxChartLayout)
            : this(-1, name, isTxChartLayout)
        {
            this.LayoutGroups.Add(new DynamicLayoutGroup(0));
        }
        public CardFlowLayout(int id, string name, bool isTxChartLayout)
            : base(id, name, isTxChartLayout)
        {
            this.DynamicOrientation = Orientation.Vertical;
            this.GroupCount = 1;
            this.IsFitToContainer = true;
            this.TimePointOrientation = Orientation.Horizontal;
            this.IsStretchToFit = true;
            this.IsEqualRowHeights = true;
        }
        public CardFlowLayout(string name, List<Dorvolor.DataTypes.ImagingClasses.ImageType> imageTypes, bool isTxChartLayout)
            : this(name, isTxChartLayout)
        {
            // Relies on the group added by the chained constructor; every image type goes into
            // that one group in list order, and a null list leaves it empty.
            DynamicLayoutGroup group = LayoutGroups[0];
            if (imageTypes != null)
            {
                foreach (Dorvolor.DataTypes.ImagingClasses.ImageType imageType in imageTypes)
                {
                    group.LayoutItems.Add(new DynamicLayoutItem(imageType));
                }
            }
        }
    }

    /// <summary>
    /// Configured exactly like CardFlowLayout; the two differ only in type.
    /// </summary>
    [DataContract]
    public class CardFlipLayout : DynamicLayout
    {
        public CardFlipLayout(string name, bool isTxChartLayout)
            : this(-1, name, isTxChartLayout)
        {
            this.LayoutGroups.Add(new DynamicLayoutGroup(0));
        }
        public CardFlipLayout(int id, string name, bool isTxChartLayout)
            : base(id, name, isTxChartLayout)
        {
            this.DynamicOrientation = Orientation.Vertical;
            this.GroupCount = 1;
            this.IsFitToContainer = true;
            this.TimePointOrientation = Orientation.Horizontal;
            this.IsStretchToFit = true;
            this.IsEqualRowHeights = true;
        }
        public CardFlipLayout(string name, List<Dorvolor.DataTypes.ImagingClasses.ImageType> imageTypes, bool isTxChartLayout)
            : this(name, isTxChartLayout)
        {
            DynamicLayoutGroup group = LayoutGroups[0];
            if (imageTypes != null)
            {
                foreach (Dorvolor.DataTypes.ImagingClasses.ImageType imageType in imageTypes)
                {
                    group.LayoutItems.Add(new DynamicLayoutItem(imageType));
                }
            }
        }
    }
}
