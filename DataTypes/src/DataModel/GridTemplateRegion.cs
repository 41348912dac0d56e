namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using Dorvolor.DataTypes.GridInterfaces;

    /// <summary>
    /// The region members the schedule grid reads through IGridTemplateRegion. Column and office
    /// details come from the related column; the template id and time increment from the template.
    /// </summary>
    public partial class GridTemplateRegion : IGridTemplateRegion
    {
        TimeSpan IGridTemplateRegion.EndTime { get { return EndTime.Value; } set { EndTime = value; } }

        public int ClassId { get { return Class; } set { Class = value; } }

        public int ColumnNumber { get { return GridColumn == null ? 0 : GridColumn.ColumnNumber; } }

        public string ColumnTitle { get { return GridColumn == null ? string.Empty : GridColumn.Name; } }

        public int TemplateId { get { return Template.Id; } }

        public int TimeIncrement { get { return Template.Interval; } }

        public int AssistantId { get { return Column.AssistantId; } }

        public string AssistantAbbr { get { return Column.Assistant == null ? string.Empty : Column.Assistant.Abbreviation; } }

        public int OfficeId { get { return Column.OfficeId; } }

        public string OfficeAbbr { get { return Column.Office == null ? string.Empty : Column.Office.Abbreviation; } }

        public int OrthodontistId { get { return Column.Orthodontist == null ? 0 : Column.Orthodontist.Id; } }

        public string OrthodontistAbbr { get { return Column.Orthodontist == null ? string.Empty : Column.Orthodontist.Abbreviation; } }

        private GridColumn Column
        {
            get
            {
                if (GridColumn == null)
                    throw new InvalidOperationException();
                return GridColumn;
            }
        }

        private GridTemplate Template
        {
            get
            {
                if (GridTemplate == null)
                    throw new InvalidOperationException();
                return GridTemplate;
            }
        }
    }

    public partial class GridTemplateRegionApplied : IGridTemplateRegion
    {
        TimeSpan IGridTemplateRegion.EndTime { get { return EndTime.Value; } set { EndTime = value; } }

        public int ClassId { get { return Class; } set { Class = value; } }

        public int ColumnNumber { get { return GridColumnApplied == null ? 0 : GridColumnApplied.ColumnNumber; } }

        public string ColumnTitle { get { return GridColumnApplied == null ? string.Empty : GridColumnApplied.Title; } }

        public int TemplateId { get { return Template.Id; } }

        public int TimeIncrement { get { return Template.Interval; } }

        public int AssistantId { get { return Column.AssistantId; } }

        public string AssistantAbbr { get { return Column.Assistant == null ? string.Empty : Column.Assistant.Abbreviation; } }

        public int OfficeId { get { return Column.OfficeId; } }

        public string OfficeAbbr { get { return Column.Office == null ? string.Empty : Column.Office.Abbreviation; } }

        public int OrthodontistId { get { return Column.Orthodontist == null ? 0 : Column.Orthodontist.Id; } }

        public string OrthodontistAbbr { get { return Column.Orthodontist == null ? string.Empty : Column.Orthodontist.Abbreviation; } }

        private GridColumnApplied Column
        {
            get
            {
                if (GridColumnApplied == null)
                    throw new InvalidOperationException();
                return GridColumnApplied;
            }
        }

        private GridTemplateApplied Template
        {
            get
            {
                if (GridTemplateApplied == null)
                    throw new InvalidOperationException();
                return GridTemplateApplied;
            }
        }
    }
}
