/*
 * Static helpers for a server. They build Entity Framework connection strings and gather the
 * public methods of a type and its interfaces. They look up responsible parties in a SQL Server
 * database by name, patient birthday, last payment, next appointment, email or phone, and they run
 * the web portal registration flow. Registration writes a row with a random six-digit code into
 * UnverifiedPortalRegistrations after expiring older open rows, then texts the code through Twilio
 * and/or emails a link over SMTP; VerifyResponsibleParty later stamps the matching row as
 * verified. Every database method opens its own SqlConnection from the connection string it is
 * given, so no connection is shared between calls.
 */
namespace Dorvolor.Server
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.EntityClient;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Net.Security;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel.Channels;
    using Twilio;
  
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.ExtensionMethods;
    using Dorvolor.Server.Common;
    using Dorvolor.Server.Common.Encryption;

    using Serialization = Dorvolor.Server.Common.Serialization;
    #endregion

    #region Public Static Class: CommonServerHelpers

    /// <summary>
    /// Holds no instance state. The static constructor sets the shared binding and
    /// VerboseLoggingEnabled once. SendEmail may also install a certificate callback that applies
    /// to the whole process.
    /// </summary>
    public static class CommonServerHelpers
    {
        #region Class-level Fields
        /// <summary>
        /// Sender number for every registration text. It is a const so
        /// InsertUnverifiedRequestIntoTable can copy it into a local const.
        /// </summary>
        private const string SmsFrom = "+15555550100";
        #endregion

        #region Public Static Constructor

        /// <summary>
        /// Runs once, before any member of the class is first used. If bool.Parse cannot read the
        /// stored setting, the constructor throws, and every later use of the class fails with a
        /// TypeInitializationException.
        /// </summary>
        static CommonServerHelpers()
        {
            // The two TimeSpans are built from hours, minutes and seconds, giving 5 seconds and 30
            // seconds. The boolean flags are passed through to OurNetTcpBinding as given.
            _serviceBindingInterServer = new OurNetTcpBinding(false, true, new TimeSpan(0, 0, 5), new TimeSpan(0, 0, 30));

            // Reads the key from the BootStrapper local settings. When the key is absent, the
            // default string "false" is parsed, so logging stays off.
            VerboseLoggingEnabled = bool.Parse(SettingsHelper.LoadSettingFromLocalXml(
                    "VerboseLoggingEnabled", "false", LocalSettingsType.BootStrapper));
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Returns the one binding built in the static constructor, so every caller shares the same
        /// instance.
        /// </summary>
        public static Binding ServiceBindingInterServer
        {
            get
            {
                return _serviceBindingInterServer;
            }
        }

        /// <summary>
        /// Assigned only in the static constructor and fixed for the life of the process.
        /// </summary>
        public static bool VerboseLoggingEnabled { get; private set; }

        #endregion

        #region Public Static Methods

        public static string GetEntityConnectionString(string entityNamespace, string baseConnectionString)
        {
            const string PROVIDER = "System.Data.SqlClient";

            string providerString = baseConnectionString;

            // Initialize the EntityConnectionStringBuilder.
            var entityBuilder = new EntityConnectionStringBuilder
            {
                Provider = PROVIDER,
                ProviderConnectionString = providerString,
                Metadata = "res://*/" + entityNamespace + ".csdl|\r\n" +
                            "                            res://*/" + entityNamespace + ".ssdl|\r\n" +
                            "                            res://*/" + entityNamespace + ".msl"
            };

           
            // ToString yields one string holding the provider, provider connection string and
            // metadata keywords, ready for an EntityConnection.
            return entityBuilder.ToString();
        }

        /// <summary>
        /// Adds to methods the public instance methods of type, then recurses into every interface
        /// type implements. Type.GetMethods on an interface does not return members of its base
        /// interfaces, so the recursion is what reaches methods declared further up an interface
        /// chain. The caller owns the list: entries already in it stay, and nothing is added twice,
        /// so one list can collect several types.
        /// </summary>
        public static void GetMethods(List<MethodInfo> methods, Type type)
		{
			// Get method info
			MethodInfo[] methodInfo = type.GetMethods(BindingFlags.Instance |
			                                          BindingFlags.Public |
			                                          BindingFlags.FlattenHierarchy);

			// Attempt to merge methods with existing list
			foreach (MethodInfo mi in methodInfo)
			{
				// Make sure we don't allow duplicates
				if (!methods.Contains(mi))
				{
					// Contains uses MethodInfo equality, so a method reached a second time through
					// another path is skipped.
					methods.Add(mi);
				}
			}

			// Whenever we have a mutlilevel interface, we need to 
			// redo inheritance scanning
			Type[] ifTypes = type.GetInterfaces();
			// A type with no interfaces ends this branch of the recursion.
			if (ifTypes.Length == 0)
			{
				return;
			}

			// On an interface, GetInterfaces already returns its whole base hierarchy, so deeper
			// interfaces are visited more than once. The Contains check keeps the list free of
			// repeats.
			foreach (Type iType in ifTypes)
			{
				// Examine our children
				GetMethods(methods, iType);
			}
		}

        /// <summary>
        /// Returns only the RpId of the full validation. Callers in this class treat 0 as no match.
        /// </summary>
        public static int GetResPartyIdByCredentials(string connectionString, ResponsiblePartyCredentials credentials)
        {
            return GetValidateResposiblePartyByCredentials(connectionString, credentials).RpId;
        }

        public static ResponsiblePartyValidationResponse GetValidateResposiblePartyByCredentials(string connectionString, ResponsiblePartyCredentials credentials)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                // The CTE ranks each party's receipts newest first, so pmtOrder = 1 is the latest.
                // A receipt counts only if its contract has coIns = 0, it has a receipt type id
                // and no adjustment id, its amount is negative, trIsFix = 0, no transaction links
                // to it through trLinkedTRid, and it is not dated in the future.
                using (var cmd = new SqlCommand(@"WITH PaymentsByRP(pmtrpid, pmttrid, pmtOrder)
                                                 AS (SELECT rpid,
                                                            trid,
                                                            Rank() OVER (partition BY rpid ORDER BY trdate DESC)
                                                     FROM   dbo.ResParty
                                                            INNER JOIN dbo.Tranzaction
                                                              ON trRPid = rpid
                                                            INNER JOIN [contract]
                                                              ON coid = trCOid
                                                                 AND coIns = 0
                                                                 AND trTRTid IS NOT NULL
                                                                 AND --Only a receipt has a trt id
                                                                 trTRAid IS NULL
                                                                 AND --Exclude receipt adjustments
                                                                 trAmt < 0
                                                                 AND --Only include receipts that debit the account
                                                                 trIsFix = 0
                                                                 AND trid NOT IN --Exclude receipt if it is adjusted off by another transaction
                                                                     (SELECT trLinkedTRid
                                                                      FROM   Tranzaction
                                                                      WHERE  trLinkedTRid IS NOT NULL)
                                                     WHERE  trDate <= Getdate())
                                            SELECT DISTINCT rpid, rpEmail
                                            FROM   dbo.ResParty
                                                   INNER JOIN dbo.Patient2ResParty
                                                     ON prcRPid = rpid
                                                   INNER JOIN dbo.Patient
                                                     ON prcPAid = paid
                                                   LEFT JOIN PaymentsByRP
                                                     ON pmtOrder = 1
                                                        AND pmtrpid = rpid
                                                   LEFT JOIN dbo.Tranzaction
                                                     ON pmttrid = trid
                                                   LEFT JOIN Appointment
                                                     ON apid = paNextAPid
                                            WHERE  rpFirstName = @FirstName
                                                   AND rpLastName = @LastName
                                                   AND paBirthDate = @PatientBirthday
                                                   AND ( ( @LastPaymentAmountChosen = 1
                                                           AND Abs(@LastPaymentAmount + trAmt) < 1 ) -- trAmt is negative to adding = subtracting
                                                          OR ( @LastPaymentAmountChosen = 0
                                                               AND cast(@NextAppointmentDate as date) = cast(apDate as date) ) ) ", conn))
                {
                    cmd.Parameters.AddWithValue("@FirstName", credentials.FirstName);
                    cmd.Parameters.AddWithValue("@LastName", credentials.LastName);
                    // Compared with the birth date of any patient linked to the party through
                    // Patient2ResParty.
                    cmd.Parameters.AddWithValue("@PatientBirthday", credentials.PatientBirthday);
                    // Always sent. The appointment branch of the WHERE clause ignores it.
                    cmd.Parameters.AddWithValue("@LastPaymentAmount", credentials.LastPaymentAmount);
                    // DateTime.MinValue lies below the smallest SqlDateTime (year 1753), so it is
                    // sent as SQL NULL. A NULL date makes the appointment comparison unknown, so
                    // that branch cannot match.
                    cmd.Parameters.AddWithValue("@NextAppointmentDate", 
                        credentials.NextAppointmentDate == DateTime.MinValue ? 
                        SqlDateTime.Null : new SqlDateTime(credentials.NextAppointmentDate));
                    // Selects which half of the OR in the WHERE clause can be true. Any choice
                    // other than LastPaymentAmount runs the appointment-date comparison.
                    cmd.Parameters.AddWithValue("@LastPaymentAmountChosen", credentials.ValidationChoice == ResponsiblePartyChosenValidation.LastPaymentAmount ? 1 : 0);

                    conn.Open();
                    // The reader is not disposed on its own; disposing the connection at the end
                    // of the using block closes it.
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    // Only the first row is read. Several parties can share a name and patient
                    // birthday, and with no ORDER BY the database decides which comes first.
                    if (reader.Read())
                    {
                        response.RpId = reader.GetInt32(0);
                        // A NULL email becomes an empty string, so callers never receive null
                        // here.
                        response.EmailAddress = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                    }   
                    return response;
                }
            }
        }

        public static int GetResPartyIdByEmailCredentials(string connectionString, string email)
        {
            // Same convention as GetResPartyIdByCredentials: only the id is returned.
            return GetValidateResposiblePartyByEmail(connectionString, email).RpId;
        }

        /// <summary>
        /// Finds the first party whose rpEmail equals the given email under the database collation.
        /// The inner joins require at least one linked patient. The column on ResParty is checked,
        /// not the ContactDetail rows that GetRPidByEmail uses.
        /// </summary>
        public static ResponsiblePartyValidationResponse GetValidateResposiblePartyByEmail(string connectionString, string email)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"
                                            SELECT DISTINCT rpid, rpEmail, rpPhone, rpWorkPhone, rpCellPhone
                                            FROM   dbo.ResParty
                                                  INNER JOIN dbo.Patient2ResParty
                                                     ON prcRPid = rpid
                                                   INNER JOIN dbo.Patient
                                                     ON prcPAid = paid                             
                                               WHERE rpEmail = @Email", conn))
                {
                    cmd.Parameters.AddWithValue("@Email", email);
                      
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        response.RpId = reader.GetInt32(0);
                        response.EmailAddress = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                        // Phone is taken from column 4, rpCellPhone; rpPhone and rpWorkPhone are
                        // selected but not read.
                        response.Phone = reader.IsDBNull(4) ? string.Empty : reader.GetString(4);
                    }

                    // Closing here is ahead of the using block, which would also close the
                    // connection.
                    conn.Close();
                    return response;
                }
            }
        }

        /// <summary>
        /// Sets the portal password for the party behind the newest open registration for this
        /// email. It reloads the stored registration details, then tries three lookups in turn,
        /// each only while the previous one returned 0: the contact email, the contact phone in
        /// E.164 form, and the full credential check. A positive id gets the encrypted password
        /// written; otherwise nothing changes and false is returned.
        /// </summary>
        private static bool SetPasswordByEmailUnverified(string connectionString, string email, string password)
        {
            // Returns an empty credentials object when the email has no unverified, unexpired row;
            // the lookups below then run with unset fields.
            var unverified = WebPortalGetInfoVerifyTableByEmail(connectionString, email);
            
             int result = 0;
            result = GetRPidByEmail(connectionString, unverified);

            if (result == 0)
            {
                result = GetRPidByPhone(connectionString, unverified);
            }

            if (result == 0)
            {
                // ValidationChoice is not read from the table, so this lookup uses whatever
                // default the credentials object carries.
                result = GetResPartyIdByCredentials(connectionString, unverified);
            }

            if (result > 0)
            {
                // SetPasswordResParty runs the password through Encrypt before storing it.
                SetPasswordResParty(connectionString, result, password);
                return true;
            }
            return false;
        }
        

        public static int GetResPartyIdByPhoneCredentials(string connectionString, string phone)
        {
            // Wrapper that keeps only the id of the phone lookup.
            return GetValidateResposiblePartyByPhone(connectionString, phone).RpId;
        }

        /// <summary>
        /// A null phone skips the database and returns a new, unset response. Otherwise the number
        /// is first normalised by the database function and compared with rpPhone, so a match needs
        /// rpPhone stored in that same form.
        /// </summary>
        public static ResponsiblePartyValidationResponse GetValidateResposiblePartyByPhone(string connectionString, string phone)
        {
            var Response = new ResponsiblePartyValidationResponse();
            if(phone != null)
            {
            // An extra round trip, on its own connection, before the main query.
            phone = GetE164Phone(connectionString, phone);
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"
                                            SELECT DISTINCT rpid, rpEmail, rpPhone, rpWorkPhone, rpCellPhone
                                            FROM   dbo.ResParty
                                                  INNER JOIN dbo.Patient2ResParty
                                                     ON prcRPid = rpid
                                                   INNER JOIN dbo.Patient
                                                     ON prcPAid = paid                             
                                               WHERE rpPhone = @Phone", conn))
                {
                    cmd.Parameters.AddWithValue("@Phone", phone);
                      
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        response.RpId = reader.GetInt32(0);
                        response.EmailAddress = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                        // As in the email lookup, Phone comes from rpCellPhone, not the rpPhone
                        // column used to match.
                        response.Phone = reader.IsDBNull(4) ? string.Empty : reader.GetString(4);
                    }

                    conn.Close();
                    return response;
                }
            }
            }
            return Response;
        }

        /// <summary>
        /// True when the email has at least one registration that is neither expired nor verified
        /// and was created more than one month ago. dateadd(month, 1, urDateTimeCreated) &lt;
        /// GetDate() means a row created on 10 March counts only after 10 April, by the database
        /// clock.
        /// </summary>
        public static bool IsEmailInUnverifiedTable(string connectionString, string email)
        {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 urEmail from dbo.UnverifiedPortalRegistrations where urExpired = 0 and urDateTimeVerified is null and dateadd(month, 1, urDateTimeCreated) < GetDate() and urEmail = @Email", conn)
                        )
                    {
                        cmd.Parameters.AddWithValue("@Email", email);

                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        var response = new ResponsiblePartyValidationResponse();
                        if (reader.Read())
                        {
                            // Read returned true, so HasRows is true here. The method returns
                            // before the explicit Close and leaves it to the using block.
                            return reader.HasRows;
                        }
                        conn.Close();
                        return false;
                    }
                }
        }

        /// <summary>
        /// Loads the newest registration for the email, or for the phone when the email is null,
        /// whether or not it is expired or verified. SELECT * is read by position (1 first name, 2
        /// last name, 3 birth date, 4 email, 5 phone), so it depends on the table's column order.
        /// GetString throws on a NULL column. With no match, an empty credentials object is
        /// returned.
        /// </summary>
        private static ResponsiblePartyCredentials GetLastVerificationRecord(string connectionString, ResponsiblePartyCredentials credentials)
        {
            if (credentials.Email != null)
            {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 * from dbo.UnverifiedPortalRegistrations where urEmail = @Email order by urDateTimeCreated desc", conn)
                        )
                    {
                        cmd.Parameters.AddWithValue("@Email", credentials.Email);

                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                       var Response = new ResponsiblePartyCredentials();
                        if (reader.Read())
                        {
                            Response.FirstName = reader.GetString(1);
                            Response.LastName = reader.GetString(2);
                            Response.PatientBirthday = reader.GetDateTime(3);
                            Response.Email = reader.GetString(4);
                            Response.Phone = reader.GetString(5);

                            return Response;
                        }
                        conn.Close();
                        return Response;
                    }
                }
            }
            // Reached only when Email is null, because the email branch always returns.
            if (credentials.Phone != null)
            {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 * from dbo.UnverifiedPortalRegistrations where urPhone = @Phone order by urDateTimeCreated desc", conn)
                        )
                    {
                        cmd.Parameters.AddWithValue("@Phone", credentials.Phone);

                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                       var Response = new ResponsiblePartyCredentials();
                        if (reader.Read())
                        {
                            Response.FirstName = reader.GetString(1);
                            Response.LastName = reader.GetString(2);
                            Response.PatientBirthday = reader.GetDateTime(3);
                            Response.Email = reader.GetString(4);
                            // The phone branch keeps the caller's phone instead of reading column
                            // 5.
                            Response.Phone = credentials.Phone;

                            return Response;
                        }
                        conn.Close();
                        return Response;
                    }
                }}
            return new ResponsiblePartyCredentials();
        }

        /// <summary>
        /// Marks registrations as verified now when they are unverified, unexpired, created less
        /// than one month ago, and match both the code and the email. Returns the number of rows
        /// updated. The phone argument is not used by the query. The code is bound as a string and
        /// compared with urValidationCode on the server.
        /// </summary>
        private static int VerifyRPTable(string connectionString, string email, string phone, string code)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"Update dbo.UnverifiedPortalRegistrations set urDateTimeVerified = getdate() from dbo.UnverifiedPortalRegistrations where urDateTimeVerified is null and urExpired = 0 and dateadd(month, 1, urDateTimeCreated) > GetDate() and urValidationCode = @Code and urEmail = @Email", conn))
                {
                    cmd.Parameters.AddWithValue("@Email", email);
                    cmd.Parameters.AddWithValue("@Code", code);

                    conn.Open();
                    int rowsAffected = cmd.ExecuteNonQuery();
                    conn.Close();
                    return rowsAffected;
                }
            }
        }

        public static bool VerifyResponsibleParty(string connectionString, string email, string password, string code)
        {
            // A nonzero count means the code was accepted. The password argument plays no part in
            // this method.
            int rowsAffected = VerifyRPTable(connectionString, email, null, code);

            if (rowsAffected != 0)
            {
                // Expires the remaining unverified rows for the email. The row just verified now
                // has urDateTimeVerified set, so this update, which needs it NULL, leaves that
                // row's urExpired at 0.
                ExpireUnverifiedRequestRP(connectionString, email, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Issues a new code for an earlier registration. It keeps the caller's Uri, expires open
        /// rows, reloads the newest stored row for the email or phone, and inserts a new request
        /// built from those stored details. The order works because GetLastVerificationRecord
        /// ignores urExpired and so still finds the row that was just expired.
        /// </summary>
        public static bool NewVerifyRPCode(string connectionString, ResponsiblePartyCredentials credentials, bool bemail, bool bphone, string customerIdentifier)
        {
            if (credentials.Phone != null) {GetE164Phone(connectionString, credentials.Phone);}
            // Uri is not stored in the table, so it is saved before credentials is replaced by the
            // stored row and put back afterwards.
            string tempUri = credentials.Uri;
            ExpireUnverifiedRequestRP(connectionString, credentials.Email, credentials.Phone);
            credentials = GetLastVerificationRecord(connectionString, credentials);
            credentials.Uri = tempUri;
            if (credentials.PatientBirthday.ToString() == "")
            {
                return false;
            }
            // InsertUnverifiedRequestIntoTable repeats the party lookups, contact updates and
            // expiry before inserting and sending.
            if (InsertUnverifiedRequestIntoTable(connectionString, credentials, bemail, bphone, customerIdentifier))
            {
                return true;
                 }
            return false;
        }

        public static bool WebPortalRegisterResPartyEmailPhoneInsertUnverified(string connectionString, ResponsiblePartyCredentials credentials, bool bemail, bool bphone, string customerIdentifier)
        {
            // Direct pass-through to the insert-and-send routine with the caller's own
            // credentials.
            return InsertUnverifiedRequestIntoTable(connectionString, credentials, bemail, bphone, customerIdentifier);
        }

        /// <summary>
        /// Returns ofEmail of the office of a patient linked to a party whose rpEmail equals the
        /// credentials' email, or an empty string when nothing matches. SendEmail replaces an empty
        /// sender with its fallback address. TOP 1 without ORDER BY picks any one office when the
        /// patients sit in several.
        /// </summary>
        private static string GetOfficeEmailByPatient(string connectionString, ResponsiblePartyCredentials credentials)
        {
            string Response = "";
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd =
                    new SqlCommand(
                        @"
                                            select top 1 o.ofEmail from dbo.ResParty r, dbo.Patient2ResParty pr, dbo.Patient p, dbo.Office o where r.rpEmail = @Email and r.rpid = pr.prcRPid and p.paid = pr.prcPAid and o.ofid = p.paOFid", conn)
                    )
                {
                    cmd.Parameters.AddWithValue("@Email", credentials.Email);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        Response = reader.GetString(0);
                    }
                    conn.Close();
                    return Response;
                }
            }
        }

        /// <summary>
        /// Matches through ContactDetail rather than rpEmail: the party needs a contact row whose
        /// cdDescr equals the email, plus the same first name, last name and a linked patient's
        /// birth date. Returns cdRPid, or 0 when no row is read.
        /// </summary>
        public static int GetRPidByEmail(string connectionString, ResponsiblePartyCredentials credentials)
        {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 cdRPid  FROM   dbo.ResParty
                                                  INNER JOIN dbo.Patient2ResParty
                                                     ON prcRPid = rpid
                                                   INNER JOIN dbo.Patient
                                                     ON prcPAid = paid                             
                                                    Inner join dbo.ContactDetail
                                                     on cdRPid = rpid                          
                                               WHERE paBirthDate = @PatientBirthday
                                                        and rpFirstName = @First
                                                        and rpLastName = @Last
                                                         AND cdDescr = @Email", conn))
                    {
                        cmd.Parameters.AddWithValue("@Email", credentials.Email);
                        cmd.Parameters.AddWithValue("@PatientBirthday", credentials.PatientBirthday);
                        cmd.Parameters.AddWithValue("@First", credentials.FirstName);
                        cmd.Parameters.AddWithValue("@Last", credentials.LastName);
                        

                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        var response = new ResponsiblePartyValidationResponse();
                        int Response = 0;
                        // Response stays 0 unless a row is read; callers use 0 to move on to the
                        // next lookup.
                        if (reader.Read())
                        {
                            Response = reader.GetInt32(0);
                        }
                        conn.Close();
                        return Response;
                    }
                }
        }

        /// <summary>
        /// True when any ContactDetail row of any contact type has cdDescr equal to the email. A
        /// null email returns false without a query.
        /// </summary>
        public static bool CheckEmailExists(string connectionString, string email)
        {
            if (email == null) {return false;}
            using (var conn = new SqlConnection(connectionString))
                {
                    using (
                        var cmd =
                            new SqlCommand(
                                @"
                                            select top 1 cdid from dbo.ContactDetail where cdDescr = @Email", conn)
                        )
                    {
                        cmd.Parameters.AddWithValue("@Email", email);


                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        if (reader.Read())
                        {
                            return reader.HasRows;
                        }
                        conn.Close();
                        return false;
                    }
                }
        }

        /// <summary>
        /// Same as GetRPidByEmail, but compares the E.164 form from GetE164Phone with cdDescrE164.
        /// A null phone becomes an empty string, which is still sent to the query.
        /// </summary>
        public static int GetRPidByPhone(string connectionString, ResponsiblePartyCredentials credentials)
        {
            string e164Phone = GetE164Phone(connectionString, credentials.Phone);
            using (var conn = new SqlConnection(connectionString))
            {
                using (
                    var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 cdRPid FROM dbo.ResParty
                                                  INNER JOIN dbo.Patient2ResParty
                                                     ON prcRPid = rpid
                                                   INNER JOIN dbo.Patient
                                                     ON prcPAid = paid                             
                                                    Inner join dbo.ContactDetail
                                                     on cdRPid = rpid                          
                                               WHERE paBirthDate = @PatientBirthday
                                                       and rpFirstName = @First
                                                        and rpLastName = @Last
                                                         AND cdDescrE164 = @Phone", conn)
                        )
                {
                    cmd.Parameters.AddWithValue("@Phone", e164Phone);
                    cmd.Parameters.AddWithValue("@PatientBirthday", credentials.PatientBirthday);
                    cmd.Parameters.AddWithValue("@First", credentials.FirstName);
                    cmd.Parameters.AddWithValue("@Last", credentials.LastName);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    int Response = 0;
                    if (reader.Read())
                    {
                        Response = reader.GetInt32(0);
                    }

                    conn.Close();
                    return Response;
                }
            }
        }

        /// <summary>
        /// True when any ContactDetail row's cdDescrE164 equals the normalised phone. A null phone
        /// returns false without touching the database.
        /// </summary>
        public static bool CheckPhoneExists(string connectionString, string phone)
        {
            if (phone == null) {return false;}
            string e164Phone = GetE164Phone(connectionString, phone);
            using (var conn = new SqlConnection(connectionString))
            {
                using (
                    var cmd =
                        new SqlCommand(
                            @"select * from dbo.ContactDetail where cdDescrE164 = @Phone", conn)
                        )
                {
                    cmd.Parameters.AddWithValue("@Phone", e164Phone);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        return reader.HasRows;
                    }

                    conn.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Formatting is done by the database scalar function fn_GetE164PhoneNumber. The cast
        /// expects it to return a string. A null phone returns an empty string with no query.
        /// </summary>
        public static string GetE164Phone(string connectionString, string phone)
        {
            string response = "";
            if (phone != null)
            {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (
                        var cmd =
                            new SqlCommand(@"SELECT dbo.fn_GetE164PhoneNumber(@phone);", conn)
                            )
                    {
                        // Opening before adding the parameter makes no difference here, because
                        // the command runs only at ExecuteScalar.
                        conn.Open();
                        cmd.Parameters.AddWithValue("@phone", phone);
                        response = (string) cmd.ExecuteScalar();
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Same joins as GetOfficeEmailByPatient but returns ofPhone, or an empty string when the
        /// email matches no party.
        /// </summary>
        private static string GetOfficePhoneByPatient(string connectionString, ResponsiblePartyCredentials credentials)
        {
            string Response = "";
            using (var conn = new SqlConnection(connectionString))
            {
                using (
                    var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 o.ofPhone from dbo.ResParty r, dbo.Patient2ResParty pr, dbo.Patient p, dbo.Office o where r.rpEmail = @Email and r.rpid = pr.prcRPid and p.paid = pr.prcPAid and o.ofid = p.paOFid", conn)
                        )
                {
                    cmd.Parameters.AddWithValue("@Email", credentials.Email);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        Response = reader.GetString(0);
                    }
                    conn.Close();
                    return Response;
                }
            }
        }

        /// <summary>
        /// True when the email has any registration that is neither expired nor verified, whatever
        /// its age; IsEmailInUnverifiedTable adds a one-month age test.
        /// </summary>
        public static bool CheckOpenVerificationStatus(string connectionString, string email)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (
                    var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 urid from dbo.UnverifiedPortalRegistrations where urEmail = @Email and urExpired = 0 and urDateTimeVerified is null", conn)
                        )
                {
                    cmd.Parameters.AddWithValue("@Email", email);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        return reader.HasRows;
                    }
                    conn.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Takes the newest open registration for the email and returns true while it is inside its
        /// one-month window, measured with this server's DateTime.Now rather than the database
        /// GetDate. Example: created 5 January 09:00, it returns true until 5 February 09:00. No
        /// open row gives false.
        /// </summary>
        public static bool CheckExpiredVerificationStatus(string connectionString, string email)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (
                    var cmd =
                        new SqlCommand(
                            @"
                                            select top 1 urDateTimeCreated from dbo.UnverifiedPortalRegistrations where urEmail = @Email and urExpired = 0 and urDateTimeVerified is null order by urDateTimeCreated desc", conn)
                        )
                {
                    cmd.Parameters.AddWithValue("@Email", email);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        return reader.GetDateTime(0).AddMonths(1) > DateTime.Now;
                    }
                    conn.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Sets urExpired = 1 on every registration for the email, verified or not, and returns
        /// true once the update has run, whatever the row count.
        /// </summary>
        private static bool VerifiedRequestRP(string connectionString, string email)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"Update dbo.UnverifiedPortalRegistrations set urExpired = 1 where urEmail = @Email", conn))
                {
                    cmd.Parameters.AddWithValue("@Email", email);

                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    return true;
                }
            }
        }

        /// <summary>
        /// Expires every still-unverified row for the email when one is given. Only when the email
        /// is null does it expire by phone instead, so one call never handles both. Returns false
        /// only when both are null. Verified rows keep their urExpired value.
        /// </summary>
        private static bool ExpireUnverifiedRequestRP(string connectionString, string email, string phone)
        {
            if (email != null)
            {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (
                        var cmd =
                            new SqlCommand(
                                @"Update dbo.UnverifiedPortalRegistrations set urExpired = 1 where urDateTimeVerified is null and urEmail = @Email",
                                conn))
                    {
                        cmd.Parameters.AddWithValue("@Email", email);

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        return true;
                    }
                }
            }
            if (phone != null)
            {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (
                        var cmd =
                            new SqlCommand(
                                @"Update dbo.UnverifiedPortalRegistrations set urExpired = 1 where urDateTimeVerified is null and urPhone = @Phone",
                                conn))
                    {
                        cmd.Parameters.AddWithValue("@Phone", phone);

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a registration request and sends its code. It resolves a party id: the contact
        /// email when sendEmail is set, then the contact phone when sendPhone is set, then the full
        /// credential check, each tried only while the id is 0. It then writes the given email and
        /// phone onto that party's contacts, expires older rows, draws a six-digit code, inserts
        /// the row, reads the practice name and sends the messages. Returns true after sending; the
        /// inserted row count is not checked.
        /// </summary>
        public static bool InsertUnverifiedRequestIntoTable(string connectionString, ResponsiblePartyCredentials credentials, bool sendEmail, bool sendPhone, string custIdent)
        {

            string verifiedInsertTime;
            string fname = credentials.FirstName;
            string lastname = credentials.LastName;
            string email = credentials.Email;
            decimal amount = 0;
            int rowsAffected = 0;
            int rpidtest = 0;
            var dateTime = DateTime.Now;
            // The creation time goes to the database as a string in the current culture's format,
            // so the database parses it under its own date settings.
            verifiedInsertTime = dateTime.ToString();

            if (sendEmail)
            {
                rpidtest = GetRPidByEmail(connectionString, credentials);
            }
            if (sendPhone && rpidtest == 0)
            {
                rpidtest = GetRPidByPhone(connectionString, credentials);
            }
            if (rpidtest == 0)
            {
                rpidtest = GetResPartyIdByCredentials(connectionString, credentials);
            }

            // Contact details are written for whatever id the lookups produced, before any code
            // has been verified.
            if (credentials.Email != null)
            {
                SetEmailForResParty(connectionString, rpidtest, credentials.Email);
            }
            if (credentials.Phone != null)
            {
                SetPhoneForResParty(connectionString, rpidtest, credentials.Phone);
                GetE164Phone(connectionString, credentials.Phone);
            }
            // A zero amount leaves amount at 0; any other value is stored as given.
            if (credentials.LastPaymentAmount != 0)
            {
                amount = credentials.LastPaymentAmount;
            }
            // Runs after the lookups and before the insert, so the new row becomes the only open
            // one for this email, or for the phone when the email is null.
            ExpireUnverifiedRequestRP(connectionString, credentials.Email, credentials.Phone);
            int passwordInt;
            using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                var randomBytes = new byte[4];
                random.GetBytes(randomBytes);
                // ToUInt32 gives 0 to 4294967295. Modulo 899999 maps that to 0 to 899998, and
                // adding 100000 gives 100000 to 999998, always six digits. Example: bytes reading
                // as 1234567890 give 1234567890 % 899999 = 669261, so the code is 769261.
                passwordInt = 100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999);
            }
            using (var conn = new SqlConnection(connectionString))
            {
                using (
                    var cmd =
                        new SqlCommand(
                            @"Insert into dbo.UnverifiedPortalRegistrations (urFirstName, urLastName, urPatientBirthDate, urEmail, urPhone, urLastPayment, urNextAppointment, urValidationCode, urDateTimeCreated, urDateTimeVerified, urExpired) values (@First, @Last, @Birthday, @Email, @Phone, @Payment, @Appointment, @Validation, @Created, null, 0 )",
                            conn))
                {
                    cmd.Parameters.AddWithValue("@First", fname);
                    cmd.Parameters.AddWithValue("@Last", lastname);
                    cmd.Parameters.AddWithValue("@Birthday", credentials.PatientBirthday);
                    cmd.Parameters.AddWithValue("@Email", email);
                    cmd.Parameters.AddWithValue("@Phone", credentials.Phone);
                    cmd.Parameters.AddWithValue("@Payment", amount);
                    // DateTime.MinValue prints as 1/1/0001 under en-US short-date formatting. In
                    // that case the column is stored as NULL, which WebPortalGetInfoVerifyTable
                    // later skips when reading.
                    if (credentials.NextAppointmentDate.ToShortDateString() != "1/1/0001")
                    {
                        cmd.Parameters.AddWithValue("@Appointment", credentials.NextAppointmentDate);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@Appointment", DBNull.Value);
                    }
                    cmd.Parameters.AddWithValue("@Validation", passwordInt);
                    cmd.Parameters.AddWithValue("@Created", verifiedInsertTime);

                    conn.Open();
                    rowsAffected = cmd.ExecuteNonQuery();
                    string practiceName = null;
                    // Reuses the open connection. Only the first SystemInfo row is read, and a
                    // NULL or missing value leaves practiceName null for the default below.
                    using (var nameCmd = new SqlCommand { Connection = conn, CommandText = "SELECT TOP 1 syPracticeName FROM SystemInfo" })
                    {
                        var nameResult = nameCmd.ExecuteScalar();
                        if (nameResult != null && nameResult != DBNull.Value)
                        {
                            practiceName = nameResult.ToString();
                        }
                    }

                    if (string.IsNullOrWhiteSpace(practiceName))
                    {
                        practiceName = "Orthodontic"; // Default if not set
                    }

                    // The page name and the query string custident and code are appended to Uri as
                    // is. Example: custIdent abc and code 769261 give
                    // RegistrationVerify.aspx?custident=abc&code=769261 after Uri, and the next
                    // line adds &email= and the address when an email exists.
                    string result = credentials.Uri + "RegistrationVerify.aspx" + "?custident=" + custIdent + "&code=" + passwordInt;
                    if (credentials.Email != null) {result = credentials.Uri + "RegistrationVerify.aspx" + "?custident=" + custIdent + "&code=" + passwordInt + "&email=" + credentials.Email;}
                    string smsContent = String.Format("{0} Web Portal registration code: {1}", practiceName, passwordInt);
                    // The HTML body carries both the code and the link, so a reader can follow the
                    // link or type the code.
                    string emailContent = "<html><body>" + String.Format("This message is in regards to a registration request. <br/> Click <a href='{1}'>here</a> to enter your email and/or cell phone with the following registration code {0}", passwordInt, result) + "</body></html>";
                    string emailSubj = practiceName + " Web Portal Account Validation";
                    // Closed before messaging, because the phone, office and email lookups below
                    // open connections of their own.
                    conn.Close();

                    var formattedNumber = "";
                    // SendSMS adds +1 after stripping, so the E.164 number from the database goes
                    // through that step as well.
                    if (credentials.Phone != null) { formattedNumber = GetE164Phone(connectionString, credentials.Phone);}
                    const string From = SmsFrom;
                    string MessageToSend = smsContent;
                    string office = GetOfficePhoneByPatient(connectionString, credentials);
                    // sendPhone texts when a phone exists, and sendEmail emails when an email
                    // exists. When neither flag is set, both channels are used for whatever
                    // contact data is present.
                    if (sendPhone && credentials.Phone != null)
                    {SendSMS(From, formattedNumber, MessageToSend);}
                    if (sendEmail)
                    {
                        // The office email becomes the From address, or the fallback sender when
                        // it is empty.
                        string officeEmail = GetOfficeEmailByPatient(connectionString, credentials);
                        if (credentials.Email != null) { SendEmail(credentials.Email, officeEmail, emailSubj, emailContent, true);}
                    }
                    if (!sendEmail && !sendPhone)
                    {
                        if (credentials.Phone != null) { SendSMS(From, formattedNumber, MessageToSend);}
                        string officeEmail = GetOfficeEmailByPatient(connectionString, credentials);
                        if (credentials.Email != null){SendEmail(credentials.Email, officeEmail, emailSubj, emailContent, true);}
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// A nonzero payment amount, or a next-appointment date later than 24 hours ago, sends the
        /// request through the full credential check. Otherwise it matches on name, birthday and a
        /// contact email or phone. Example: NextAppointmentDate left at DateTime.MinValue with
        /// payment 0 takes the email/phone path.
        /// </summary>
        public static int GetResPartyIdByEmailPhoneCredentials(string connectionString, ResponsiblePartyCredentials credentials)
        {
            if (credentials.LastPaymentAmount != 0 || credentials.NextAppointmentDate > DateTime.Now.AddDays(-1))
            {
                return GetResPartyIdByCredentials(connectionString, credentials); 
            }
            return GetValidateResposiblePartyByEmailPhone(connectionString, credentials).RpId;
        }

        /// <summary>
        /// A contact row may match either the email on cdDescr or the E.164 phone on cdDescrE164. A
        /// null phone is sent as an empty string. Name and a linked patient's birth date must match
        /// as well.
        /// </summary>
        public static ResponsiblePartyValidationResponse GetValidateResposiblePartyByEmailPhone(string connectionString, ResponsiblePartyCredentials credentials)
        {
            var e164phone = "";
            if (credentials.Phone != null)
            {
                e164phone = GetE164Phone(connectionString, credentials.Phone);
            }
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"
                                            SELECT DISTINCT rpid, rpEmail, rpPhone, rpWorkPhone, rpCellPhone
                                            FROM   dbo.ResParty
                                                  INNER JOIN dbo.Patient2ResParty
                                                     ON prcRPid = rpid
                                                   INNER JOIN dbo.Patient
                                                     ON prcPAid = paid                             
                                                    Inner join dbo.ContactDetail
                                                     on cdRPid = rpid                          
                                               WHERE paBirthDate = @PatientBirthday
                                                        and rpFirstName = @First
                                                         and rpLastName = @Last
                                                          AND (cdDescr = @Email or cdDescrE164 = @phone)", conn))
                {
                    cmd.Parameters.AddWithValue("@PatientBirthday", credentials.PatientBirthday);
                    cmd.Parameters.AddWithValue("@Email", credentials.Email);
                    cmd.Parameters.AddWithValue("@phone", e164phone);
                    cmd.Parameters.AddWithValue("@First", credentials.FirstName);
                    cmd.Parameters.AddWithValue("@Last", credentials.LastName);
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        response.RpId = reader.GetInt32(0);
                        response.EmailAddress = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                        // Phone again comes from rpCellPhone, column 4, not from the ContactDetail
                        // row that matched.
                        response.Phone = reader.IsDBNull(4) ? string.Empty : reader.GetString(4);
                    }

                    conn.Close();
                    return response;
                }
            }
        }
        
        /// <summary>
        /// True when information_schema.tables lists a table or view of this name in the connected
        /// database, in any schema.
        /// </summary>
        public static bool FindTableInDatabase(string connectionString, string tableName)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"
                                            SELECT * FROM information_schema.tables where TABLE_NAME = @Table", conn))
                {
                    cmd.Parameters.AddWithValue("@Table", tableName);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyValidationResponse();
                    if (reader.Read())
                    {
                        return reader.HasRows;
                    }

                    conn.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads the newest open registration for the email, mapping columns 1 to 7 by position:
        /// names, birth date, email, phone, last payment and next appointment. The phone argument
        /// is not used. Every matching row is selected, but only the first is read.
        /// </summary>
        public static ResponsiblePartyCredentials WebPortalGetInfoVerifyTable(string connectionString,string email, string phone)
        {
                using (var conn = new SqlConnection(connectionString))
                {
                    using (var cmd =
                    new SqlCommand(
                        @"
                                            select * from dbo.UnverifiedPortalRegistrations where urDateTimeVerified is null and urExpired = 0 and urEmail = @Email order by urDateTimeCreated desc",
                        conn))
                    {
                        cmd.Parameters.AddWithValue("@Email", email);

                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        var response = new ResponsiblePartyCredentials();
                        if (reader.Read())
                        {
                            response.FirstName = reader.GetString(1);
                            response.LastName = reader.GetString(2);
                            response.PatientBirthday = reader.GetDateTime(3);
                            response.Email = reader.GetString(4);
                            response.Phone = reader.GetString(5);
                            response.LastPaymentAmount = reader.GetDecimal(6);
                            // The appointment column may be NULL; NextAppointmentDate then keeps
                            // its default.
                            if(!reader.IsDBNull(7))response.NextAppointmentDate = reader.GetDateTime(7);
                            return response;
                        }
                        conn.Close();
                        return response;
                    }
                }
        }

        /// <summary>
        /// Same mapping as WebPortalGetInfoVerifyTable, limited to the top row.
        /// SetPasswordByEmailUnverified uses this to rebuild the stored credentials.
        /// </summary>
        public static ResponsiblePartyCredentials WebPortalGetInfoVerifyTableByEmail(string connectionString, string email)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd =
                    new SqlCommand(
                        @"
                                            select top 1 * from dbo.UnverifiedPortalRegistrations where urDateTimeVerified is null and urExpired = 0 and  urEmail = @Email order by urDateTimeCreated desc",
                        conn))
                {
                    cmd.Parameters.AddWithValue("@Email", email);

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var response = new ResponsiblePartyCredentials();
                    if (reader.Read())
                    {
                        response.FirstName = reader.GetString(1);
                        response.LastName = reader.GetString(2);
                        response.PatientBirthday = reader.GetDateTime(3);
                        response.Email = reader.GetString(4);
                        response.Phone = reader.GetString(5);
                        response.LastPaymentAmount = reader.GetDecimal(6);
                        if(!reader.IsDBNull(7))response.NextAppointmentDate = reader.GetDateTime(7);
                        return response;
                    }
                    conn.Close();
                    return response;
                }
            }
        }

        /// <summary>
        /// Loads database settings.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>The database settings</returns>
        public static DatabaseSettings LoadDatabaseSettings(string connectionString)
        {
            // A fresh DatabaseSettings is the fallback. It is returned when SystemInfo has no row
            // and kept when the stored value is blank.
            var settings = new DatabaseSettings();
            using (var conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand { Connection = conn, CommandText = "SELECT syDatabaseSettings FROM SystemInfo" };
                conn.Open();
                string settingsString;
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // Returning here still disposes the reader and the connection through the
                    // using blocks.
                    if (!reader.Read()) return settings;
                    settingsString = reader["syDatabaseSettings"] == DBNull.Value
                        ? string.Empty : reader["syDatabaseSettings"].ToString();
                }

                // Any exception from deserializing or from the follow-up queries is swallowed, so
                // callers get the settings object as assigned up to that point.
                try
                {
                    if (!string.IsNullOrWhiteSpace(settingsString))
                    {
                        // A null result makes the method return null, since the checks below are
                        // skipped and settings is returned as is.
                        settings = Serialization.DataContractDeSerialize<DatabaseSettings>(settingsString);
                        if (settings != null)
                        {
                        	// Both values come from their own tables over separate connections and
                        	// replace whatever the serialized settings held.
                        	settings.IsPatientRewardsEnabled = IsPatientRewardsEnabled(connectionString);
                        	settings.PatientRewardLabel = GetPatientRewardsLabel(connectionString);
                            
                            if(settings.CreditCardPostingAccountId > 0)
                            {
                                // Reuses cmd on the still-open connection after the first reader
                                // is disposed. When the configured account exists with the account
                                // type named in the query, the id is reset to 0. ExecuteScalar
                                // returns null only when no row matches, so any other account id
                                // is kept.
                                cmd.CommandText = "SELECT tacid FROM TranzactionAccount WHERE tacAccountType = 'VancoCreditCardAccount' AND tacid = @accountId";
                                cmd.Parameters.AddWithValue("@accountId", settings.CreditCardPostingAccountId);
                                if (cmd.ExecuteScalar() != null)
                                {
                                    settings.CreditCardPostingAccountId = 0;
                                }
                            }

                        }
                    }
                }
                catch
                {
                    /* Ignore  */
                }
            }
            return settings;
        }

        private static string GetPatientRewardsLabel(string connectionString)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                // The setting type id is the PatientRewardPointLabel enum value, written into the
                // SQL as an integer.
                SqlCommand cmd = new SqlCommand { Connection = conn, CommandText = "SELECT pwsValue FROM PatientRewardSetting WHERE pwsPWSTid = " + (int)PatientRewardSettingType.PatientRewardPointLabel };
                conn.Open();
                var defaultValue = new PatientRewardSettings().PatientRewardPointLabel;
                string pointLabel = string.Empty;

                var pointString = cmd.ExecuteScalar();
                if (pointString != null && pointString != DBNull.Value)
                    pointLabel = pointString.ToString();

                // A missing, NULL or blank value falls back to the label a new
                // PatientRewardSettings carries.
                return string.IsNullOrWhiteSpace(pointLabel) ? defaultValue : pointLabel;

            }
        }

        private static bool IsPatientRewardsEnabled(string connectionString)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand { Connection = conn, CommandText = "SELECT syPatientRewardsEnabled FROM SystemInfo" };
                conn.Open();
                var isEnabled = cmd.ExecuteScalar();
                // Only a bool true counts. NULL comes back as DBNull and no row as null, and both
                // give false.
                return (isEnabled is bool) && (bool) isEnabled;
            }
        }

        public static bool SendSMS(string msFrom, string msTo, string message)
        {
            const string Sid = "TWILIO_ACCOUNT_SID";
            const string Token = "TWILIO_AUTH_TOKEN";
            // The destination is stripped by ToStrippedPhoneNumber, then given a +1 prefix.
            msTo = msTo.ToStrippedPhoneNumber();
            msTo = "+1" + msTo;
            var twiliorest = new TwilioRestClient(Sid, Token);
            // The API result is not inspected: the method returns true once SendMessage returns,
            // and any exception reaches the caller, unlike SendEmail.
            twiliorest.SendMessage(msFrom, msTo, message);

            return true;
        }

        /// <summary>
        /// Sends one message using the SMTP settings held by OurBaseService. Any exception, from
        /// building an address to sending, is logged and swallowed, so callers never see a failure.
        /// </summary>
        public static void SendEmail(
            string toEmail,
            string fromEmail,
            string subject,
            string body,
            bool isHtml)
        {
            try
            {
            string smtpAddress = OurBaseService.SmtpAddress;
            int smtpPort = OurBaseService.SmtpPort;
            bool smtpEnableSsl = OurBaseService.SmtpEnableSsl;
            bool smtpUseDefaultCredentials = OurBaseService.SmtpUseDefaultCredentials;
            string smtpUsername = OurBaseService.SmtpUsername;
            string smtpPassword = OurBaseService.SmtpPassword;
            string smtpSenderEmailAddress = OurBaseService.SmtpSenderEmailAddress;


            // An empty sender, such as the empty string GetOfficeEmailByPatient returns on no
            // match, is replaced by a fixed no-reply address.
            if(!fromEmail.HasContent()) { fromEmail = "noreply@mailer.example"; }

            // Installs a certificate callback only when none is set. It accepts a certificate only
            // when there are no policy errors, and, being process-wide, it also governs every
            // later TLS connection made through ServicePointManager.
            if (ServicePointManager.ServerCertificateValidationCallback == null)
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    (sender1, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            }

            MailMessage mail = new MailMessage();

            SmtpClient smtp = new SmtpClient(smtpAddress,smtpPort)
                                  {
                                      EnableSsl = smtpEnableSsl,
                                      UseDefaultCredentials = smtpUseDefaultCredentials
                                  };
            // Explicit credentials are used only when default credentials are turned off.
            if (!smtpUseDefaultCredentials)
            {
                smtp.Credentials = new NetworkCredential(smtpUsername, smtpPassword);
            }

            mail.From = new MailAddress(fromEmail);
            mail.IsBodyHtml = isHtml;
            mail.To.Add(toEmail);
            mail.Subject = subject;
            mail.Body = body;
            // A configured sender address is added as Sender, separate from the From address.
            if (!string.IsNullOrWhiteSpace(smtpSenderEmailAddress))
            {
                mail.Sender = new MailAddress(smtpSenderEmailAddress);
            }

            smtp.Send(mail);
            }
            catch (Exception ex)
            {
                // The error is written to the server log under the CentralServer event source and
                // goes no further.
                GlobalLoggerServer.WriteLog(ex, EventLogEntryType.Error, DorvolorServerEventSource.CentralServer);
            }
        }

        /// <summary>
        /// Sets the email for res party.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="resPartyId">The res party id.</param>
        /// <param name="emailAddress">The email address.</param>
        public static void SetEmailForResParty(string connectionString, int resPartyId, string emailAddress)
        {
            // Blank or null addresses are ignored. When the function reports no email contact for
            // this party, one ContactDetail row is inserted for each ContactCategory of the email
            // subtype, with email reminders on and phone and SMS reminders off. Otherwise cdDescr
            // is overwritten on the party's existing rows of that subtype.
            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                return;
            }

            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"IF [dbo].[Fn_getrespartycontactdetail](@rpid, @csid) IS NULL 
	                                                INSERT INTO ContactDetail
		                                                (cdDescr,
		                                                 cdCTid,
		                                                 cdRPid,
		                                                 cdReminderPhone,
		                                                 cdReminderEmail,
		                                                 cdReminderSms)
	                                                SELECT @emailAddress,
		                                                   ctid,
		                                                   @rpid,
		                                                   0,
		                                                   1,
		                                                   0
	                                                FROM   ContactCategory
	                                                WHERE  ctCSid = @csid 
                                                ELSE
	                                                UPDATE ContactDetail
	                                                SET    cdDescr = @emailAddress
	                                                FROM   ContactDetail
		                                                   INNER JOIN ContactCategory
			                                                 ON cdCTid = ctid
	                                                WHERE  ctCSid = @csid
		                                                   AND cdRPid = @rpid ", conn))
                {
                    cmd.Parameters.AddWithValue("@csid", (int)ContactSubType.Email);
                    cmd.Parameters.AddWithValue("@rpid", resPartyId);
                    cmd.Parameters.AddWithValue("@emailAddress", emailAddress);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static void SetNewEmailForResParty(string connectionString, int resPartyId, string emailAddress)
        {
            // Runs the same statement and parameters as SetEmailForResParty.
            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                return;
            }

            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"IF [dbo].[Fn_getrespartycontactdetail](@rpid, @csid) IS NULL 
	                                                INSERT INTO ContactDetail
		                                                (cdDescr,
		                                                 cdCTid,
		                                                 cdRPid,
		                                                 cdReminderPhone,
		                                                 cdReminderEmail,
		                                                 cdReminderSms)
	                                                SELECT @emailAddress,
		                                                   ctid,
		                                                   @rpid,
		                                                   0,
		                                                   1,
		                                                   0
	                                                FROM   ContactCategory
	                                                WHERE  ctCSid = @csid 
                                                ELSE
	                                                UPDATE ContactDetail
	                                                SET    cdDescr = @emailAddress
	                                                FROM   ContactDetail
		                                                   INNER JOIN ContactCategory
			                                                 ON cdCTid = ctid
	                                                WHERE  ctCSid = @csid
		                                                   AND cdRPid = @rpid ", conn))
                {
                    cmd.Parameters.AddWithValue("@csid", (int)ContactSubType.Email);
                    cmd.Parameters.AddWithValue("@rpid", resPartyId);
                    cmd.Parameters.AddWithValue("@emailAddress", emailAddress);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sets the phone for res party.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="resPartyId">The res party id.</param>
        /// <param name="phone">The phone number.</param>
        public static void SetPhoneForResParty(string connectionString, int resPartyId, string phone)
        {
            // Same insert-or-update pattern as the email version, using the HomePhone subtype,
            // with phone reminders on and email and SMS reminders off. The phone is stored as
            // given, not in E.164 form.
            if (string.IsNullOrWhiteSpace(phone))
            {
                return;
            }

            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"IF [dbo].[Fn_getrespartycontactdetail](@rpid, @csid) IS NULL 
	                                                INSERT INTO ContactDetail
		                                                (cdDescr,
		                                                 cdCTid,
		                                                 cdRPid,
		                                                 cdReminderPhone,
		                                                 cdReminderEmail,
		                                                 cdReminderSms)
	                                                SELECT @phone,
		                                                   ctid,
		                                                   @rpid,
		                                                   1,
		                                                   0,
		                                                   0
	                                                FROM   ContactCategory
	                                                WHERE  ctCSid = @csid 
                                                ELSE
Update ContactDetail SET    cdDescr = @phone FROM ContactDetail INNER JOIN ContactCategory ON cdCTid = ctid WHERE ctCSid = @csid AND cdRPid = @rpid ", conn))
                {
                    cmd.Parameters.AddWithValue("@csid", (int)ContactSubType.HomePhone);
                    cmd.Parameters.AddWithValue("@rpid", resPartyId);
                    cmd.Parameters.AddWithValue("@phone", phone);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static void SetNewPhoneForResParty(string connectionString, int resPartyId, string phone)
        {
            // Runs the same statement and parameters as SetPhoneForResParty.
            if (string.IsNullOrWhiteSpace(phone))
            {
                return;
            }

            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"IF [dbo].[Fn_getrespartycontactdetail](@rpid, @csid) IS NULL 
	                                                INSERT INTO ContactDetail
		                                                (cdDescr,
		                                                 cdCTid,
		                                                 cdRPid,
		                                                 cdReminderPhone,
		                                                 cdReminderEmail,
		                                                 cdReminderSms)
	                                                SELECT @phone,
		                                                   ctid,
		                                                   @rpid,
		                                                   1,
		                                                   0,
		                                                   0
	                                                FROM   ContactCategory
	                                                WHERE  ctCSid = @csid 
                                                ELSE
	                                                UPDATE ContactDetail
	                                                SET    cdDescr = @phone
	                                                FROM   ContactDetail
		                                                   INNER JOIN ContactCategory
			                                                 ON cdCTid = ctid
	                                                WHERE  ctCSid = @csid
		                                                   AND cdRPid = @rpid ", conn))
                {
                    cmd.Parameters.AddWithValue("@csid", (int)ContactSubType.HomePhone);
                    cmd.Parameters.AddWithValue("@rpid", resPartyId);
                    cmd.Parameters.AddWithValue("@phone", phone);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sets the password of the Professional with the given id.  The
        /// password is encrypted using CommonServerHelpers.Encrypt()
        /// </summary>
        /// <param name="connectionString">The connection string to the database</param>
        /// <param name="professionalId">ID of Professional to update</param>
        /// <param name="password">Professional's new password</param>
        public static void SetPasswordProfessional(string connectionString, int professionalId, string password)
        {
            // Only the row with the matching pfid changes; an id that matches no row changes
            // nothing and raises no error.
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"UPDATE Professional SET pfPassword = @password WHERE pfid = @pfid", conn))
                {
                    cmd.Parameters.AddWithValue("@pfid", professionalId);
                    cmd.Parameters.AddWithValue("@password", Encrypt(password));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sets the password of the ResParty with the given id.  The
        /// password is encrypted using CommonServerHelpers.Encrypt()
        /// </summary>
        /// <param name="connectionString">The connection string to the database</param>
        /// <param name="resPartyId">ID of ResParty to update</param>
        /// <param name="password">ResParty's new password</param>
        public static void SetPasswordResParty(string connectionString, int resPartyId, string password)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                // Only the row with the matching rpid changes; an id that matches no row, such as
                // 0, changes nothing.
                using (var cmd = new SqlCommand(@"UPDATE ResParty SET rpPassword = @password WHERE rpid = @rpid", conn))
                {
                    cmd.Parameters.AddWithValue("@rpid", resPartyId);
                    cmd.Parameters.AddWithValue("@password", Encrypt(password));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
     
        /// <summary>
        /// Encrypts text with a key derived from the encryption seed.
        /// </summary>
        /// <param name="text">Text to be encrypted</param>
        /// <returns>Encrypted string</returns>
        public static string Encrypt(string text)
        {
            // Null and empty text both encrypt as the empty string, so a Base64 value is always
            // returned.
            if (string.IsNullOrEmpty(text)) text = string.Empty;
            var toEncryptArray = System.Text.Encoding.UTF8.GetBytes(text);
            // The key is the MD5Hash of the seed constant, so every value encrypted here shares
            // one key. Base64 turns the bytes into text for the password columns.
            byte[] resultArray = Encryption.Encrypt(Encryption.MD5Hash(EncryptionSeed), toEncryptArray);
            return Convert.ToBase64String(resultArray);
        }

        #endregion

        #region Private Static Fields

        /// <summary>
        /// Changing this value changes the key, so passwords stored earlier would no longer match
        /// new encryptions of the same text.
        /// </summary>
        private const int EncryptionSeed = 6969;

        /// <summary>
        /// Built once in the static constructor and handed out by ServiceBindingInterServer.
        /// </summary>
        private static readonly OurNetTcpBinding _serviceBindingInterServer;

        #endregion
    }

    #endregion
}
