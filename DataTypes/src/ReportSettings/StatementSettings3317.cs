/*
 * A statement settings variant that swaps in its own file for the plain layout only. Form, Export
 * and any other type keep the base mapping, and unknown types fall to the letterhead file.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "StatementSettings3317")]
    public class StatementSettings3317 : StatementSettings
    {
        public StatementSettings3317() : base()
        {
            // The base constructor has already set Plain. The field is written directly, so no
            // notification or file name update happens here.
            _statementType = "Plain";
        }

        public override void SetReportFileName(string reportFileName)
        {
            if (_statementType == "Plain")
                ReportFileName = "Statement-3317.rdlx";
            else if (_statementType == "Form")
                ReportFileName = "Statement-PrePrinted.rdlx";
            else if (_statementType == "Export")
                ReportFileName = "Statement-Export.rdlx";
            else
                ReportFileName = "Statement-Letterhead.rdlx";
        }
    }
}
