/*
 * Carries the first name, last name, address and phone numbers text of a record as four plain
 * settable strings.
 */
namespace Dorvolor.DataTypes.DataClasses
{
  public class DuplicateInformation
  {
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Address { get; set; }
    public string PhoneNumbers { get; set; }
  }
}
