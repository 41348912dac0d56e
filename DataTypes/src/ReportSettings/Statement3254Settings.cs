/*
 * A statement settings variant that always selects its own fixed layout, ignoring any name passed
 * to SetReportFileName.
 */
using Dorvolor.DataTypes.DataModel;
using System.Data.Objects;

namespace Dorvolor.DataTypes.ReportSettings
{
	public class Statement3254Settings : StatementSettings
	{
		public Statement3254Settings()
			: base()
		{
		}

		public override void SetReportFileName(string reportFileName)
		{
			ReportFileName = "Statement3254.rdlx";
		}
		 
	}
}
