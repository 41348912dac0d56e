/*
 * Attribute carrying one SqlRelationship value, passed to the constructor and read back through
 * Relationship.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    public class PatientSqlRelationshipAttribute : Attribute
    {
        public SqlRelationship Relationship { get; set; }

        public PatientSqlRelationshipAttribute(SqlRelationship relationshipType)
        {
            Relationship = relationshipType;
        }
    }
}
