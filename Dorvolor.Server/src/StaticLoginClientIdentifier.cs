/*
 * Holds four fixed Guid values, one for each named client kind: patient reminder, web portal,
 * patient tracker and sign-in.
 */
#region Imports

using System;

#endregion

namespace Dorvolor.Server
{
    public static class StaticLoginClientIdentifier
    {
        #region Properties

        /// <summary>
        /// These are public static fields, not readonly, so an assignment anywhere changes the
        /// value for the whole process.
        /// </summary>
        public static Guid PatientReminderClientIdentifier = new Guid("5411239f-81ec-490e-841b-3a2e2762989d");
        public static Guid WebPortalClientIdentifier = new Guid("20e1d39f-81ec-490e-841b-3a2e2762989c");
        public static Guid PatientTrackerClientIdentifier = new Guid("29ecc5a1-0751-4fc5-b93a-d65073b59759");
        public static Guid SignInClientIdentifier = new Guid("002f8f43-477f-4e7c-bf57-8719aa8cdd2e");

        #endregion
    }
}
