namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Which list of report fields a ReportFieldSelector offers.
    /// </summary>
    public enum ReportFieldType
    {
        None,
        SubgroupField,
        ClientField,
        MergeField
    }
}
