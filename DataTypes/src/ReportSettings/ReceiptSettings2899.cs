/*
 * A receipt settings variant bound to a single layout file regardless of FormType. The ReceiptType
 * overload forwards to the string overload, which sets the fixed name, so the base switch and its
 * exception are never reached. Clone restores the file name and both ids on the copy.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "ReceiptSettings2899")]
    public class ReceiptSettings2899 : ReceiptSettings
    {
        public ReceiptSettings2899()
            : base()
        {
        }
        public override ReportSettings Clone()
        {
            string _report = ReportFileName;
            ReceiptSettings2899 r = base.Clone() as ReceiptSettings2899;
            r._transactionId = _transactionId;
            r._patientId = _patientId;
            r.ReportFileName = _report;
            return r;
        }

            public override void SetReportFileName(string reportFileName)
        {
            ReportFileName = "Receipt-2899.rdlx";
        }

        public override void SetReportFileName(ReceiptType formType)
        {
            SetReportFileName(string.Empty);
        }
    }
}
