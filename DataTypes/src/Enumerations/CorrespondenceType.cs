/*
 * Correspondence history kinds, tied by StaticData to the CorrespondenceHistoryType table, with
 * chpid as the key column and chpName as the description column.
 */
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations {

	[StaticData(
        TableName = "CorrespondenceHistoryType",
	    PrimaryKeyColumnName = "chpid",
        DescriptionColumnName = "chpName"
    )]
	public enum CorrespondenceType {
		/// <summary>
		/// Only None is marked ExcludeFromStaticData; the other four members keep the values 1 to
		/// 4.
		/// </summary>
		[StaticData(ExcludeFromStaticData = true)]
        None = 0,
        InsuranceForm = 1,
		Statement = 2,
		Animation = 3,
        CreditRecommendation = 4
	}
}
