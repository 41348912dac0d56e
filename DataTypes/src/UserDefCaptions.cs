/*
 * Supplies a fixed lookup table of 62 user-defined field entries, each a tuple of numeric id,
 * short caption and longer description. Ids are grouped by record kind in blocks: patient and
 * responsible party 1–6, insurance 40–47, referral 60–67, employer 80–87, school 100–105,
 * assistant 120–127, referral other 130–137, office contact fields 140–147 and office contact
 * dates 148–149. The table is built by the static initializer and read through the Captions field.
 */
using System.Collections.Generic;
using System;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// A static holder with no methods, so consumers search Captions themselves, for example with
    /// List.Find on Item1. Find returns null when no tuple matches, which happens for any id in the
    /// gaps between blocks, such as 7 or 48.
    /// </summary>
    public static class UserDefCaptions
    {
        /// <summary>
        /// Item1 is unique across all entries and rises in list order. Item2 repeats, for example
        /// "Custom" for ids 3–6 and "Custom 1" for both 130 and 140, so look entries up by id
        /// rather than caption. Within a block the id is the block start plus the field number
        /// minus one: Employer field #5 is 80 + 5 - 1 = 85, caption "Emp Cus. 5". The field is
        /// readonly, so the list reference cannot be replaced, but the list still accepts Add and
        /// Remove, and every reader sees such a change.
        /// </summary>
        public static readonly List<Tuple<int, string, string>> Captions = new List<Tuple<int, string, string>>()
        {
                new Tuple<int, string, string>(1, "Id. No.", "Patient primary code"),
				new Tuple<int, string, string>(2, "Model No.", "Patient secondary code"),
				new Tuple<int, string, string>(3, "Custom", "Patient userdef1"),
				new Tuple<int, string, string>(4, "Custom", "Patient userdeftext1"),
				new Tuple<int, string, string>(5, "Custom", "ResParty userdef1"),
				new Tuple<int, string, string>(6, "Custom", "ResParty userdeftext1"),
																				
				new Tuple<int, string, string>(40, "Ins Cus. 1", "Insurance User Defined Field #1"),
				new Tuple<int, string, string>(41, "Ins Cus. 2", "Insurance User Defined Field #2"),
				new Tuple<int, string, string>(42, "Ins Cus. 3", "Insurance User Defined Field #3"),
				new Tuple<int, string, string>(43, "Ins Cus. 4", "Insurance User Defined Field #4"),
				new Tuple<int, string, string>(44, "Ins Cus. 5", "Insurance User Defined Field #5"),
				new Tuple<int, string, string>(45, "Ins Cus. 6", "Insurance User Defined Field #6"),
				new Tuple<int, string, string>(46, "Ins Cus. 7", "Insurance User Defined Field #7"),
				new Tuple<int, string, string>(47, "Ins Cus. 8", "Insurance User Defined Field #8"),

				new Tuple<int, string, string>(60, "Ref Cus. 1", "Referral User Defined Field #1"),
				new Tuple<int, string, string>(61, "Ref Cus. 2", "Referral User Defined Field #2"),
				new Tuple<int, string, string>(62, "Ref Cus. 3", "Referral User Defined Field #3"),
				new Tuple<int, string, string>(63, "Ref Cus. 4", "Referral User Defined Field #4"),
				new Tuple<int, string, string>(64, "Ref Cus. 5", "Referral User Defined Field #5"),
				new Tuple<int, string, string>(65, "Ref Cus. 6", "Referral User Defined Field #6"),
				new Tuple<int, string, string>(66, "Ref Cus. 7", "Referral User Defined Field #7"),
				new Tuple<int, string, string>(67, "Ref Cus. 8", "Referral User Defined Field #8"),

				new Tuple<int, string, string>(80, "Emp Cus. 1", "Employer User Defined Field #1"),
				new Tuple<int, string, string>(81, "Emp Cus. 2", "Employer User Defined Field #2"),
				new Tuple<int, string, string>(82, "Emp Cus. 3", "Employer User Defined Field #3"),
				new Tuple<int, string, string>(83, "Emp Cus. 4", "Employer User Defined Field #4"),
				new Tuple<int, string, string>(84, "Emp Cus. 5", "Employer User Defined Field #5"),
				new Tuple<int, string, string>(85, "Emp Cus. 6", "Employer User Defined Field #6"),
				new Tuple<int, string, string>(86, "Emp Cus. 7", "Employer User Defined Field #7"),
				new Tuple<int, string, string>(87, "Emp Cus. 8", "Employer User Defined Field #8"),

				new Tuple<int, string, string>(100, "Sch Cus. 1", "School User Defined Field #1"),
				new Tuple<int, string, string>(101, "Sch Cus. 2", "School User Defined Field #2"),
				new Tuple<int, string, string>(102, "Sch Cus. 3", "School User Defined Field #3"),
				new Tuple<int, string, string>(103, "Sch Cus. 4", "School User Defined Field #4"),
				new Tuple<int, string, string>(104, "Sch Cus. 5", "School User Defined Field #5"),
				new Tuple<int, string, string>(105, "Sch Cus. 6", "School User Defined Field #6"),

				new Tuple<int, string, string>(120, "Asst Cus.1", "Assistant User Defined Field #1"),
				new Tuple<int, string, string>(121, "Asst Cus.2", "Assistant User Defined Field #2"),
				new Tuple<int, string, string>(122, "Asst Cus.3", "Assistant User Defined Field #3"),
				new Tuple<int, string, string>(123, "Asst Cus.4", "Assistant User Defined Field #4"),
				new Tuple<int, string, string>(124, "Asst Cus.5", "Assistant User Defined Field #5"),
				new Tuple<int, string, string>(125, "Asst Cus.6", "Assistant User Defined Field #6"),
				new Tuple<int, string, string>(126, "Asst Cus.7", "Assistant User Defined Field #7"),
				new Tuple<int, string, string>(127, "Asst Cus.8", "Assistant User Defined Field #8"),

				new Tuple<int, string, string>(130, "Custom 1", "Referral Other User Defined Field #1"),
				new Tuple<int, string, string>(131, "Custom 2", "Referral Other User Defined Field #2"),
				new Tuple<int, string, string>(132, "Custom 3", "Referral Other User Defined Field #3"),
				new Tuple<int, string, string>(133, "Custom 4", "Referral Other User Defined Field #4"),
				new Tuple<int, string, string>(134, "Custom 5", "Referral Other User Defined Field #5"),
				new Tuple<int, string, string>(135, "Custom 6", "Referral Other User Defined Field #6"),
				new Tuple<int, string, string>(136, "Custom 7", "Referral Other User Defined Field #7"),
				new Tuple<int, string, string>(137, "Custom 8", "Referral Other User Defined Field #8"),

				new Tuple<int, string, string>(140, "Custom 1", "Office Contact User Defined Field #1"),
				new Tuple<int, string, string>(141, "Custom 2", "Office Contact User Defined Field #2"),
				new Tuple<int, string, string>(142, "Custom 3", "Office Contact User Defined Field #3"),
				new Tuple<int, string, string>(143, "Custom 4", "Office Contact User Defined Field #4"),
				new Tuple<int, string, string>(144, "Custom 5", "Office Contact User Defined Field #5"),
				new Tuple<int, string, string>(145, "Custom 6", "Office Contact User Defined Field #6"),
				new Tuple<int, string, string>(146, "Custom 7", "Office Contact User Defined Field #7"),
				new Tuple<int, string, string>(147, "Custom 8", "Office Contact User Defined Field #8"),

				new Tuple<int, string, string>(148, "Cus Date 1", "Office Contact User Defined Date #1"),
				new Tuple<int, string, string>(149, "Cus Date 2", "Office Contact User Defined Date #2")
        };
    }
}
