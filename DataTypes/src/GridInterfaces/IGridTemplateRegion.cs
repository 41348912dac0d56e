/*
 * A region of a template within one column. Owner ids, abbreviations, column and time increment
 * are read-only, while class, status, start, end and length can be set.
 */
using System;

namespace Dorvolor.DataTypes.GridInterfaces
{
    public interface IGridTemplateRegion
    {
        string AssistantAbbr { get; }
        int AssistantId { get; }
        int ClassId { get; set; }
        int ColumnNumber { get; }
        string ColumnTitle { get; }
        TimeSpan EndTime { get; set; }
        int Length { get; set; }
        string OfficeAbbr { get; }
        int OfficeId { get; }
        string OrthodontistAbbr { get; }
        int OrthodontistId { get; }
        TimeSpan StartTime { get; set; }
        int Status { get; set; }
        int TemplateId { get; }
        int TimeIncrement { get; }
    }
}
