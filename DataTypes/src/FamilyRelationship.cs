/*
 * Maps a row of the FamilyRelationship table, with the relationship described in both directions
 * and a link by id to its reverse record; the same fields are also serializable as a data
 * contract.
 */
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
	[TableMapping("FamilyRelationship")]
	[DataContract()]
	public class FamilyRelationship
	{
		[PrimaryKey("frid")]
		[DataMember()]
		public int Id { get; set; }

		[FieldMapping("frFamilyToPatient", SqlDbType.NVarChar)]
		[DataMember()]
		public string FamilyToPatientDescription { get; set; }

		[FieldMapping("frPatientToFamily", SqlDbType.NVarChar)]
		[DataMember()]
		public string PatientToFamilyDescription { get; set; }

		public string CompleteDescription
		{
			get
			{
				// Returns an empty string when either side is missing, so no half-built text such
				// as "X of " is shown.
				if (FamilyToPatientDescription == null || PatientToFamilyDescription == null) { return ""; }
				
				// When both directions read the same, e.g. "Cousin" and "Cousin", one word is
				// enough; otherwise "Father" and "Son" give "Father of Son".
				if (FamilyToPatientDescription == PatientToFamilyDescription) { 
					return FamilyToPatientDescription; 
				}
				return FamilyToPatientDescription + " of " + PatientToFamilyDescription;
			}
		}

		[FieldMapping("frReverseId", SqlDbType.Int)]
		[DataMember()]
		public int ReverseRelationshipId { get; set; }

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			FamilyRelationship old = obj as FamilyRelationship;
			if (old == null)
				return false;

			// Equal only when all four mapped fields match; CompleteDescription is built from two
			// of them, so it needs no separate check.
			return (this.Id == old.Id
					&& this.FamilyToPatientDescription == old.FamilyToPatientDescription
					&& this.PatientToFamilyDescription == old.PatientToFamilyDescription
					&& this.ReverseRelationshipId == old.ReverseRelationshipId);
		}
	}
}
