/*
 * Names each kind of chart row data, numbered from 0 for TxChart.
 */
namespace Dorvolor.DataTypes.TxChart2
{
    
    public enum TxChartDataType
    {
        TxChart = 0,
        TxPlan,
        CorrespondenceHistory,
        Notepad,
        TreatmentSequenceChecklist,
        TreatmentSequenceProcedure
    }
}
