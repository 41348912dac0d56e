/*
 * Pins receipts to one fixed layout file. Reading or setting FormType ends in the string overload,
 * which assigns the same name every time and never throws for an unmapped form type. Clone carries
 * the file name, transaction id and patient id over to the copy.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "ReceiptSettings3317")]
    public class ReceiptSettings3317 : ReceiptSettings
    {
        public ReceiptSettings3317()
            : base()
        {
        }
        public override ReportSettings Clone()
        {
            string _report = ReportFileName;
            ReceiptSettings3317 r = base.Clone() as ReceiptSettings3317;
            r._transactionId = _transactionId;
            r._patientId = _patientId;
            r.ReportFileName = _report;
            return r;
        }

        public override void SetReportFileName(string reportFileName)
        {
            ReportFileName = "Receipt-3317.rdlx";
        }

        public override void SetReportFileName(ReceiptType formType)
        {
            SetReportFileName(string.Empty);
        }
    }
}
