/*
 * A statement settings variant with its own files for both the plain and the pre-printed form
 * layouts. Export and every other type still map to the shared export and letterhead files.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "StatementSettings3437")]
    public class StatementSettings3437 : StatementSettings
    {
        public StatementSettings3437()
            : base()
        {
            // Repeats the base default by writing the field, which bypasses the StatementType
            // setter and its SetReportFileName call.
            _statementType = "Plain";
        }

        public override void SetReportFileName(string reportFileName)
        {
            if (_statementType == "Plain")
            {
                ReportFileName = "Statement-3437.rdlx";
            }
            else if (_statementType == "Form")
            {
                ReportFileName = "Statement-PrePrinted-3437.rdlx";
            }
            else if (_statementType == "Export")
                ReportFileName = "Statement-Export.rdlx";
            else
                ReportFileName = "Statement-Letterhead.rdlx";
        }
    }
}
