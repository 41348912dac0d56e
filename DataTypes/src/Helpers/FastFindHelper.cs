/*
 * Turns a quick-search string into SQL for several record types, and supplies the field lists and
 * row captions used around that search. ConvertSearchParametersToQueryItems reads the string and
 * the chosen search fields into an ordered list of FastFindQueryItem entries. Each entry holds a
 * field name, a search value and an operator that joins it to the next entry. GetSqlCommand writes
 * that list into a parenthesized condition appended to the caller's SELECT text, passes every
 * value as a numbered parameter, and adds fixed filters that depend on the selection type. Entries
 * whose value is null stay in the list but produce no SQL. The other methods give the patient
 * search fields, their default on/off state, the default result columns per selection type and the
 * caption for a result row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.Helpers
{
    /// <summary>
    /// Stateless: every member is static and works only on its arguments, so the methods can be
    /// called in any order.
    /// </summary>
    public class FastFindHelper
    {
        /// <summary>
        /// Builds the query items for one search. Three paths are tried in turn: a reward card
        /// swipe, a first/last name split on the delimiter, and a general pass that makes one
        /// OR-joined item per search field. The order of the returned list matters, because
        /// GetSqlCommand writes the items left to right and each item's operator joins it to the
        /// next item written.
        /// </summary>
        public static List<FastFindQueryItem> ConvertSearchParametersToQueryItems(string searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, string searchDelimiter)
        {
            var queryItems = new List<FastFindQueryItem>();

            // A patient search whose text passes IsRewardCardTrackData ignores every search field.
            // It matches the parsed card value against prcDescr and requires prcInactive to be 0.
            if (searchType == ReportTableType.Patient && !String.IsNullOrWhiteSpace(searchString) && searchString.IsRewardCardTrackData())
            {
                queryItems.Add(new FastFindQueryItem("prcDescr", searchString.ParseRewardCardTrackData(), "AND"));
                // The 0 is an Int32, so GetSqlCommand writes this item as prcInactive = @commandN
                // with an Int parameter rather than a LIKE.
                queryItems.Add(new FastFindQueryItem("prcInactive", 0));
                return queryItems;
            }

            // The name split applies only to person-like search types. The text must contain the
            // delimiter, no '@' and no digit, so emails, phone numbers and codes fall through to
            // the general pass.
            if ((searchType == ReportTableType.Patient || searchType == ReportTableType.ResponsibleParty || searchType == ReportTableType.Professional || searchType == ReportTableType.Operator ||
                searchType == ReportTableType.PatientResParty || searchType == ReportTableType.Contract || searchType == ReportTableType.PatientProfessional || searchType == ReportTableType.PatientResPartyProfessional) &&
                searchString.Contains(searchDelimiter) && !searchString.Contains("@") && !searchString.HasNumber())
            {
                // Only the first delimiter splits the text: with a comma delimiter, "a,b,c" gives
                // "a" before the split and "b,c" after it.
                var delimiterIndex = searchString.IndexOf(searchDelimiter);
                if (searchType == ReportTableType.ResponsibleParty)
                {
                    // Each half gets only a trailing %, so it matches names that start with it.
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.ResPartyFirstName.ToFieldMapping(), searchString.Substring(0, delimiterIndex) + "%", "AND"));
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.ResPartyLastName.ToFieldMapping(), searchString.Substring(delimiterIndex + 1) + "%"));
                }
                else if (searchType == ReportTableType.Professional)
                {
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.ProfessionalFirstName.ToFieldMapping(), searchString.Substring(0, delimiterIndex) + "%", "AND"));
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.ProfessionalLastName.ToFieldMapping(), searchString.Substring(delimiterIndex + 1) + "%"));
                }
                else if (searchType == ReportTableType.Operator)
                {
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.OperatorFirstName.ToFieldMapping(), searchString.Substring(0, delimiterIndex) + "%", "AND"));
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.OperatorLastName.ToFieldMapping(), searchString.Substring(delimiterIndex + 1) + "%"));
                }
                else
                {
                    // For patient-based types the text before the delimiter is the last name. With
                    // delimiter ',' and "smi,jo" the four items read: last LIKE 'smi%' AND first
                    // LIKE 'jo%' OR last LIKE 'smi%' AND nick LIKE 'jo%'. SQL binds AND before OR,
                    // so a match on either the first name or the nickname is enough.
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.PatientLastName.ToFieldMapping(), searchString.Substring(0, delimiterIndex) + "%", "AND"));
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.PatientFirstName.ToFieldMapping(), searchString.Substring(delimiterIndex + 1) + "%", "OR"));
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.PatientLastName.ToFieldMapping(), searchString.Substring(0, delimiterIndex) + "%", "AND"));
                    queryItems.Add(new FastFindQueryItem(FastFindParameter.PatientNickName.ToFieldMapping(), searchString.Substring(delimiterIndex + 1) + "%"));
                }

                // Every other selected field is added with a null value, for which GetSqlCommand
                // writes no SQL. The Find check stops a field already used by the name items from
                // being added a second time.
                foreach (var parameter in searchParameters)
                {
                    var fieldName = parameter.ToFieldMapping();
                    if (queryItems.Find(p => p.FieldName == fieldName) == null)
                    {
                        queryItems.Add(new FastFindQueryItem(fieldName, null));
                    }
                }

                return queryItems;
            }

            // For patient-based types, choosing both responsible-party name fields is replaced by
            // the single full-name field. The caller's searchParameters list is changed in place,
            // and the full-name field goes to its end.
            if (searchType == ReportTableType.Patient || searchType == ReportTableType.PatientResParty || searchType == ReportTableType.Contract
                || searchType == ReportTableType.PatientProfessional || searchType == ReportTableType.PatientResPartyProfessional)
            {
                var hasFirstNameField = searchParameters.Contains(FastFindParameter.ResPartyFirstName);
                var hasLastNameField = searchParameters.Contains(FastFindParameter.ResPartyLastName);

                if (hasFirstNameField && hasLastNameField)
                {
                    searchParameters.Remove(FastFindParameter.ResPartyFirstName);
                    searchParameters.Remove(FastFindParameter.ResPartyLastName);
                    searchParameters.Add(FastFindParameter.ResPartyFullName);
                }
            }

            // General pass: one item per field, in the list's order, each joined to the next by
            // OR.
            foreach (var parameter in searchParameters)
            {
                var fieldName = parameter.ToFieldMapping();

                string searchTerm;
                if ((parameter == FastFindParameter.PatientPhoneNumber || parameter == FastFindParameter.ResPartyPhoneNumber || parameter == FastFindParameter.ProfessionalPhoneNumber))
                {
                    // A phone value needs at least 7 digits and no letters. The term drops spaces,
                    // parentheses and hyphens, the same characters GetSqlCommand strips from
                    // stored numbers: "(555) 123-4567" becomes "%5551234567%".
                    if (searchString.NumeralCount() >= 7 && !searchString.HasLetter())
                    {
                        searchTerm = "%" + searchString.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "") + "%";
                    }
                    else
                    {
                        // A null term keeps the field in the list but out of the SQL, so text that
                        // cannot be a phone number does not search phone fields.
                        searchTerm = null;
                    }
                }
                else if ((parameter == FastFindParameter.PatientEmailAddress ||
                    parameter == FastFindParameter.ResPartyEmailAddress ||
                    parameter == FastFindParameter.ProfessionalEmailAddress))
                {
                    // Email fields are searched only when the text has both an '@' and a letter;
                    // otherwise they get a null term like phone fields.
                    if (searchString.Contains("@") && searchString.HasLetter())
                    {
                        searchTerm = "%" + searchString + "%";
                    }
                    else
                    {
                        searchTerm = null;
                    }
                }
                else if (parameter == FastFindParameter.PatientSsn)
                {
                    // Hyphens are removed to match GetSqlCommand, which strips them from
                    // paSocialSecurity before comparing: "12-34" becomes "%1234%".
                    searchTerm = "%" + searchString.Replace("-", "") + "%";
                }
                else if (parameter == FastFindParameter.PatientPrimaryCodeExact)
                {
                    // No % is added, so the generic LIKE written for this field matches only the
                    // whole stored value, apart from any wildcard characters in the text itself.
                    searchTerm = searchString;
                }
                else
                {
                    searchTerm = "%" + searchString + "%";
                }

                queryItems.Add(new FastFindQueryItem(fieldName, searchTerm, "OR"));
            }

            // The operator is cleared on the last item that has a value, so the group does not end
            // with a dangling OR. Null items after it are skipped by GetSqlCommand and do not
            // matter. When every value is null nothing is cleared, and GetSqlCommand writes 1 = 0.
            // An empty searchParameters list returns an empty list.
            var lastQueryItem = queryItems.LastOrDefault(qi => qi.SearchObject != null);
            if (lastQueryItem != null)
            {
                lastQueryItem.ItemOperator = null;
            }

            return queryItems;
        }

        public static SqlCommand GetSqlCommand(ReportTableType searchType, ReportTableType selectionType, List<FastFindQueryItem> queryItems, string sql, int professionalFilterId, List<int> statusFilterIds)
        {
            var command = new SqlCommand();

            if (queryItems != null && queryItems.Count > 0)
            {
                // Any occurrence of WHERE, in any letter case, is taken as an existing WHERE
                // clause, so the group is joined with AND. Otherwise the group opens the WHERE
                // clause.
                if (sql.ToUpper().Contains("WHERE"))
                {
                    sql += " AND (";
                }
                else
                {
                    sql += " WHERE (";
                }

                var paramCount = 1;
                foreach (var searchItem in queryItems)
                {
                    // Null-valued items are the placeholders from
                    // ConvertSearchParametersToQueryItems. apStatus items are held back for a
                    // separate AND group written after this one.
                    if (searchItem.SearchObject == null || searchItem.FieldName == "apStatus")
                    {
                        continue;
                    }
                    else if (searchItem.FieldName == "paSocialSecurity")
                    {
                        // The stored value loses its hyphens before the LIKE, so it compares with
                        // the hyphen-free term built for PatientSsn.
                        sql += @"REPLACE(paSocialSecurity, '-', '') LIKE @command" + paramCount + searchItem.ItemOperatorWithSpacing;
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                        paramCount++;
                    }
                    else if (searchItem.FieldName == "paPhone")
                    {
                        // Phone numbers live in ContactDetail rows linked by cdPAid. The column is
                        // stripped of '-', ' ', '(' and ')' so it compares with the digits-only
                        // search term.
                        sql += @"paid IN (SELECT cdPAid FROM ContactDetail
                                   WHERE cdPAid IS NOT NULL AND REPLACE(REPLACE(REPLACE(REPLACE(cdDescr, '-', ''), ' ', ''), '(', ''), ')', '') LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                        paramCount++;
                    }
                    else if (searchItem.FieldName == "paEmail")
                    {
                        sql += @"paid IN (SELECT cdPAid FROM ContactDetail
                                   WHERE cdPAid IS NOT NULL AND cdDescr LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                        paramCount++;
                    }
                    else if (searchItem.FieldName == "rpPhone")
                    {
                        // For patient-based results, the responsible party's numbers are reached
                        // through Patient2ResParty, so the condition selects patients by paid. For
                        // other search types it selects responsible parties by rpid directly.
                        if (searchType == ReportTableType.Patient || searchType == ReportTableType.PatientProfessional)
                        {
                            sql += @"paid IN (SELECT prcPAid FROM Patient2ResParty LEFT OUTER JOIN 
                                   ContactDetail ON prcRPid IS NOT NULL AND cdRPid IS NOT NULL AND prcRPid = cdRPid
                                   WHERE REPLACE(REPLACE(REPLACE(REPLACE(cdDescr, '-', ''), ' ', ''), '(', ''), ')', '') LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                            command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                            paramCount++;
                        }
                        else
                        {
                            sql += @"rpid IN (SELECT cdRPid FROM ContactDetail
                                   WHERE cdRPid IS NOT NULL AND REPLACE(REPLACE(REPLACE(REPLACE(cdDescr, '-', ''), ' ', ''), '(', ''), ')', '') LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                            command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                            paramCount++;
                        }
                    }
                    else if ((searchItem.FieldName == "rpFirstName" || searchItem.FieldName == "rpLastName") &&
                        (searchType == ReportTableType.Patient || searchType == ReportTableType.PatientProfessional))
                    {
                        // FieldName is written into the text as a column name qualified by
                        // ResParty. For other search types these two fields fall to the generic
                        // branch and compare the column directly.
                        sql += @"paid IN (SELECT prcPAid FROM Patient2ResParty LEFT OUTER JOIN 
                                   ResParty ON prcRPid IS NOT NULL AND prcRPid = rpid
                                   WHERE ResParty." + searchItem.FieldName + " LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                        paramCount++;
                    }
                    else if (searchItem.FieldName == "rpFullName" &&
                        (searchType == ReportTableType.Patient || searchType == ReportTableType.PatientProfessional))
                    {
                        // Both halves of the OR use the same column and the same parameter, so the
                        // condition acts as a single LIKE.
                        sql += @"paid IN (SELECT prcPAid FROM Patient2ResParty LEFT OUTER JOIN 
                                   ResParty ON prcRPid IS NOT NULL AND prcRPid = rpid
                                   WHERE ResParty." + searchItem.FieldName + " LIKE @command" + paramCount + " OR ResParty." + searchItem.FieldName + " LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                        paramCount++;
                    }
                    else if (searchItem.FieldName == "rpEmail")
                    {
                        if (searchType == ReportTableType.Patient || searchType == ReportTableType.PatientProfessional)
                        {
                            sql += @"paid IN (SELECT prcPAid FROM Patient2ResParty LEFT OUTER JOIN 
                                   ContactDetail ON prcRPid IS NOT NULL AND cdRPid IS NOT NULL AND prcRPid = cdRPid
                                   WHERE cdDescr LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                            command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                            paramCount++;
                        }
                        else
                        {
                            sql += @"rpid IN (SELECT cdRPid FROM ContactDetail
                                   WHERE cdRPid IS NOT NULL AND cdDescr LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                            command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                            paramCount++;
                        }
                    }
                    else if (searchItem.FieldName == "pfPhone")
                    {
                        sql += @"pfid IN (SELECT cdPFid FROM ContactDetail
                                   WHERE cdPFid IS NOT NULL AND REPLACE(REPLACE(REPLACE(REPLACE(cdDescr, '-', ''), ' ', ''), '(', ''), ')', '') LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                        paramCount++;
                    }
                    else if (searchItem.FieldName == "pfEmail")
                    {
                        sql += @"pfid IN (SELECT cdPFid FROM ContactDetail
                                   WHERE cdPFid IS NOT NULL AND cdDescr LIKE @command" + paramCount + ")" + searchItem.ItemOperatorWithSpacing;
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                        paramCount++;
                    }
                    else
                    {
                        // Int32 values compare with = and an Int parameter. Any other value is
                        // passed as NVarChar with LIKE, so the value must carry its own wildcards.
                        if (searchItem.SearchObject is Int32)
                        {
                            command.Parameters.Add(@"@command" + paramCount, SqlDbType.Int).Value = searchItem.SearchObject;
                            sql += searchItem.FieldName + " = @command" + paramCount + searchItem.ItemOperatorWithSpacing;
                        }
                        else
                        {
                            command.Parameters.Add(@"@command" + paramCount, SqlDbType.NVarChar).Value = searchItem.SearchObject;
                            sql += searchItem.FieldName + " LIKE @command" + paramCount + searchItem.ItemOperatorWithSpacing;
                        }
                        paramCount++;
                    }
                }

                // This closes the search group opened with " AND (" or " WHERE (". If every item
                // was skipped the group holds "1 = 0", so the search returns no rows.
                if (paramCount == 1)
                {
                    sql += "1 = 0";
                }
                sql += ")";

                string appointmentStatus = null;
                // apStatus items go in their own AND group after the search group, so they narrow
                // the results instead of joining the OR chain. Numbering continues from
                // paramCount, which keeps every parameter name unique.
                foreach (var searchItem in queryItems)
                {
                    if (searchItem.FieldName == "apStatus")
                    {
                        command.Parameters.Add(@"@command" + paramCount, SqlDbType.Int).Value = searchItem.SearchObject;
                        // Appending to the null string starts it with the first condition. Each
                        // item's operator joins it to the next apStatus condition.
                        appointmentStatus += " apStatus = @command" + paramCount + searchItem.ItemOperatorWithSpacing;
                        paramCount++;
                    }
                }
                if (appointmentStatus != null)
                {
                    sql += " AND (" + appointmentStatus + ")";
                }

                command.CommandText = sql;
            }
            else
            {
                // With no items, the caller's text is used as given.
                command.CommandText = sql;
            }

            // Every filter below starts with AND, so the text must already contain a WHERE clause
            // at this point. A search group guarantees that; without one, it depends on the sql
            // passed in.
            if (selectionType == ReportTableType.OnlineForm)
            {
                command.CommandText += " AND OnlineForms.onInactive = 0";
            }
            if (professionalFilterId > 0)
            {
                // The id is written as an integer literal, not as a parameter. A value of 0 or
                // less means no professional filter.
                command.CommandText += " AND pfid = " + professionalFilterId;
            }
            if (selectionType == ReportTableType.Professional)
            {
                command.CommandText += " AND pfInactive = 0";
            }
            if (selectionType == ReportTableType.Appointment)
            {
                command.CommandText += " AND apStatus = 0";
            }
            if (selectionType == ReportTableType.Contract)
            {
                // Keeps non-temporary contracts, and keeps temporary ones only when the same
                // patient (coPAid) has no non-temporary contract. The unqualified coIsTemporary in
                // the subquery resolves to b.
                command.CommandText += " AND (coIsTemporary = 0 OR (SELECT COUNT(b.coid) FROM Contract b WHERE b.coPAid = Contract.coPAid AND coIsTemporary = 0) = 0 )";
            }
            if (selectionType == ReportTableType.Referral)
            {
                command.CommandText += " AND rhInactive = 0";
            }
            // The ids are joined with commas and the trailing comma is cut: [3, 7] gives " AND
            // paSTid IN(3,7)". A null or empty list adds nothing.
            if (statusFilterIds != null && statusFilterIds.Count > 0)
            {
                var statusFilterString = "";
                foreach (var statusId in statusFilterIds)
                {
                    statusFilterString += statusId + ",";
                }
                statusFilterString = statusFilterString.Substring(0, statusFilterString.Length - 1);
                command.CommandText += " AND paSTid IN(" + statusFilterString + ")";
            }

            return command;
        }

        /// <summary>
        /// Returns the patient search fields in a fixed order. Each call builds a new list, so a
        /// caller may change it without affecting later calls.
        /// </summary>
        public static List<FastFindParameter> GetPatientSearchFields()
        {
            FastFindParameter[] fields = {
                FastFindParameter.PatientFirstName, FastFindParameter.PatientLastName, FastFindParameter.PatientNickName, FastFindParameter.PatientFullName,
                FastFindParameter.PatientAddress, FastFindParameter.PatientCity, FastFindParameter.PatientSsn,
                FastFindParameter.PatientPhoneNumber, FastFindParameter.PatientEmailAddress,
                FastFindParameter.PatientPrimaryCode, FastFindParameter.AccountNumber, FastFindParameter.OldPatientCode, FastFindParameter.Notes,
                FastFindParameter.ResPartyLastName, FastFindParameter.ResPartyFirstName,
                FastFindParameter.ResPartyPhoneNumber, FastFindParameter.ResPartyEmailAddress };

            return fields.ToList();
        }

        /// <summary>
        /// Picks the default result columns for selectionType. Only Patient depends on isSmallView
        /// and only Family depends on searchType; any selection type without a case throws. Each
        /// call builds a new list, so removing image columns never affects another call.
        /// </summary>
        public static List<FastFindParameter> GetDefaultOutputFields(ReportTableType selectionType, ReportTableType searchType, bool isImagesVisible, bool isSmallView)
        {
            List<FastFindParameter> outputFields;
            switch (selectionType)
            {
                case ReportTableType.Patient:
                    if (isSmallView)
                    {
                        outputFields = new List<FastFindParameter>() {
                            FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.PatientNickName };
                    }
                    else
                    {
                        outputFields = new List<FastFindParameter>() {
                            FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.PatientNickName,
                            FastFindParameter.Age, FastFindParameter.PreferredContact, FastFindParameter.PrimaryCarrier };
                    }
                    break;
                case ReportTableType.Family:
                    // When families are searched directly, patient columns are left out. A family
                    // found through another search type also shows the patient's code and name.
                    if (searchType == ReportTableType.Family)
                    {
                        outputFields = new List<FastFindParameter>() {
                            FastFindParameter.FamilyName, FastFindParameter.FaDescription };
                    }
                    else
                    {
                        outputFields = new List<FastFindParameter>() {
                            FastFindParameter.FamilyName, FastFindParameter.FaDescription, FastFindParameter.PatientPrimaryCode, FastFindParameter.PatientFullName };
                    }
                    break;
                case ReportTableType.ResponsibleParty:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.ResPartyFullName, FastFindParameter.PatientFullName };
                    break;
                case ReportTableType.Contract:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.ResPartyFullName,
                            FastFindParameter.CoName, FastFindParameter.InsuranceName, FastFindParameter.CoStartDate };
                    break;
                case ReportTableType.Insurance:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.InsuranceName, FastFindParameter.InsuranceAddress1, FastFindParameter.InsuranceCity, FastFindParameter.InsuranceState, FastFindParameter.InPhoneNumber };
                    break;
                case ReportTableType.Operator:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.OperatorName, FastFindParameter.OperatorFirstName, FastFindParameter.OperatorLastName };
                    break;
                case ReportTableType.Appointment:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.AppointmentDateTime, FastFindParameter.AppointmentStatus };
                    break;
                case ReportTableType.Referral:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.ReferralOtherName };
                    break;
                case ReportTableType.PatientResParty:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.ResPartyFullName };
                    break;
                case ReportTableType.Professional:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.ProfessionalImage, FastFindParameter.ProfessionalFullName, FastFindParameter.ProfessionalType, FastFindParameter.ProfessionalPracticeName, FastFindParameter.PfNPI };
                    break;
                case ReportTableType.PatientResPartyProfessional:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.ResPartyFullName,
                            FastFindParameter.ProfessionalFullName, FastFindParameter.ProfessionalType, FastFindParameter.ProfessionalPracticeName };
                    break;
                case ReportTableType.PatientProfessional:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode,
                            FastFindParameter.ProfessionalFullName, FastFindParameter.ProfessionalType, FastFindParameter.ProfessionalPracticeName };
                    break;
                case ReportTableType.Employer:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.EmployerName, FastFindParameter.EmployerAddress, FastFindParameter.EmployerCity, FastFindParameter.EmPhoneNumber };
                    break;
                case ReportTableType.OfficeContact:
                    outputFields = new List<FastFindParameter>() {
                            FastFindParameter.OfficeContactFullName, FastFindParameter.OfcCode, FastFindParameter.OfcCity };
                    break;
                case ReportTableType.OnlineForm:
                    outputFields = new List<FastFindParameter>() { 
                        FastFindParameter.PatientImage, FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.PatientNickName,
                        FastFindParameter.OnlineFormName, FastFindParameter.OnlineFormEntryDate };
                    break;

                default:
                    throw new Exception("FastFindSelectionType not implemented");
            }

            // Image columns are removed here, once, rather than in each case; the remaining
            // columns keep their order.
            if (!isImagesVisible)
            {
                if (outputFields.Contains(FastFindParameter.PatientImage))
                {
                    outputFields.Remove(FastFindParameter.PatientImage);
                }
                if (outputFields.Contains(FastFindParameter.ProfessionalImage))
                {
                    outputFields.Remove(FastFindParameter.ProfessionalImage);
                }
            }

            return outputFields;
        }

        /// <summary>
        /// Brings a stored field-to-enabled map in line with GetPatientSearchFields. Keys no longer
        /// in that list are removed, values already set for kept keys are left alone, and only
        /// fields missing from the map get their default from ToDefaultBooleanValue. The dictionary
        /// passed in is changed in place.
        /// </summary>
        public static void FillDefaultPatientSearchValues(Dictionary<FastFindParameter, bool> dictionary)
        {
            var patientSearchFields = GetPatientSearchFields();
            // Clean existing values
            for (var i = dictionary.Keys.Count - 1; i >= 0; i--)
            {
                // The loop walks indexes from the last down and calls ElementAt afresh on each
                // step instead of running a foreach over Keys, so no enumerator is open while
                // Remove changes the dictionary.
                if (!patientSearchFields.Contains(dictionary.Keys.ElementAt(i)))
                {
                    dictionary.Remove(dictionary.Keys.ElementAt(i));
                }
            }
            // Add missing or newly added values
            foreach (var patientSearchField in patientSearchFields)
            {
                if (!dictionary.ContainsKey(patientSearchField))
                {
                    dictionary[patientSearchField] = patientSearchField.ToDefaultBooleanValue();
                }
            }
        }

        /// <summary>
        /// Returns the patient search fields whose default is on, in GetPatientSearchFields order.
        /// These are the fields FillDefaultPatientSearchValues sets to true when it adds a missing
        /// key.
        /// </summary>
        public static List<FastFindParameter> GetDefaultPatientSearchFields()
        {
            var defaultFields = new List<FastFindParameter>();
            foreach (var patientSearchField in GetPatientSearchFields())
            {
                if (patientSearchField.ToDefaultBooleanValue())
                {
                    defaultFields.Add(patientSearchField);
                }
            }
            return defaultFields;
        }

        /// <summary>
        /// Builds the caption for one result row from its columns. A column missing from the row
        /// makes the DataRow indexer throw, and a DBNull value becomes an empty string. Selection
        /// types without a case throw.
        /// </summary>
        public static string GetFastFindDescription(ReportTableType selectionType, DataRow row)
        {
            switch (selectionType)
            {
                case ReportTableType.Patient:
                    return row["paFullName"].ToString();
                case ReportTableType.ResponsibleParty:
                    return row["rpFullName"].ToString();
                case ReportTableType.PatientResParty:
                    // When the responsible party is the patient, the name is shown once. Otherwise
                    // the caption reads "<party> for <patient>".
                    if (row["rpFullName"].ToString() == row["paFullName"].ToString())
                    {
                        return row["paFullName"].ToString();
                    }
                    else
                    {
                        return row["rpFullName"].ToString() + " for " + row["paFullName"].ToString();
                    }
                case ReportTableType.Contract:
                    if (row["rpFullName"].ToString() == row["paFullName"].ToString())
                    {
                        return row["paFullName"].ToString();
                    }
                    else
                    {
                        return row["rpFullName"].ToString() + " for " + row["paFullName"].ToString();
                    }
                case ReportTableType.Family:
                    return row["faName"].ToString();
                case ReportTableType.Professional:
                    return row["pfFullName"].ToString();
                case ReportTableType.Referral:
                    return row["rhFullName"].ToString();
                case ReportTableType.Insurance:
                    return row["inName"].ToString();
                case ReportTableType.Appointment:
                    // The formatted date column is joined as an object, so string concatenation
                    // calls its ToString.
                    return row["paFullName"].ToString() + " - " + row["prCode"].ToString() + " - " + row["apDateTimeFormatted"];
                case ReportTableType.OnlineForm:
                    return row["paFullName"].ToString() + " - " + row["onFormName"].ToString() + " - " + row["onFormEntryDate"];
                case ReportTableType.Operator:
                    return row["opName"].ToString();
                case ReportTableType.PatientResPartyProfessional:
                    // Same rule as PatientResParty, with the professional's name in front:
                    // "<professional> for <patient>" or "<professional> - <party> for <patient>".
                    if (row["rpFullName"].ToString() == row["paFullName"].ToString())
                    {
                        return row["pfFullName"].ToString() + " for " + row["paFullName"].ToString();
                    }
                    else
                    {
                        return row["pfFullName"].ToString() + " - " + row["rpFullName"].ToString() + " for " + row["paFullName"].ToString();
                    }
                case ReportTableType.PatientProfessional:
                    return row["pfFullName"].ToString() + " for " + row["paFullName"].ToString();
                case ReportTableType.Employer:
                    return row["emName"].ToString();
                case ReportTableType.OfficeContact:
                    return row["ofcFullName"].ToString();
                default:
                    throw new Exception("FastFindSelectionType not implemented");
            }
        }
    }
}
