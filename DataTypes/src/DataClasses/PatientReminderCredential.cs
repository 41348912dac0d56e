/*
 * Carries three credential strings and reports through IsValid whether each one is a non-blank
 * GUID. IsValid has no DataMember, so it is not serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public class PatientReminderCredential
  {
    [DataMember]
    public string CustomerIdentifier { get; set; }

    [DataMember]
    public string CustomerToken { get; set; }

    [DataMember]
    public string DatabaseIdentifier { get; set; }

    public Boolean IsValid
    {
        get
          {
            // The parsed value is thrown away; g only fills TryParse's out parameter.
            Guid g = System.Guid.Empty;
            // The checks run in order, and the first blank or non-GUID string returns false. For
            // example, a CustomerToken of "abc" fails at the third check after both identifiers
            // pass.
            if (String.IsNullOrWhiteSpace(CustomerIdentifier) || !Guid.TryParse(CustomerIdentifier, out g))
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(DatabaseIdentifier) || !Guid.TryParse(DatabaseIdentifier, out g))
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(CustomerToken) || !Guid.TryParse(CustomerToken, out g))
            {
                return false;
            }

            return true;
            }
    }
  }
}
