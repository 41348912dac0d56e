/*
 * A receipt settings variant that always uses one fixed third-height layout file, whatever
 * FormType holds. Both SetReportFileName overloads end in the string overload, which ignores its
 * argument. Clone carries over the file name and both ids onto the copy in the same way as
 * ReceiptSettings.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "ReceiptSettings1795")]
    public class ReceiptSettings1795 : ReceiptSettings
    {
        public ReceiptSettings1795()
            : base()
        {
        }
        public override ReportSettings Clone()
        {
            string _report = ReportFileName;
            ReceiptSettings1795 r = base.Clone() as ReceiptSettings1795;
            r._transactionId = _transactionId;
            r._patientId = _patientId;
            r.ReportFileName = _report;
            return r;
        }

        public override void SetReportFileName(string reportFileName)
        {
            ReportFileName = "Receipt-ThirdHeight-1795.rdlx";
        }

        public override void SetReportFileName(ReceiptType formType)
        {
            SetReportFileName(string.Empty);
        }
    }
}
