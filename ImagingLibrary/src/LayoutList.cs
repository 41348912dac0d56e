/*
 * Converts between a layout XML document and a list of typed Layout objects. The constructor loads
 * the XML into a DataSet, keeps an empty copy of its schema in LayoutStructure, then builds one
 * layout per ImageLayout row, following named child relations to fill static items or dynamic
 * groups and their items, and resolving image type ids against the supplied list. ToXml walks the
 * objects back into a fresh copy of that schema and writes XML with the schema inline, so its
 * output can be fed to the constructor again. SetGridlines is applied after construction to attach
 * gridline rows by layout id, and Clone makes a shallow copy that shares the layouts and the
 * schema.
 */
using Dorvolor.DataTypes.ImagingClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows;

namespace ImagingLibrary
{
    public class LayoutList : INotifyPropertyChanged
    {
        /// <summary>
        /// Null after the parameterless constructor until assigned.
        /// </summary>
        public List<Layout> Layouts { get; set; }

        /// <summary>
        /// Holds tables, columns and relations but no rows; ToXml clones it for output and returns
        /// null while it is unset.
        /// </summary>
        public DataSet LayoutStructure { get; set; }

        public LayoutList()
        {

        }

        /// <summary>
        /// The XML must contain the ImageLayout table and the Layout2StaticItem,
        /// Layout2DynamicGroup and DynamicGroup2DynamicItem relations used below, for example
        /// through the inline schema that ToXml writes; a missing table or column throws.
        /// </summary>
        public LayoutList(string xml, List<ImageType> imageTypes)
        {
            DataSet LayoutStructureIn = new DataSet();
            LayoutStructureIn.ReadXml(new StringReader(xml));

            // Clone copies the structure (tables, relations, constraints) without any rows.
            LayoutStructure = LayoutStructureIn.Clone(); 

            Layouts = new List<Layout>();
            
            foreach (DataRow row in LayoutStructureIn.Tables["ImageLayout"].Rows)
            {
                int id = Convert.ToInt32(row["ilid"]);
                string name = row["ilName"].ToString();
                // The numeric type code picks the branch below; a code matching none of the cases
                // produces no layout and the row is skipped.
                var layoutType = (ImageLayoutType)Convert.ToInt32(row["ilILTid"]);
                bool isStretch = Convert.ToBoolean(row["ilIsStretchToFit"]);
                bool isEqualRows = Convert.ToBoolean(row["ilIsEqualRowHeights"]);
                var ctrlType = (ImageControlType)Convert.ToInt32(row["ilICTid"]);
                bool isTxChartLayout = Convert.ToBoolean(row["ilIsTxChartLayout"]);
                bool isDefault = Convert.ToBoolean(row["ilIsDefault"]);
                bool isInactive = Convert.ToBoolean(row["ilIsInactive"]);

                var printOrientation = (ImagePrintOrientation)Convert.ToInt32(row["ilPrintOrientation"]);

                Layout layout = null;
                switch (layoutType)
                {
                    case ImageLayoutType.StaticLayout:
                    case ImageLayoutType.ComparisonLayout:
                        // Static and comparison layouts share one path because both are built from
                        // a row and column grid plus static items.
                        int rowCount = Convert.ToInt32(row["ilRowCount"]);
                        int colCount = Convert.ToInt32(row["ilColumnCount"]);

                        if (layoutType == ImageLayoutType.StaticLayout)
                            layout = new StaticLayout(id, name, isTxChartLayout, rowCount, colCount, isStretch, isEqualRows, ctrlType);
                        else
                            layout = new ComparisonLayout(id, name, isTxChartLayout, rowCount, colCount, isStretch, isEqualRows, ctrlType);

                        ((StaticLayout)layout).IsDefaultLayout = isDefault;
                        ((StaticLayout)layout).IsDefaultImportLayout = Convert.ToBoolean(row["ilIsDefaultImport"]);
                        ((StaticLayout)layout).IsInactive = isInactive;
                        ((StaticLayout)layout).PrintOrientation = printOrientation;
                        ((StaticLayout)layout).IsImagePrintLayout = Convert.ToBoolean(row["ilImagePrintLayout"]);

                        // The layout is added before its items are filled; the list holds the same
                        // reference, so items added afterwards appear in it.
                        Layouts.Add(layout);

                        var itemRows = row.GetChildRows("Layout2StaticItem");
                        foreach (var itemRow in itemRows)
                        {
                            StaticLayoutItem item = new StaticLayoutItem();
                            // The direct (int) casts require these columns to hold non-null Int32
                            // values, unlike the Convert calls, which accept other numeric types.
                            item.Id = (int)itemRow["isiid"];
                            item.Row = (int)itemRow["isiRow"];
                            item.Column = (int)itemRow["isiColumn"];
                            item.RowSpan = (int)itemRow["isiRowSpan"];
                            item.ColumnSpan = (int)itemRow["isiColumnSpan"];
                            item.ImportOrder = (int)itemRow["isiImportOrder"];
                            // A missing default time point becomes 0.
                            item.DefaultTimePointId = itemRow["isiDefaultTimePoint"] is DBNull ? 0 : Convert.ToInt32(itemRow["isiDefaultTimePoint"]);
                            item.ItemType = (StaticLayoutItemType)(int)itemRow["isiItemType"];
                            item.StaticWidthPercent = (int)itemRow["isiAbsoluteWidth"];
                            item.StaticHeightPercent = (int)itemRow["isiAbsoluteHeight"];
                            item.IsLogoCaptionDisabled = Convert.ToBoolean(itemRow["isiLogoCaptionDisabled"]);

                            // A missing image type id becomes -1, which selects one of the two
                            // cases below.
                            int imageTypeId = itemRow["isiITid"]is DBNull ? -1 : Convert.ToInt32(itemRow["isiITid"]);
                            // An image cell with no type on an image-print layout gets a new,
                            // blank ImageType instead of null; any other item looks its id up in
                            // the supplied list, and Find returns null when nothing matches.
                            if (imageTypeId == -1 && item.ItemType == StaticLayoutItemType.Image && ((StaticLayout)layout).IsImagePrintLayout)
                            {
                                item.ImageType = new ImageType();
                            }
                            else
                                item.ImageType = imageTypes.Find(it => it.Id == imageTypeId);

                            // Items without a type, and logo items, get the largest possible
                            // import order, so they rank after every typed image.
                            if (item.ImageType == null || item.ImageType.IsLogo == true)
                                item.ImportOrder = Int32.MaxValue;

                            // Only text items and logo images carry a font; other image items keep
                            // their default font.
                            if (item.ItemType != StaticLayoutItemType.Image || (item.ImageType != null && item.ImageType.IsLogo == true))
                                item.FontFamilyName = itemRow["isiFontName"].ToString();

                            item.TextAlignment = (TextAlignment)(int)itemRow["isiTextAlignment"];
                            // A DBNull custom text becomes an empty string, and ToXml turns an
                            // empty string back into DBNull, so the value survives a round trip.
                            item.CustomText = itemRow["isiCustomText"].ToString();

                            ((StaticLayout)layout).LayoutItems.Add(item);
                        }
                        ((StaticLayout)layout).SortItemsByImportOrder();
                        // Items are sorted only after every child row has been added.
                        break;
                    // Card flow layouts read no stretch, equal-row, control type or grid columns;
                    // they carry groups of dynamic items instead.
                    case ImageLayoutType.CardFlowLayout:
                        CardFlowLayout cfLayout = new CardFlowLayout(id, name, isTxChartLayout);
                        cfLayout.IsDefaultLayout = isDefault;
                        cfLayout.IsInactive = isInactive;
                        cfLayout.PrintOrientation = printOrientation;

                        Layouts.Add(cfLayout);

                        var cfGroupRows = row.GetChildRows("Layout2DynamicGroup");
                        foreach (var cfGroupRow in cfGroupRows)
                        {
                            // idgid is the row key of the group and idgGroupId is the group it
                            // refers to; both go to the group constructor in that order.
                            int groupKey = Convert.ToInt32(cfGroupRow["idgid"]);
                            int groupId = Convert.ToInt32(cfGroupRow["idgGroupId"]);
                            DynamicLayoutGroup group = new DynamicLayoutGroup(groupKey, groupId);
                            cfLayout.LayoutGroups.Add(group);

                            var cfLayoutRows = cfGroupRow.GetChildRows("DynamicGroup2DynamicItem");
                            foreach (var cfLayoutRow in cfLayoutRows)
                            {
                                int id2 = Convert.ToInt32(cfLayoutRow["idiid"]);
                                // Convert.ToInt32 throws on DBNull, so every dynamic item row must
                                // carry an image type id; ToXml writes -1 rather than null for a
                                // missing type.
                                int imageTypeId = Convert.ToInt32(cfLayoutRow["idiITid"]);
                                bool isLogoCaptionDisabled = Convert.ToBoolean(cfLayoutRow["idiLogoCaptionDisabled"]);
                                var imageType = imageTypes.Find(it => it.Id == imageTypeId);
                                // Only logo image types keep a font name; for any other type, or a
                                // type not found, the font stays null.
                                string fontFamilyName = null;
                                if (imageType != null && imageType.IsLogo == true)
                                {
                                    fontFamilyName = cfLayoutRow["idiFontName"].ToString();
                                }


                                group.LayoutItems.Add(new DynamicLayoutItem(id2, imageType) { IsLogoCaptionDisabled = isLogoCaptionDisabled, FontFamilyName = fontFamilyName});
                            }
                        }
                        break;
                    // The card flip branch reads the same group and item structure as card flow
                    // and differs only in the layout class it creates.
                    case ImageLayoutType.CardFlipLayout:
                        CardFlipLayout cflLayout = new CardFlipLayout(id, name, isTxChartLayout);
                        cflLayout.IsDefaultLayout = isDefault;
                        cflLayout.IsInactive = isInactive;
                        cflLayout.PrintOrientation = printOrientation;

                        Layouts.Add(cflLayout);

                        var cflGroupRows = row.GetChildRows("Layout2DynamicGroup");
                        foreach (var cflGroupRow in cflGroupRows)
                        {
                            int groupKey = Convert.ToInt32(cflGroupRow["idgid"]);
                            int groupId = Convert.ToInt32(cflGroupRow["idgGroupId"]);
                            DynamicLayoutGroup group = new DynamicLayoutGroup(groupKey, groupId);
                            cflLayout.LayoutGroups.Add(group);

                            var cflLayoutRows = cflGroupRow.GetChildRows("DynamicGroup2DynamicItem");
                            foreach (var cflLayoutRow in cflLayoutRows)
                            {
                                int id2 = Convert.ToInt32(cflLayoutRow["idiid"]);
                                int imageTypeId = Convert.ToInt32(cflLayoutRow["idiITid"]);
                                bool isLogoCaptionDisabled = Convert.ToBoolean(cflLayoutRow["idiLogoCaptionDisabled"]);
                                var imageType = imageTypes.Find(it => it.Id == imageTypeId);
                                string fontFamilyName = null;
                                if (imageType != null && imageType.IsLogo == true)
                                {
                                    fontFamilyName = cflLayoutRow["idiFontName"].ToString();
                                }
                                group.LayoutItems.Add(new DynamicLayoutItem(id2, imageType) { IsLogoCaptionDisabled = isLogoCaptionDisabled, FontFamilyName = fontFamilyName });
                            }
                        }

                        break;
                    case ImageLayoutType.DynamicLayout:
                        // Only dynamic layouts read orientation and group count from the row;
                        // ToXml writes these columns for the card layouts too, but they are not
                        // read back for them.
                        bool isGroupVertical = Convert.ToBoolean(row["ilIsGroupVertical"]);
                        bool isTpVertical = Convert.ToBoolean(row["ilIsTimePointVertical"]);
                        int totalGroupCount = Convert.ToInt32(row["ilGroupCount"]);
                        DynamicLayout dynLayout = new DynamicLayout(id, name, isTxChartLayout, 
                            isGroupVertical, isTpVertical, totalGroupCount, isStretch, isEqualRows, ctrlType);
                        dynLayout.IsDefaultLayout = isDefault;
                        dynLayout.IsInactive = isInactive;
                        dynLayout.PrintOrientation = printOrientation;

                        Layouts.Add(dynLayout);

                        var dynGroupRows = row.GetChildRows("Layout2DynamicGroup");
                        foreach (var dynGroupRow in dynGroupRows)
                        {
                            int groupKey = Convert.ToInt32(dynGroupRow["idgid"]);
                            int groupId = Convert.ToInt32(dynGroupRow["idgGroupId"]);
                            DynamicLayoutGroup group = new DynamicLayoutGroup(groupKey, groupId);
                            dynLayout.LayoutGroups.Add(group);

                            var dynLayoutRows = dynGroupRow.GetChildRows("DynamicGroup2DynamicItem");
                            foreach (var dynLayoutRow in dynLayoutRows)
                            {
                                int id2 = Convert.ToInt32(dynLayoutRow["idiid"]);
                                int imageTypeId = Convert.ToInt32(dynLayoutRow["idiITid"]);
                                bool isLogoCaptionDisabled = Convert.ToBoolean(dynLayoutRow["idiLogoCaptionDisabled"]);
                                var imageType = imageTypes.Find(it => it.Id == imageTypeId);
                                string fontFamilyName = null;
                                if (imageType != null && imageType.IsLogo == true)
                                {
                                    fontFamilyName = dynLayoutRow["idiFontName"].ToString();
                                }
                                group.LayoutItems.Add(new DynamicLayoutItem(id2, imageType) { IsLogoCaptionDisabled = isLogoCaptionDisabled, FontFamilyName = fontFamilyName });
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds XML from the current objects, not the loaded rows, so edits made to Layouts are
        /// what gets written.
        /// </summary>
        public string ToXml()
        {
            if (LayoutStructure == null)
                return null;

            // Counters for temporary keys. Any object whose Id is negative is renumbered -1, -2,
            // ... within its own table on each call; for example, two new layouts both holding -1
            // become -1 and -2, so their child rows point to distinct parents. The new ids are
            // written back to the objects, and an Id of 0 is left unchanged.
            int layoutID = -1;
            int staticLayoutItemID = -1;
            int dynamicLayoutGroupID = -1;
            int dynamicLayoutItemID = -1;

            DataSet ds = LayoutStructure.Clone();
            foreach (var layout in Layouts)
            {
                DataRow layoutRow = ds.Tables["ImageLayout"].NewRow();
                if (layout.Id < 0)
                {
                    layout.Id = layoutID;
                    layoutID--;
                }
                layoutRow["ilid"] = layout.Id;
                layoutRow["ilName"] = layout.Name;
                layoutRow["ilIsTxChartLayout"] = layout.IsTreatmentChartLayout;
                layoutRow["ilIsDefault"] = layout.IsDefaultLayout;
                layoutRow["ilIsDefaultImport"] = layout.IsDefaultImportLayout;
                layoutRow["ilIsInactive"] = layout.IsInactive;
                layoutRow["ilIsStretchToFit"] = layout.IsStretchToFit;
                layoutRow["ilIsEqualRowHeights"] = layout.IsEqualRowHeights;
                layoutRow["ilICTid"] = (int)layout.ControlType;
                layoutRow["ilPrintOrientation"] = (int)layout.PrintOrientation;
                // Written for every kind of layout, although the constructor reads the
                // default-import and image-print flags only for static and comparison layouts.
                layoutRow["ilImagePrintLayout"] = layout.IsImagePrintLayout;

                if (layout is StaticLayout)
                {
                    var staticLayout = layout as StaticLayout;
                    if (layout is ComparisonLayout)
                        layoutRow["ilILTid"] = (int)ImageLayoutType.ComparisonLayout;
                    else
                        layoutRow["ilILTid"] = (int)ImageLayoutType.StaticLayout;
                    layoutRow["ilRowCount"] = staticLayout.RowCount;
                    layoutRow["ilColumnCount"] = staticLayout.ColumnCount;
                    // The parent row is added before its item rows so that any foreign key
                    // constraint copied from the schema finds the referenced layout id.
                    ds.Tables["ImageLayout"].Rows.Add(layoutRow);
                    foreach (var item in staticLayout.LayoutItems)
                    {
                        DataRow itemRow = ds.Tables["ImageStaticItem"].NewRow();

                        if (item.Id < 0)
                        {
                            item.Id = staticLayoutItemID;
                            staticLayoutItemID--;
                        }

                        itemRow["isiid"] = item.Id;
                        // Uses the layout's Id after renumbering, keeping the item linked to the
                        // row just added.
                        itemRow["isiILid"] = layout.Id;
                        itemRow["isiRow"] = item.Row;
                        itemRow["isiColumn"] = item.Column;
                        itemRow["isiRowSpan"] = item.RowSpan;
                        itemRow["isiColumnSpan"] = item.ColumnSpan;
                        // A missing type or a negative type id is stored as DBNull, which the
                        // constructor reads back as -1.
                        if (item.ImageType == null || item.ImageType.Id < 0)
                            itemRow["isiITid"] = DBNull.Value;
                        else
                            itemRow["isiITid"] = item.ImageType.Id;
                        itemRow["isiImportOrder"] = item.ImportOrder;
                        // A default time point of 0, the value the constructor gives a DBNull, is
                        // written as 0, not restored to DBNull.
                        itemRow["isiDefaultTimePoint"] = item.DefaultTimePointId;
                        itemRow["isiItemType"] = (int)item.ItemType;
                        itemRow["isiAbsoluteWidth"] = item.StaticWidthPercent;
                        itemRow["isiAbsoluteHeight"] = item.StaticHeightPercent;
                        itemRow["isiLogoCaptionDisabled"] = item.IsLogoCaptionDisabled;
                        
                        // Null and empty font names are both stored as DBNull; the reader then
                        // turns DBNull into an empty string.
                        if(item.FontFamilyName == null || item.FontFamilyName == "")
                            itemRow["isiFontName"] = DBNull.Value;
                        else
                            itemRow["isiFontName"] = item.FontFamilyName;

                        itemRow["isiTextAlignment"] = (int)item.TextAlignment;

                        if (item.CustomText == null || item.CustomText == "")
                            itemRow["isiCustomText"] = DBNull.Value;
                        else
                            itemRow["isiCustomText"] = item.CustomText;

                        ds.Tables["ImageStaticItem"].Rows.Add(itemRow);
                    }
                }
                else if (layout is CardFlowLayout)
                {
                    var cardFlowLayout = layout as CardFlowLayout;

                    layoutRow["ilILTid"] = (int)ImageLayoutType.CardFlowLayout;

                    // Orientation enums are stored as booleans, true meaning Vertical and any
                    // other orientation false.
                    layoutRow["ilIsGroupVertical"] = cardFlowLayout.DynamicOrientation == System.Windows.Controls.Orientation.Vertical;
                    layoutRow["ilIsTimePointVertical"] = cardFlowLayout.TimePointOrientation == System.Windows.Controls.Orientation.Vertical;

                    layoutRow["ilGroupCount"] = cardFlowLayout.GroupCount;
                    ds.Tables["ImageLayout"].Rows.Add(layoutRow);

                    foreach (var group in cardFlowLayout.LayoutGroups)
                    {
                        DataRow groupRow = ds.Tables["ImageDynamicGroup"].NewRow();

                        if (group.Id < 0)
                        {
                            group.Id = dynamicLayoutGroupID;
                            dynamicLayoutGroupID--;
                        }

                        groupRow["idgid"] = group.Id;
                        // Links the group to its layout through the layout id, which may have just
                        // been renumbered.
                        groupRow["idgILid"] = layout.Id;
                        groupRow["idgGroupId"] = group.GroupId;
                        ds.Tables["ImageDynamicGroup"].Rows.Add(groupRow);

                        foreach (var item in group.LayoutItems)
                        {
                            DataRow itemRow = ds.Tables["ImageDynamicItem"].NewRow();

                            if (item.Id < 0)
                            {
                                item.Id = dynamicLayoutItemID;
                                dynamicLayoutItemID--;
                            }

                            itemRow["idiid"] = item.Id;
                            // Items reference the group's Id after renumbering, so the group row
                            // must already be in the table.
                            itemRow["idiIDGid"] = group.Id;
                            // A missing type is written as -1 rather than DBNull, which
                            // Convert.ToInt32 in the constructor accepts.
                            itemRow["idiITid"] = item.ImageType == null ? -1 : item.ImageType.Id;
                            itemRow["idiLogoCaptionDisabled"] = item.IsLogoCaptionDisabled;

                            if (item.FontFamilyName == null || item.FontFamilyName == "")
                                itemRow["idiFontName"] = DBNull.Value;
                            else
                                itemRow["idiFontName"] = item.FontFamilyName;

                            ds.Tables["ImageDynamicItem"].Rows.Add(itemRow);
                        }
                    }
                }
                else if (layout is CardFlipLayout)
                {
                    var cardFlipLayout = layout as CardFlipLayout;

                    layoutRow["ilILTid"] = (int)ImageLayoutType.CardFlipLayout;

                    layoutRow["ilIsGroupVertical"] = cardFlipLayout.DynamicOrientation == System.Windows.Controls.Orientation.Vertical;
                    layoutRow["ilIsTimePointVertical"] = cardFlipLayout.TimePointOrientation == System.Windows.Controls.Orientation.Vertical;

                    layoutRow["ilGroupCount"] = cardFlipLayout.GroupCount;
                    ds.Tables["ImageLayout"].Rows.Add(layoutRow);

                    foreach (var group in cardFlipLayout.LayoutGroups)
                    {
                        DataRow groupRow = ds.Tables["ImageDynamicGroup"].NewRow();

                        if (group.Id < 0)
                        {
                            group.Id = dynamicLayoutGroupID;
                            dynamicLayoutGroupID--;
                        }

                        groupRow["idgid"] = group.Id;
                        groupRow["idgILid"] = layout.Id;
                        groupRow["idgGroupId"] = group.GroupId;
                        ds.Tables["ImageDynamicGroup"].Rows.Add(groupRow);

                        foreach (var item in group.LayoutItems)
                        {
                            DataRow itemRow = ds.Tables["ImageDynamicItem"].NewRow();

                            if (item.Id < 0)
                            {
                                item.Id = dynamicLayoutItemID;
                                dynamicLayoutItemID--;
                            }

                            itemRow["idiid"] = item.Id;
                            itemRow["idiIDGid"] = group.Id;
                            itemRow["idiITid"] = item.ImageType == null ? -1 : item.ImageType.Id;
                            itemRow["idiLogoCaptionDisabled"] = item.IsLogoCaptionDisabled;

                            if (item.FontFamilyName == null || item.FontFamilyName == "")
                                itemRow["idiFontName"] = DBNull.Value;
                            else
                                itemRow["idiFontName"] = item.FontFamilyName;

                            ds.Tables["ImageDynamicItem"].Rows.Add(itemRow);
                        }
                    }
                }
                else if (layout is DynamicLayout)
                {
                    var dynLayout = layout as DynamicLayout;

                    layoutRow["ilILTid"] = (int)ImageLayoutType.DynamicLayout;

                    layoutRow["ilIsGroupVertical"] = dynLayout.DynamicOrientation == System.Windows.Controls.Orientation.Vertical;
                    layoutRow["ilIsTimePointVertical"] = dynLayout.TimePointOrientation == System.Windows.Controls.Orientation.Vertical;

                    layoutRow["ilGroupCount"] = dynLayout.GroupCount;
                    ds.Tables["ImageLayout"].Rows.Add(layoutRow);

                    foreach (var group in dynLayout.LayoutGroups)
                    {
                        DataRow groupRow = ds.Tables["ImageDynamicGroup"].NewRow();

                        if (group.Id < 0)
                        {
                            group.Id = dynamicLayoutGroupID;
                            dynamicLayoutGroupID--;
                        }

                        groupRow["idgid"] = group.Id;
                        groupRow["idgILid"] = layout.Id;
                        groupRow["idgGroupId"] = group.GroupId;
                        ds.Tables["ImageDynamicGroup"].Rows.Add(groupRow);

                        foreach (var item in group.LayoutItems)
                        {
                            DataRow itemRow = ds.Tables["ImageDynamicItem"].NewRow();

                            if (item.Id < 0)
                            {
                                item.Id = dynamicLayoutItemID;
                                dynamicLayoutItemID--;
                            }

                            itemRow["idiid"] = item.Id;
                            itemRow["idiIDGid"] = group.Id;
                            itemRow["idiITid"] = item.ImageType == null ? -1 : item.ImageType.Id;
                            itemRow["idiLogoCaptionDisabled"] = item.IsLogoCaptionDisabled;

                            if (item.FontFamilyName == null || item.FontFamilyName == "")
                                itemRow["idiFontName"] = DBNull.Value;
                            else
                                itemRow["idiFontName"] = item.FontFamilyName;

                            ds.Tables["ImageDynamicItem"].Rows.Add(itemRow);
                        }
                    }
                }
            }

            using (StringWriter writer = new StringWriter())
            {
                // WriteSchema embeds the table and relation definitions, which the constructor
                // needs for its GetChildRows calls.
                ds.WriteXml(writer, XmlWriteMode.WriteSchema);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Builds an ImageType from a joined row, returning null when the row has no type id; this
        /// lets a row with no type produce null instead of throwing.
        /// </summary>
        private ImageType GetImageTypeFromRow(DataRow row)
        {
            if (row["itid"] is DBNull)
            {
                return null;
            }

            int id = Convert.ToInt32(row["itid"]);
            // The string cast throws if the name is DBNull.
            string name = (string)row["itName"];
            int smWidth = Convert.ToInt32(row["itSmallWidth"]);
            int smHeight = Convert.ToInt32(row["itSmallHeight"]);
            int lgWidth = Convert.ToInt32(row["itLargeWidth"]);
            int lgHeight = Convert.ToInt32(row["itLargeHeight"]);
            bool isFacial = Convert.ToBoolean(row["itIsFacial"]);
            bool isXray = Convert.ToBoolean(row["itIsXray"]);
            bool isMirror = Convert.ToBoolean(row["itIsImportMirrored"]);
            bool isFlip = Convert.ToBoolean(row["itIsImportFlipped"]);
            int rotation = Convert.ToInt32(row["itImportRotation"]);
            bool isLogo = Convert.ToBoolean(row["itIsLogo"]);
            // Logo bytes are optional; DBNull becomes null.
            byte[] bytes = row["itLogoBytes"] is DBNull ? null : (byte[])row["itLogoBytes"];
            bool isDefault = Convert.ToBoolean(row["itIsDefaultImage"]);
            bool isInactive = Convert.ToBoolean(row["itIsInactive"]);
            int order = Convert.ToInt32(row["itOrder"]);
            bool isExternal = Convert.ToBoolean(row["itIsExternal"]);

            return new ImageType(id, name, smWidth, smHeight, lgWidth, lgHeight, isFacial, isXray,
                isMirror, isFlip, rotation, isLogo, bytes, isDefault, isInactive, order, isExternal);
        }

        #region Gridlines

        /// <summary>
        /// A null table returns early and leaves existing gridlines untouched; otherwise every
        /// layout's list is replaced first, so layouts without matching rows end with an empty list
        /// rather than null or stale entries.
        /// </summary>
        public void SetGridlines(DataTable table)
        {
            if (table == null)
                return;

            foreach (var layout in Layouts)
                layout.Gridlines = new List<ImageGridline>();

            foreach (DataRow row in table.Rows)
            {
                int id = Convert.ToInt32(row["igid"]);
                int layoutId = Convert.ToInt32(row["igILid"]);
                double ratio = Convert.ToDouble(row["igRatio"]);
                bool isVertical = Convert.ToBoolean(row["igIsVertical"]);

                // A gridline row whose layout id matches no loaded layout is dropped.
                var layout = Layouts.Find(l => l.Id == layoutId);
                if (layout != null)
                    layout.Gridlines.Add(new ImageGridline(id, ratio, isVertical));
            }
        }

        #endregion

        /// <summary>
        /// Shallow copy: the new list holds the same Layout objects and the same schema DataSet, so
        /// editing a layout shows in both, while adding or removing layouts affects only one list.
        /// </summary>
        public LayoutList Clone()
        {
            LayoutList list = new LayoutList();
            list.LayoutStructure = LayoutStructure;
            list.Layouts = new List<Layout>();
            foreach (var layout in Layouts)
            {
                list.Layouts.Add(layout);
            }
            return list;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached; Layouts and LayoutStructure are
        /// auto-properties and do not call it.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
