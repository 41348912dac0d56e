/*
 * Reads and writes imaging data in a SQL Server database through ADO.NET: image gridlines, image
 * types, image layouts with their static and dynamic items, time points, default time point
 * entries and patient records. Each method builds its own SqlCommand on a new SqlConnection from
 * the stored connection string and timeout, so calls share no open connection or transaction and
 * need no set call order. The stand-alone flag given at construction switches several queries
 * between a plain TimePoint form and a form that also joins phase and archive-operator data.
 * Layouts travel as DataSet XML with an inline schema: GetLayouts and GetLayout write it, and
 * SaveLayouts reads it back, deletes stored items absent from it, updates rows with non-negative
 * ids, inserts rows with negative ids and then prunes gridlines. SaveImageTypes and
 * SaveDefaultTimePoints compare a new list with what is stored and write only the differences.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// Holds only connection settings, so an instance can be serialized and reused; each method
    /// creates, opens and closes its own connection rather than keeping one on the instance.
    /// </summary>
    [Serializable]
    public class ImagingSqlAccess
    {
        /// <summary>
        /// Used to build a fresh SqlConnection for every command; no connection object is ever
        /// stored on the instance.
        /// </summary>
        private string _sqlConnectionString;
        /// <summary>
        /// Copied into each command's CommandTimeout, which SqlCommand reads as seconds; a value of
        /// 0 there means the command waits without limit.
        /// </summary>
        private int _sqlTimeout;
        /// <summary>
        /// When true, the time point queries read only the TimePoint table and return placeholder
        /// archive and phase columns, AddTimePoint stores no phase id, and SetDefaultImageFields
        /// sends the change date as a plain DateTime instead of a DateTimeOffset.
        /// </summary>
        private bool _isStandAloneImaging;

        // Constructor
        public ImagingSqlAccess(string sqlConnectionString, int sqlTimeout, bool isStandAloneImaging)
        {
            _sqlConnectionString = sqlConnectionString;
            _sqlTimeout = sqlTimeout;
            _isStandAloneImaging = isStandAloneImaging;
        }

        /// <summary>
        /// Returns every ImageGridline row as DataSet XML in a dataset named ImageGridlines with a
        /// table named ImageGridline, so a caller can rebuild the table with ReadXml and find it
        /// under that name.
        /// </summary>
        public string GetImageGridlines()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandText = "SELECT * FROM ImageGridline";

            DataSet dataset = new DataSet("ImageGridlines");

            try
            {
                // Fill opens the closed connection itself and closes it again when done, which is
                // why this method never calls Open or Close.
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageGridline");

                System.IO.StringWriter stringWriter = new System.IO.StringWriter();

                // WriteSchema places the XSD ahead of the data; without it a reader that infers
                // the schema would see every column as a string rather than its real type.
                dataset.WriteXml(stringWriter, XmlWriteMode.WriteSchema);

                return stringWriter.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Removes the gridline with this igid; an id that matches no row deletes nothing and
        /// raises no error.
        /// </summary>
        public void DeleteImageGridline(int gridlineId)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandText = "DELETE FROM ImageGridline WHERE igid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = gridlineId;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Changes only igRatio of one gridline; its layout and orientation stay as stored, and an
        /// unknown id updates nothing.
        /// </summary>
        public void MoveImageGridline(int gridlineId, double ratio)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandText = "UPDATE ImageGridline SET igRatio = @ratio WHERE igid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = gridlineId; ;
            cmd.Parameters.Add("@ratio", SqlDbType.Float).Value = ratio;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Inserts a gridline for a layout and returns its new igid to the caller, who needs it for
        /// later moves or deletes.
        /// </summary>
        public int AddImageGridline(int layoutId, double ratio, bool isVertical)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            // The batch runs the INSERT and then SELECT SCOPE_IDENTITY() on the same command, so
            // ExecuteScalar reads the identity this insert created; SCOPE_IDENTITY yields a
            // decimal, hence the Convert.ToInt32 below.
            cmd.CommandText = "INSERT INTO ImageGridline(igILid, igRatio, igIsVertical) VALUES(@layoutId, @ratio, @isVertical); SELECT SCOPE_IDENTITY();";
            cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = layoutId;
            cmd.Parameters.Add("@ratio", SqlDbType.Float).Value = ratio;
            cmd.Parameters.Add("@isVertical", SqlDbType.Bit).Value = isVertical;

            try
            {
                cmd.Connection.Open();
                int gridlineId = System.Convert.ToInt32(cmd.ExecuteScalar());
                cmd.Connection.Close();

                return gridlineId;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Loads every ImageType row, sorted by itOrder and by itName among equal orders, and maps
        /// each through ConvertDataRowToImageType. An empty table gives an empty list rather than
        /// null. SaveImageTypes uses this list as the stored state it compares against.
        /// </summary>
        public List<ImageType> GetImageTypes()
        {
            List<ImageType> imageTypes = new List<ImageType>();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = _sqlTimeout;
                cmd.Connection = new SqlConnection(_sqlConnectionString);
                cmd.CommandText = "SELECT * FROM ImageType ORDER BY itOrder, itName";

                DataSet dataset = new DataSet("ImageTypes");

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageTypes");

                // Rows keep the ORDER BY sequence, so the list is already in display order.
                foreach (DataRow row in dataset.Tables["ImageTypes"].Rows)
                {
                    imageTypes.Add(this.ConvertDataRowToImageType(row));
                }

                return imageTypes;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the patient's paPrimaryCode, or null when no Patient row has this paid.
        /// </summary>
        public string GetPrimaryCode(int patientId)
        {
            string query = "SELECT paPrimaryCode " +
                           "FROM Patient " +
                           "WHERE paid=" + patientId;

            SqlConnection conn = new SqlConnection(_sqlConnectionString);
            conn.Open();
            var cmd = new SqlCommand(query, conn);
            cmd.CommandTimeout = _sqlTimeout;
            object result = cmd.ExecuteScalar();
            // ExecuteScalar returns null only when there is no row; if the row exists but the
            // column is NULL it returns DBNull, whose ToString gives an empty string, so the
            // caller then gets "" rather than null.
            if (result != null)
            {
                string primarycode = result.ToString();
                conn.Close();

                return primarycode;
            }

            conn.Close();

            return null;
        }

        /// <summary>
        /// Finds one of the patient's time points by description, ignoring case, and maps it to a
        /// TimePoint with its phase, archive state and the patient's birth date; returns null when
        /// nothing matches.
        /// </summary>
        public TimePoint GetTimePoint(Int32 patientId, String timePointName)
        {
            // The birth date is read first, on its own connection, because every TimePoint built
            // below takes it as the last constructor argument.
            DateTime? birthDate = GetBirthDate(patientId);

            SqlConnection conn = new SqlConnection(_sqlConnectionString);
            conn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = conn;
            // Both query forms return every column the mapping after ExecuteReader reads, so one
            // mapping serves both modes; the stand-alone form fills the archive, operator and
            // phase columns with 0 or NULL.
            if (this._isStandAloneImaging)
            {
                // Both sides are lowered and get 'a' appended before comparing. Lowering makes the
                // match case-insensitive whatever the column collation; the appended 'a' makes
                // trailing spaces count, since SQL Server otherwise ignores them when comparing
                // strings. Example: a stored 'Start ' becomes 'start a', which no longer equals
                // the parameter 'starta'.
                cmd.CommandText = "SELECT    teid, teDescr, teDateTime, 0 as teArchive, NULL AS teArchiveDate, NULL as ArchiveOperatorName, NULL AS phAbbr, NULL AS pdStartDate\r\n" +
                        "FROM         TimePoint\r\n" +
                        "WHERE     (LOWER(teDescr) + 'a' = @timePointName) AND (tePAid = @patientId)";
            }
            else
            {
                // The inner query gives each matching time point a PhaseId: the highest pdid among
                // this patient's PhaseDates rows whose pdStartDate is earlier than the time
                // point's teDateTime. Example: with pdid 3 starting before the time point and pdid
                // 5 starting after it, PhaseId is 3; with no earlier phase it is NULL. Left joins
                // then add that phase row, its Phase abbreviation and the archiving operator's
                // name, keeping the time point even when those are missing. TOP 1 has no ORDER BY,
                // so with several time points of the same name which one comes back is not fixed.
                cmd.CommandText = "SELECT TOP 1     PhaseStartTable.teid, PhaseStartTable.teDescr, PhaseStartTable.teDateTime, PhaseStartTable.teArchive, PhaseStartTable.teArchiveDate,\r\n\t\t\t\t Operator.opName AS ArchiveOperatorName, PhaseDates_1.pdid, Phase.phAbbr, PhaseStartTable.PhaseId, \r\n                      PhaseDates_1.pdStartDate\r\n" +
                                                    "FROM         (SELECT     teid, teDescr, teDateTime, teArchive, teArchiveDate, teArchiveOperator,\r\n                                                  (SELECT     MAX(pdid) AS PhaseId\r\n                                                    FROM          PhaseDates\r\n                                                    WHERE      (pdPAid = TimePoint.tePAid) AND (pdStartDate < TimePoint.teDateTime)) AS PhaseId\r\n                       FROM          TimePoint\r\n                       WHERE      (tePAid = @patientId) AND (LOWER(teDescr) + 'a' = @timePointName)) AS PhaseStartTable LEFT OUTER JOIN\r\n                      PhaseDates AS PhaseDates_1 ON PhaseDates_1.pdPAid = @patientId AND PhaseDates_1.pdid = PhaseStartTable.PhaseId LEFT OUTER JOIN\r\n                      Phase ON Phase.phid = PhaseDates_1.pdPHid LEFT OUTER JOIN\r\n                      Operator ON Operator.opid = PhaseStartTable.teArchiveOperator";
            }
            // Built the same way as the column side: 'Start' is sent as 'starta'.
            cmd.Parameters.Add("@timePointName", SqlDbType.NVarChar).Value = timePointName.ToLower() + "a";
            cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;

            SqlDataReader rdr = cmd.ExecuteReader();

            TimePoint timePoint = null;

            // Only the first row is read; when the query returns nothing, timePoint stays null.
            if (rdr.Read())
            {
                // teid passes through ToString and back to Int32. A NULL phAbbr becomes "" because
                // DBNull.ToString returns an empty string, and a NULL pdStartDate becomes
                // DateTime.MaxValue, so a time point with no phase still gets a date value.
                timePoint = new TimePoint(System.Convert.ToInt32(rdr["teid"].ToString()),
                                            rdr["teDescr"].ToString(),
                                            System.Convert.ToDateTime(rdr["teDateTime"]),
                                            rdr["phAbbr"].ToString(),
                                            System.Convert.IsDBNull(rdr["pdStartDate"]) ? DateTime.MaxValue :  System.Convert.ToDateTime(rdr["pdStartDate"]),
                                            birthDate)
                {
                    // teArchive is the literal 0 in the stand-alone query, so IsArchived is false
                    // there; ArchiveDate and ArchiveOperator stay null whenever their columns are
                    // NULL.
                    IsArchived = System.Convert.ToBoolean(rdr["teArchive"]),
                    ArchiveDate = rdr["teArchiveDate"] is DBNull ? (DateTime?)null : System.Convert.ToDateTime(rdr["teArchiveDate"]),
                    ArchiveOperator = rdr["ArchiveOperatorName"] is DBNull ? null : (String)rdr["ArchiveOperatorName"]
                };
            }

            conn.Close();

            return timePoint;
        }

        public TimePoint GetTimePoint(Int32 patientId, Int32 timePointId)
        {
            DateTime? birthDate = GetBirthDate(patientId);

            SqlConnection conn = new SqlConnection(_sqlConnectionString);
            conn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = conn;
            if (this._isStandAloneImaging)
            {
                cmd.CommandText = "SELECT    teid, teDescr, teDateTime, 0 as teArchive, NULL AS teArchiveDate, NULL as ArchiveOperatorName, NULL AS phAbbr, NULL AS pdStartDate\r\n" +
                        "FROM         TimePoint\r\n" +
                        "WHERE     (teid = @timepointId)";
            }
            else
            {
                cmd.CommandText = "SELECT TOP 1     PhaseStartTable.teid, PhaseStartTable.teDescr, PhaseStartTable.teDateTime, PhaseStartTable.teArchive, PhaseStartTable.teArchiveDate,\r\n\t\t\t\t   Operator.opName AS ArchiveOperatorName, PhaseDates_1.pdid, Phase.phAbbr, PhaseStartTable.PhaseId, PhaseDates_1.pdStartDate\r\n" +
                                                    "FROM         (SELECT     teid, teDescr, teDateTime, teArchive, teArchiveDate, teArchiveOperator,\r\n                                                  (SELECT     MAX(pdid) AS PhaseId\r\n                                                    FROM          PhaseDates\r\n                                                    WHERE      (pdPAid = TimePoint.tePAid) AND (pdStartDate < TimePoint.teDateTime)) AS PhaseId\r\n                       FROM          TimePoint\r\n                       WHERE      (teid = @timepointId)) AS PhaseStartTable LEFT OUTER JOIN\r\n                      PhaseDates AS PhaseDates_1 ON PhaseDates_1.pdPAid = @patientId AND PhaseDates_1.pdid = PhaseStartTable.PhaseId LEFT OUTER JOIN\r\n                      Phase ON Phase.phid = PhaseDates_1.pdPHid LEFT OUTER JOIN\r\n                      Operator ON Operator.opid = PhaseStartTable.teArchiveOperator";
            }

            // Both parameters are added in either mode; the stand-alone text simply never
            // references @patientId.
            cmd.Parameters.Add("@timepointId", SqlDbType.Int).Value = timePointId;
            cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;

            SqlDataReader rdr = cmd.ExecuteReader();

            TimePoint timePoint = null;

            if (rdr.Read())
            {
                timePoint = new TimePoint(System.Convert.ToInt32(rdr["teid"].ToString()),
                                            rdr["teDescr"].ToString(),
                                            System.Convert.ToDateTime(rdr["teDateTime"]),
                                            rdr["phAbbr"].ToString(),
                                            System.Convert.IsDBNull(rdr["pdStartDate"]) ? DateTime.MaxValue : System.Convert.ToDateTime(rdr["pdStartDate"]),
                                            birthDate)
                {
                    IsArchived = System.Convert.ToBoolean(rdr["teArchive"]),
                    ArchiveDate = rdr["teArchiveDate"] is DBNull ? (DateTime?)null : System.Convert.ToDateTime(rdr["teArchiveDate"]),
                    ArchiveOperator = rdr["ArchiveOperatorName"] is DBNull ? null : (String)rdr["ArchiveOperatorName"]
                };
            }

            conn.Close();

            return timePoint;
        }

        /// <summary>
        /// Returns the ImageType with this itid, or null when no row matches.
        /// </summary>
        public ImageType GetImageType(int imageTypeId)
        {
            List<ImageType> imageTypes = new List<ImageType>();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = _sqlTimeout;
                cmd.Connection = new SqlConnection(_sqlConnectionString);
                cmd.CommandText = "SELECT * FROM ImageType WHERE itid = @id";
                cmd.Parameters.Add("@id", SqlDbType.Int).Value = imageTypeId;

                DataSet dataset = new DataSet("ImageTypes");

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageTypes");
                
                ImageType imageType = null;

                // Only the first row is mapped; an empty result leaves imageType null.
                if (dataset.Tables["ImageTypes"].Rows.Count > 0)
                    imageType = this.ConvertDataRowToImageType(dataset.Tables["ImageTypes"].Rows[0]);

                return imageType;	
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns paDefaultImageFile for the patient, or null both when the patient row is missing
        /// and when the column is NULL.
        /// </summary>
        public String GetDefaultImageFile(Int32 patientId)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandText = "SELECT paDefaultImageFile FROM Patient WHERE paid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = patientId;
            cmd.Connection.Open();
            var defaultImageFileObject = cmd.ExecuteScalar();

            var defaultImageFile = (String)null;
            // ExecuteScalar gives null for a missing row and DBNull.Value for a NULL column; both
            // checks are needed so neither case reaches ToString.
            if (defaultImageFileObject != null)
            {
                if (defaultImageFileObject != DBNull.Value)
                    defaultImageFile = defaultImageFileObject.ToString();
            }
            
            cmd.Connection.Close();

            return defaultImageFile;
        }

        /// <summary>
        /// Returns the distinct image types a layout uses: those referenced by its static items
        /// with a non-null isiITid, plus those of dynamic items in any dynamic group of the layout.
        /// UNION and the outer IN remove duplicates, so a type used by both kinds of item appears
        /// once. There is no ORDER BY, so list order is whatever the server returns.
        /// </summary>
        public List<ImageType> GetImageTypesByLayout(int layoutId)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            // The parameter is added before CommandText is set; SqlCommand binds parameters by
            // name when it runs, so this order has no effect.
            cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = layoutId;

            cmd.CommandText = "SELECT * FROM ImageType " +
                          "    WHERE itid IN (" +
                          "        SELECT ImageType.itid FROM ImageStaticItem LEFT OUTER JOIN " +
                          "            ImageType ON ImageStaticItem.isiITid = ImageType.itid " +
                          "            WHERE isiITid IS NOT NULL AND isiILid = @layoutId" +
                          "        UNION SELECT ImageType.itid FROM ImageDynamicItem INNER JOIN " +
                          "            ImageType ON ImageDynamicItem.idiITid = ImageType.itid" +
                          "            WHERE idiIDGid IN (SELECT idgid FROM ImageDynamicGroup WHERE idgILid = @layoutId))";

            DataSet dataset = new DataSet("ImageTypes");

            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageTypes");

                List<ImageType> imageTypes = new List<ImageType>();
                foreach (DataRow row in dataset.Tables["ImageTypes"].Rows)
                {
                    imageTypes.Add(ConvertDataRowToImageType(row));
                }

                return imageTypes;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the patient's paBirthDate, or null when the patient row is missing or the column
        /// is NULL. A non-null value is unboxed straight to DateTime, so the column must come back
        /// as a DateTime. Every TimePoint loader here calls this first.
        /// </summary>
        private DateTime? GetBirthDate(int patientId)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;
            cmd.CommandText = "SELECT paBirthDate FROM Patient WHERE paid = @patientId";

            try
            {
                cmd.Connection.Open();
                object result = cmd.ExecuteScalar();
                DateTime? birthDate = result == null || result is DBNull ? (DateTime?)null : (DateTime?)result;
                cmd.Connection.Close();

                return birthDate;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns all of the patient's time points oldest first, each mapped as in GetTimePoint; a
        /// patient with none gives an empty list.
        /// </summary>
        public List<TimePoint> GetTimePoints(Int32 patientId)
        {
            DateTime? birthDate = GetBirthDate(patientId);

            List<TimePoint> timePoints = new List<TimePoint>();

            SqlConnection conn = new SqlConnection(_sqlConnectionString);
            conn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = conn;
            if (this._isStandAloneImaging)
            {
                cmd.CommandText = "SELECT     teid, teDescr, teDateTime, 0 as teArchive, NULL AS teArchiveDate, NULL as ArchiveOperatorName, NULL AS phAbbr, NULL AS pdStartDate\r\n" +
                        "FROM         TimePoint\r\n" +
                        "WHERE     (tePAid = @patientId)\r\n" +
                        "ORDER BY teDateTime";
            }
            else
            {
                // Same phase and operator joins as GetTimePoint, without TOP 1 and ordered by
                // teDateTime, so each of the patient's time points comes back once in time order.
                cmd.CommandText = "SELECT     PhaseStartTable.teid, PhaseStartTable.teDescr, PhaseStartTable.teDateTime, PhaseStartTable.teArchive, PhaseStartTable.teArchiveDate,\r\n" +
                                     "\t\t     Operator.opName AS ArchiveOperatorName, PhaseDates_1.pdid, Phase.phAbbr, PhaseStartTable.PhaseId, PhaseDates_1.pdStartDate\r\n" +
                                     "FROM         (SELECT     teid, teDescr, teDateTime, teArchive, teArchiveDate, teArchiveOperator,\r\n" +
                                     "                                                  (SELECT     MAX(pdid) AS PhaseId\r\n" +
                                     "                                                    FROM          PhaseDates\r\n" +
                                     "                                                    WHERE      (pdPAid = TimePoint.tePAid) AND (pdStartDate < TimePoint.teDateTime)) AS PhaseId\r\n" +
                                     "                       FROM          TimePoint\r\n" +
                                     "                       WHERE      (tePAid = @patientId)) AS PhaseStartTable LEFT OUTER JOIN\r\n" +
                                     "                      PhaseDates AS PhaseDates_1 ON PhaseDates_1.pdPAid = @patientId AND PhaseDates_1.pdid = PhaseStartTable.PhaseId LEFT OUTER JOIN\r\n" +
                                     "                      Phase ON Phase.phid = PhaseDates_1.pdPHid LEFT OUTER JOIN\r\n" +
                                     "                      Operator ON Operator.opid = PhaseStartTable.teArchiveOperator\r\n" +
                                     "ORDER BY PhaseStartTable.teDateTime";
            }
            cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;

            SqlDataReader rdr = cmd.ExecuteReader();

            // Each row is mapped with the same rules as the single-row loaders: a NULL phase
            // abbreviation becomes "" and a NULL phase start becomes DateTime.MaxValue.
            while (rdr.Read())
            {
                timePoints.Add(new TimePoint(System.Convert.ToInt32(rdr["teid"].ToString()),
                                             rdr["teDescr"].ToString(),
                                             System.Convert.ToDateTime(rdr["teDateTime"]),
                                             rdr["phAbbr"].ToString(),
                                             System.Convert.IsDBNull(rdr["pdStartDate"]) ? DateTime.MaxValue : System.Convert.ToDateTime(rdr["pdStartDate"]),
                                             birthDate)
                {
                    IsArchived = System.Convert.ToBoolean(rdr["teArchive"]),
                    ArchiveDate = rdr["teArchiveDate"] is DBNull ? (DateTime?)null : System.Convert.ToDateTime(rdr["teArchiveDate"]),
                    ArchiveOperator = rdr["ArchiveOperatorName"] is DBNull ? null : (String)rdr["ArchiveOperatorName"]
                });
            }

            conn.Close();

            return timePoints;
        }

        /// <summary>
        /// Returns the patient's time point with the latest teDateTime, or null when the patient
        /// has none.
        /// </summary>
        public TimePoint GetLatestTimePoint(Int32 patientId)
        {
            DateTime? birthDate = GetBirthDate(patientId);

            SqlConnection conn = new SqlConnection(_sqlConnectionString);
            conn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = conn;
            if (this._isStandAloneImaging)
            {
                // Both forms sort descending and keep TOP 1; when two time points share the latest
                // teDateTime, which one is returned is not fixed by the query.
                cmd.CommandText = "SELECT TOP 1    teid, teDescr, teDateTime, 0 as teArchive, NULL AS teArchiveDate, NULL as ArchiveOperatorName, NULL AS phAbbr, NULL AS pdStartDate\r\n" +
                        "FROM         TimePoint\r\n" +
                        "WHERE     (tePAid = @patientId)\r\n" +
                        "ORDER BY teDateTime DESC";
            }
            else
            {
                cmd.CommandText = "SELECT TOP 1     PhaseStartTable.teid, PhaseStartTable.teDescr, PhaseStartTable.teDateTime, PhaseStartTable.teArchive, PhaseStartTable.teArchiveDate,\r\n" +
                                     "\t\t\t\t   Operator.opName AS ArchiveOperatorName, PhaseDates_1.pdid, Phase.phAbbr, PhaseStartTable.PhaseId, PhaseDates_1.pdStartDate\r\n" +
                                     "FROM         (SELECT     teid, teDescr, teDateTime, teArchive, teArchiveDate, teArchiveOperator,\r\n" +
                                     "                                                  (SELECT     MAX(pdid) AS PhaseId\r\n" +
                                     "                                                    FROM          PhaseDates\r\n" +
                                     "                                                    WHERE      (pdPAid = TimePoint.tePAid) AND (pdStartDate < TimePoint.teDateTime)) AS PhaseId\r\n" +
                                     "                       FROM          TimePoint\r\n" +
                                     "                       WHERE      (tePAid = @patientId)) AS PhaseStartTable LEFT OUTER JOIN\r\n" +
                                     "                      PhaseDates AS PhaseDates_1 ON PhaseDates_1.pdPAid = @patientId AND PhaseDates_1.pdid = PhaseStartTable.PhaseId LEFT OUTER JOIN\r\n" +
                                     "                      Phase ON Phase.phid = PhaseDates_1.pdPHid LEFT OUTER JOIN\r\n" +
                                     "                      Operator ON Operator.opid = PhaseStartTable.teArchiveOperator\r\n" +
                                     "ORDER BY PhaseStartTable.teDateTime DESC";
            }
            cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;

            SqlDataReader rdr = cmd.ExecuteReader();

            TimePoint timePoint = null;

            if (rdr.Read())
            {
                timePoint = new TimePoint(System.Convert.ToInt32(rdr["teid"].ToString()),
                                            rdr["teDescr"].ToString(),
                                            System.Convert.ToDateTime(rdr["teDateTime"]),
                                            rdr["phAbbr"].ToString(),
                                            System.Convert.IsDBNull(rdr["pdStartDate"]) ? DateTime.MaxValue : System.Convert.ToDateTime(rdr["pdStartDate"]),
                                            birthDate)
                {
                    IsArchived = System.Convert.ToBoolean(rdr["teArchive"]),
                    ArchiveDate = rdr["teArchiveDate"] is DBNull ? (DateTime?)null : System.Convert.ToDateTime(rdr["teArchiveDate"]),
                    ArchiveOperator = rdr["ArchiveOperatorName"] is DBNull ? null : (String)rdr["ArchiveOperatorName"]
                };
            }

            conn.Close();

            return timePoint;
        }

        /// <summary>
        /// Returns every layout with all static items, dynamic groups and dynamic items as one
        /// DataSet XML document with an inline schema. Layouts are sorted by ilName and dynamic
        /// items by idiOrder. The three relations link layouts to static items and dynamic groups,
        /// and groups to their items; SaveLayouts depends on those names because CreateImageLayouts
        /// walks new child rows through them.
        /// </summary>
        public String GetLayouts()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);

            DataSet dataset = new DataSet("ImageLayouts");

            try
            {
                // One command is reused for all four queries; only CommandText changes, and a new
                // adapter is created for each fill.
                cmd.CommandText = "SELECT * FROM ImageLayout ORDER BY ilName";

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageLayout");

                cmd.CommandText = "SELECT * FROM ImageStaticItem";

                da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageStaticItem");

                cmd.CommandText = "SELECT * FROM ImageDynamicGroup";

                da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageDynamicGroup");

                // Sorting by idiOrder makes each item's row index in this table follow the stored
                // order; UpdateImageLayouts writes that index back as idiOrder, so an unedited
                // layout keeps its relative ordering when saved.
                cmd.CommandText = "SELECT * FROM ImageDynamicItem ORDER BY idiOrder";

                da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageDynamicItem");

                // Relations.Add also creates a unique constraint on the parent column and a
                // foreign key on the child column, so it throws if a child row names a parent id
                // missing from the parent table.
                dataset.Relations.Add("Layout2StaticItem",
                                         dataset.Tables["ImageLayout"].Columns["ilid"],
                                         dataset.Tables["ImageStaticItem"].Columns["isiILid"]);

                dataset.Relations.Add("Layout2DynamicGroup",
                                         dataset.Tables["ImageLayout"].Columns["ilid"],
                                         dataset.Tables["ImageDynamicGroup"].Columns["idgILid"]);

                dataset.Relations.Add("DynamicGroup2DynamicItem",
                                         dataset.Tables["ImageDynamicGroup"].Columns["idgid"],
                                         dataset.Tables["ImageDynamicItem"].Columns["idiIDGid"]);

                System.IO.StringWriter stringWriter = new System.IO.StringWriter();
                dataset.WriteXml(stringWriter, XmlWriteMode.WriteSchema);

                return stringWriter.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns a single layout in the same XML shape as GetLayouts, with ImageType columns
        /// joined onto each static and dynamic item row. An unknown layoutId gives empty tables
        /// rather than an error.
        /// </summary>
        public String GetLayout(int layoutId)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            // One @layoutId parameter serves all four queries, since the command and its parameter
            // collection are reused.
            cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = layoutId;

            DataSet dataset = new DataSet("ImageLayouts");

            try
            {
                cmd.CommandText = "SELECT * FROM ImageLayout WHERE ilid = @layoutId";

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageLayout");

                // The left join keeps a static item that has no image type, with NULL image type
                // columns.
                cmd.CommandText = "SELECT * FROM ImageStaticItem LEFT OUTER JOIN " +
                                  "ImageType ON ImageStaticItem.isiITid = ImageType.itid WHERE isiILid = @layoutId";

                da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageStaticItem");

                cmd.CommandText = "SELECT * FROM ImageDynamicGroup WHERE idgILid = @layoutId";

                da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageDynamicGroup");

                // The inner join leaves out a dynamic item whose idiITid matches no ImageType row;
                // items are sorted by idiOrder as in GetLayouts.
                cmd.CommandText = "SELECT * FROM ImageDynamicItem INNER JOIN ImageType ON ImageDynamicItem.idiITid = ImageType.itid "
                                  + "WHERE idiIDGid IN (SELECT idgid FROM ImageDynamicGroup WHERE idgILid = @layoutId) ORDER BY idiOrder";

                da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageDynamicItem");

                dataset.Relations.Add("Layout2StaticItem",
                                         dataset.Tables["ImageLayout"].Columns["ilid"],
                                         dataset.Tables["ImageStaticItem"].Columns["isiILid"]);

                dataset.Relations.Add("Layout2DynamicGroup",
                                         dataset.Tables["ImageLayout"].Columns["ilid"],
                                         dataset.Tables["ImageDynamicGroup"].Columns["idgILid"]);

                dataset.Relations.Add("DynamicGroup2DynamicItem",
                                         dataset.Tables["ImageDynamicGroup"].Columns["idgid"],
                                         dataset.Tables["ImageDynamicItem"].Columns["idiIDGid"]);

                System.IO.StringWriter stringWriter = new System.IO.StringWriter();

                dataset.WriteXml(stringWriter, XmlWriteMode.WriteSchema);

                return stringWriter.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Applies an edited layouts document to the database. The XML is expected to carry the
        /// tables and relations written by GetLayouts, with negative ids marking rows not yet
        /// stored. A null document does nothing.
        /// </summary>
        public void SaveLayouts(String layoutsXml)
        {
            if (layoutsXml == null)
                return;

            DataSet dataset = new DataSet();
            // The inline schema read here restores column types and the named relations that
            // CreateImageLayouts needs.
            dataset.ReadXml(new System.IO.StringReader(layoutsXml));

            // Deleting runs first, removing stored items whose ids are absent from the document.
            // If the inserts ran before it, the new rows' database ids would be absent from the
            // document and those rows would be deleted straight away.
            this.DeleteImageLayoutItems(dataset);
            // Update and create each pick rows by the sign of their id, so each row is written by
            // only one of the two steps.
            this.UpdateImageLayouts(dataset);
            this.CreateImageLayouts(dataset);
            // Gridlines are pruned last, once every layout's type and stretch-to-fit value in the
            // document has been stored.
            this.RemoveInvalidGridlines();
        }

        /// <summary>
        /// Deletes every gridline whose layout has an ilILTid other than 1 or has ilIsStretchToFit
        /// set, across all layouts rather than only those in a saved document. Gridlines of layouts
        /// with ilILTid 1 and stretch-to-fit off stay.
        /// </summary>
        public void RemoveInvalidGridlines()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandText = "DELETE FROM ImageGridline\r\n" +
            "WHERE     (igILid IN\r\n" +
            "                          (SELECT     ilid\r\n" +
            "                            FROM          ImageLayout\r\n" +
            "                            WHERE      (ilILTid <> 1) OR\r\n" +
            "                                                   (ilIsStretchToFit = 1)))";

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// For each item table in the document, deletes every stored row whose id is not listed
        /// there, across all layouts. The document must therefore hold every layout's items, as
        /// GetLayouts returns; a document holding only one layout's items, as from GetLayout,
        /// removes the matching items of all other layouts whenever its list is non-empty. Layout
        /// rows themselves are never deleted here.
        /// </summary>
        private void DeleteImageLayoutItems(DataSet dataset)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);

            try
            {
                // One connection is opened for the three deletes and closed after them.
                cmd.Connection.Open();

                //DELETE dynamic items
                String rowIdList = "";
                // Builds a comma-separated id list; ids 4, 7 and -1 give "4,7,-1," and the
                // Substring below drops the trailing comma. Negative ids of new rows are listed as
                // well, which keeps no extra stored row.
                foreach (DataRow row in dataset.Tables["ImageDynamicItem"].Rows)
                {
                    rowIdList += Convert.ToInt32(row["idiid"]).ToString() + ",";
                }

                // An empty list skips the DELETE, so when the document has no dynamic items at
                // all, no stored dynamic item is removed.
                if (rowIdList != "")
                {
                    rowIdList = rowIdList.Substring(0, rowIdList.Length - 1);
                    cmd.CommandText = "DELETE FROM ImageDynamicItem WHERE idiid NOT IN (" + rowIdList + ")";
                    cmd.ExecuteNonQuery();
                }

                //DELETE dynamic groups
                rowIdList = "";
                // Dynamic groups get the same treatment after their items, with the same skip when
                // the document lists none.
                foreach (DataRow row in dataset.Tables["ImageDynamicGroup"].Rows)
                {
                    rowIdList += Convert.ToInt32(row["idgid"]).ToString() + ",";
                }

                if (rowIdList != "")
                {
                    rowIdList = rowIdList.Substring(0, rowIdList.Length - 1);
                    cmd.CommandText = "DELETE FROM ImageDynamicGroup WHERE idgid NOT IN (" + rowIdList + ")";
                    cmd.ExecuteNonQuery();
                }

                //DELETE static items
                rowIdList = "";
                // Static items follow the same rule: with no static item rows in the document,
                // none are deleted.
                foreach (DataRow row in dataset.Tables["ImageStaticItem"].Rows)
                {
                    rowIdList += Convert.ToInt32(row["isiid"]).ToString() + ",";
                }

                if (rowIdList != "")
                {
                    rowIdList = rowIdList.Substring(0, rowIdList.Length - 1);
                    cmd.CommandText = "DELETE FROM ImageStaticItem WHERE isiid NOT IN (" + rowIdList + ")";
                    cmd.ExecuteNonQuery();
                }

                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Writes back every row whose id is zero or more in the four layout tables, each by its
        /// own UPDATE on one shared connection. Rows with negative ids are left to
        /// CreateImageLayouts. Parameters are cleared before each row because the command object is
        /// reused.
        /// </summary>
        private void UpdateImageLayouts(DataSet dataset)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);

            // The connection stays open for all four loops and is closed at the end.
            cmd.Connection.Open();

            int rowId;
            foreach (DataRow layoutRow in dataset.Tables["ImageLayout"].Rows)
            {
                rowId = Convert.ToInt32(layoutRow["ilid"]);

                // A negative ilid marks a layout not yet stored, so it is skipped here.
                if (rowId >= 0)
                {
                    cmd.CommandText = "UPDATE ImageLayout\r\n" +
                                      "    SET ilILTid = @layoutType, ilName = @name, ilIsStretchToFit = @isStretchToFit, ilIsEqualRowHeights = @isEqualRowHeights, ilICTid = @controlType,\r\n" +
                                      "        ilRowCount = @rowCount, ilColumnCount = @colCount, ilIsGroupVertical = @isGroupVertical, ilIsTimePointVertical = @isTimePointVertical, \r\n" +
                                      "        ilGroupCount = @groupCount, ilIsTxChartLayout = @isTxChartLayout, ilIsDefault = @isDefault, ilIsInactive = @isInactive,\r\n" +
                                      "        ilIsDefaultImport = @isDefaultImport, ilPrintOrientation = @printOrientation, ilImagePrintLayout = @isImagePrintLayout\r\n" +
                                      "    WHERE ilid = @layoutId";
                    // The layout type decides which size columns are stored, as the branch below
                    // shows.
                    var layoutType = (ImageLayoutType)Convert.ToInt32(layoutRow["ilILTid"]);

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = rowId;
                    cmd.Parameters.Add("@layoutType", SqlDbType.Int).Value = layoutType;
                    cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = layoutRow["ilName"];
                    cmd.Parameters.Add("@isStretchToFit", SqlDbType.Bit).Value = layoutRow["ilIsStretchToFit"];
                    cmd.Parameters.Add("@isEqualRowHeights", SqlDbType.Bit).Value = layoutRow["ilIsEqualRowHeights"];
                    cmd.Parameters.Add("@controlType", SqlDbType.Int).Value = layoutRow["ilICTid"];
                    cmd.Parameters.Add("@isTxChartLayout", SqlDbType.Bit).Value = layoutRow["ilIsTxChartLayout"];
                    cmd.Parameters.Add("@isDefault", SqlDbType.Bit).Value = layoutRow["ilIsDefault"];
                    cmd.Parameters.Add("@isDefaultImport", SqlDbType.Bit).Value = layoutRow["ilIsDefaultImport"];
                    cmd.Parameters.Add("@isInactive", SqlDbType.Bit).Value = layoutRow["ilIsInactive"];
                    cmd.Parameters.Add("@printOrientation", SqlDbType.Int).Value = layoutRow["ilPrintOrientation"];
                    cmd.Parameters.Add("@isImagePrintLayout", SqlDbType.Bit).Value = layoutRow["ilImagePrintLayout"];
                    
                    // Static and comparison layouts keep their row and column counts and store
                    // NULL for group orientation and group count; any other type does the reverse.
                    // Example: a layout of another type saved with ilRowCount 3 is stored with
                    // ilRowCount NULL.
                    if (layoutType == ImageLayoutType.StaticLayout ||
                        layoutType == ImageLayoutType.ComparisonLayout)
                    {
                        cmd.Parameters.Add("@rowCount", SqlDbType.Int).Value = layoutRow["ilRowCount"];
                        cmd.Parameters.Add("@colCount", SqlDbType.Int).Value = layoutRow["ilColumnCount"];

                        cmd.Parameters.Add("@isGroupVertical", SqlDbType.Bit).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@isTimePointVertical", SqlDbType.Bit).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@groupCount", SqlDbType.Int).Value = System.DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@rowCount", SqlDbType.Int).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@colCount", SqlDbType.Int).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@isGroupVertical", SqlDbType.Bit).Value = layoutRow["ilIsGroupVertical"];
                        cmd.Parameters.Add("@isTimePointVertical", SqlDbType.Bit).Value = layoutRow["ilIsTimePointVertical"];
                        cmd.Parameters.Add("@groupCount", SqlDbType.Int).Value = layoutRow["ilGroupCount"];
                    }

                    rowId = System.Convert.ToInt32(cmd.ExecuteScalar());
                }
            }

            int staticRowId;
            foreach (DataRow staticRow in dataset.Tables["ImageStaticItem"].Rows)
            {
                // Each existing static item is rewritten in full, with isiILid taken from the row
                // itself.
                staticRowId = Convert.ToInt32(staticRow["isiid"]);

                if (staticRowId >= 0)
                {
                    cmd.CommandText = "UPDATE ImageStaticItem\r\n" +
                                      "    SET isiILid = @layoutId, isiRow = @row, isiColumn = @col, isiRowSpan = @rowSpan, isiColumnSpan = @colSpan, isiITid = @imageTypeId, \r\n" +
                                      "        isiImportOrder = @importOrder, isiDefaultTimePoint = @defaultTimePoint, isiItemType = @itemType, isiAbsoluteWidth = @staticWidthPercent, \r\n" +
                                      "        isiAbsoluteHeight = @staticHeightPercent, isiLogoCaptionDisabled = @isLogoCaptionDisabled, isiFontName = @fontName, isiTextAlignment = @textAlignment,\r\n" +
                                      "        isiCustomText = @customText\r\n" +
                                      "    WHERE isiid = @staticId";

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@staticId", SqlDbType.Int).Value = staticRowId;
                    cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = staticRow["isiILid"];
                    cmd.Parameters.Add("@row", SqlDbType.Int).Value = staticRow["isiRow"];
                    cmd.Parameters.Add("@col", SqlDbType.Int).Value = staticRow["isiColumn"];
                    cmd.Parameters.Add("@rowSpan", SqlDbType.Int).Value = staticRow["isiRowSpan"];
                    cmd.Parameters.Add("@colSpan", SqlDbType.Int).Value = staticRow["isiColumnSpan"];
                    cmd.Parameters.Add("@imageTypeId", SqlDbType.Int).Value = staticRow["isiITid"];
                    cmd.Parameters.Add("@importOrder", SqlDbType.Int).Value = staticRow["isiImportOrder"];
                    cmd.Parameters.Add("@defaultTimePoint", SqlDbType.Int).Value = staticRow["isiDefaultTimePoint"];
                    cmd.Parameters.Add("@itemType", SqlDbType.Int).Value = staticRow["isiItemType"];
                    cmd.Parameters.Add("@staticWidthPercent", SqlDbType.Int).Value = staticRow["isiAbsoluteWidth"];
                    cmd.Parameters.Add("@staticHeightPercent", SqlDbType.Int).Value = staticRow["isiAbsoluteHeight"];
                    cmd.Parameters.Add("@isLogoCaptionDisabled", SqlDbType.Bit).Value = staticRow["isiLogoCaptionDisabled"];
                    cmd.Parameters.Add("@fontName", SqlDbType.NVarChar).Value = staticRow["isiFontName"];
                    cmd.Parameters.Add("@textAlignment", SqlDbType.Int).Value = staticRow["isiTextAlignment"];
                    cmd.Parameters.Add("@customText", SqlDbType.NVarChar).Value = staticRow["isiCustomText"];

                    cmd.ExecuteNonQuery();
                }
            }

            int dynRowId;
            foreach (DataRow dynRow in dataset.Tables["ImageDynamicGroup"].Rows)
            {
                // Existing groups store only their layout id and idgGroupId.
                dynRowId = Convert.ToInt32(dynRow["idgid"]);

                if (dynRowId >= 0)
                {
                    cmd.CommandText = "UPDATE ImageDynamicGroup\r\n" +
                                      "    SET idgILid = @layoutId, idgGroupId = @groupId\r\n" +
                                      "    WHERE idgid = @groupRowId";

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@groupRowId", SqlDbType.Int).Value = dynRowId;
                    cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = dynRow["idgILid"];
                    cmd.Parameters.Add("@groupId", SqlDbType.Int).Value = dynRow["idgGroupId"];

                    cmd.ExecuteNonQuery();
                }
            }

            int dynItemRowId;
            DataRow dynItemRow;
            // An index loop is used because the row position becomes idiOrder. Positions count
            // across the whole table, not per group: items at rows 0 and 1 of one group and rows 2
            // and 3 of another get orders 0, 1, 2 and 3, which keeps each group's relative order.
            for (int i = 0; i < dataset.Tables["ImageDynamicItem"].Rows.Count; i++)
            {
                dynItemRow = dataset.Tables["ImageDynamicItem"].Rows[i];
                dynItemRowId = Convert.ToInt32(dynItemRow["idiid"]);

                if (dynItemRowId >= 0)
                {
                    cmd.CommandText = "UPDATE ImageDynamicItem\r\n" +
                                      "    SET idiIDGid = @groupRowId, idiITid = @imageTypeId, idiOrder = @order, idiLogoCaptionDisabled = @isLogoCaptionDisabled, idiFontName = @fontName\r\n" +
                                      "    WHERE idiid = @dynamicId";

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@dynamicId", SqlDbType.Int).Value = dynItemRowId;
                    cmd.Parameters.Add("@groupRowId", SqlDbType.Int).Value = dynItemRow["idiIDGid"];
                    cmd.Parameters.Add("@imageTypeId", SqlDbType.Int).Value = dynItemRow["idiITid"];
                    cmd.Parameters.Add("@order", SqlDbType.Int).Value = i;
                    cmd.Parameters.Add("@isLogoCaptionDisabled", SqlDbType.Bit).Value = dynItemRow["idiLogoCaptionDisabled"];
                    cmd.Parameters.Add("@fontName", SqlDbType.NVarChar).Value = dynItemRow["idiFontName"];

                    cmd.ExecuteNonQuery();
                }
            }

            cmd.Connection.Close();
        }

        /// <summary>
        /// Inserts every new layout and, under each layout in the document, each new static item,
        /// new dynamic group and new dynamic item, reached through the Layout2StaticItem,
        /// Layout2DynamicGroup and DynamicGroup2DynamicItem relations. Inserted parents get their
        /// real ids from SCOPE_IDENTITY so their new children can point at them. Rows with
        /// non-negative ids are not written again.
        /// </summary>
        private void CreateImageLayouts(DataSet dataset)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);

            cmd.Connection.Open();

            int rowId;
            foreach (DataRow layoutRow in dataset.Tables["ImageLayout"].Rows)
            {
                // ilIsFirstLastOnly is inserted as the literal 0; the UPDATE in UpdateImageLayouts
                // never writes that column.
                cmd.CommandText = "INSERT INTO ImageLayout(ilILTid, ilName, ilIsStretchToFit, ilIsEqualRowHeights, ilICTid, ilRowCount, ilColumnCount, ilIsGroupVertical, \r\n" +
                                  "                          ilIsTimePointVertical, ilGroupCount, ilIsTxChartLayout, ilIsDefault, ilIsInactive, ilIsFirstLastOnly, ilIsDefaultImport, ilPrintOrientation, ilImagePrintLayout)\r\n" +
                                  "              VALUES(@layoutType, @name, @isStretchToFit, @isEqualRowHeights, @controlType, @rowCount, @colCount, @isGroupVertical,\r\n" +
                                  "                     @isTimePointVertical, @groupCount, @isTxChartLayout, @isDefault, @isInactive, 0, @isDefaultImport, @printOrientation, @isImagePrintLayout);\r\n" +
                                  "SELECT SCOPE_IDENTITY();";

                // For an existing layout rowId stays its stored ilid, so new child items under it
                // are inserted with that id.
                rowId = Convert.ToInt32(layoutRow["ilid"]);

                if (rowId < 0)
                {
                    var layoutType = (ImageLayoutType)Convert.ToInt32(layoutRow["ilILTid"]);

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@layoutType", SqlDbType.Int).Value = layoutType;
                    cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = layoutRow["ilName"];
                    cmd.Parameters.Add("@isStretchToFit", SqlDbType.Bit).Value = layoutRow["ilIsStretchToFit"];
                    cmd.Parameters.Add("@isEqualRowHeights", SqlDbType.Bit).Value = layoutRow["ilIsEqualRowHeights"];
                    cmd.Parameters.Add("@controlType", SqlDbType.Int).Value = layoutRow["ilICTid"];
                    cmd.Parameters.Add("@isTxChartLayout", SqlDbType.Bit).Value = layoutRow["ilIsTxChartLayout"];
                    cmd.Parameters.Add("@isDefault", SqlDbType.Bit).Value = layoutRow["ilIsDefault"];
                    cmd.Parameters.Add("@isDefaultImport", SqlDbType.Bit).Value = layoutRow["ilIsDefaultImport"];
                    cmd.Parameters.Add("@isInactive", SqlDbType.Bit).Value = layoutRow["ilIsInactive"];
                    cmd.Parameters.Add("@printOrientation", SqlDbType.Int).Value = layoutRow["ilPrintOrientation"];
                    cmd.Parameters.Add("@isImagePrintLayout", SqlDbType.Bit).Value = layoutRow["ilImagePrintLayout"];
                    
                    if (layoutType == ImageLayoutType.StaticLayout ||
                        layoutType == ImageLayoutType.ComparisonLayout)
                    {
                        cmd.Parameters.Add("@rowCount", SqlDbType.Int).Value = layoutRow["ilRowCount"];
                        cmd.Parameters.Add("@colCount", SqlDbType.Int).Value = layoutRow["ilColumnCount"];

                        cmd.Parameters.Add("@isGroupVertical", SqlDbType.Bit).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@isTimePointVertical", SqlDbType.Bit).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@groupCount", SqlDbType.Int).Value = System.DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@rowCount", SqlDbType.Int).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@colCount", SqlDbType.Int).Value = System.DBNull.Value;
                        cmd.Parameters.Add("@isGroupVertical", SqlDbType.Bit).Value = layoutRow["ilIsGroupVertical"];
                        cmd.Parameters.Add("@isTimePointVertical", SqlDbType.Bit).Value = layoutRow["ilIsTimePointVertical"];
                        cmd.Parameters.Add("@groupCount", SqlDbType.Int).Value = layoutRow["ilGroupCount"];
                    }

                    // The new layout's identity replaces the negative id for the child inserts
                    // below; the DataRow itself keeps its negative value.
                    rowId = System.Convert.ToInt32(cmd.ExecuteScalar());
                }

                int staticRowId;
                // Children are found through the relation by matching the document's ilid values,
                // negative ones included, so new items of a new layout are reached before any
                // database id exists.
                foreach (DataRow staticRow in layoutRow.GetChildRows("Layout2StaticItem"))
                {
                    staticRowId = Convert.ToInt32(staticRow["isiid"]);

                    if (staticRowId < 0)
                    {
                        cmd.CommandText = "INSERT INTO ImageStaticItem(isiILid, isiRow, isiColumn, isiRowSpan, isiColumnSpan, isiITid, isiImportOrder, isiDefaultTimePoint, isiItemType, isiAbsoluteWidth, isiAbsoluteHeight, isiLogoCaptionDisabled, isiFontName, isiTextAlignment, isiCustomText)\r\n" +
                                          "          VALUES(@layoutId, @row, @col, @rowSpan, @colSpan, @imageTypeId, @importOrder, @defaultTimePoint, @itemType, @staticWidthPercent, @staticHeightPercent, @isLogoCaptionDisabled, @fontName, @textAlignment, @customText)";

                        cmd.Parameters.Clear();
                        // isiILid comes from rowId, the stored layout id, not from the row's own
                        // isiILid, which may be negative.
                        cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = rowId;
                        cmd.Parameters.Add("@row", SqlDbType.Int).Value = staticRow["isiRow"];
                        cmd.Parameters.Add("@col", SqlDbType.Int).Value = staticRow["isiColumn"];
                        cmd.Parameters.Add("@rowSpan", SqlDbType.Int).Value = staticRow["isiRowSpan"];
                        cmd.Parameters.Add("@colSpan", SqlDbType.Int).Value = staticRow["isiColumnSpan"];
                        cmd.Parameters.Add("@importOrder", SqlDbType.Int).Value = staticRow["isiImportOrder"];
                        cmd.Parameters.Add("@imageTypeId", SqlDbType.Int).Value = staticRow["isiITid"];
                        cmd.Parameters.Add("@defaultTimePoint", SqlDbType.Int).Value = staticRow["isiDefaultTimePoint"];
                        cmd.Parameters.Add("@itemType", SqlDbType.Int).Value = staticRow["isiItemType"];
                        cmd.Parameters.Add("@staticWidthPercent", SqlDbType.Int).Value = staticRow["isiAbsoluteWidth"];
                        cmd.Parameters.Add("@staticHeightPercent", SqlDbType.Int).Value = staticRow["isiAbsoluteHeight"];
                        cmd.Parameters.Add("@isLogoCaptionDisabled", SqlDbType.Bit).Value = staticRow["isiLogoCaptionDisabled"];
                        cmd.Parameters.Add("@fontName", SqlDbType.NVarChar).Value = staticRow["isiFontName"];
                        cmd.Parameters.Add("@textAlignment", SqlDbType.Int).Value = staticRow["isiTextAlignment"];
                        cmd.Parameters.Add("@customText", SqlDbType.NVarChar).Value = staticRow["isiCustomText"];

                        cmd.ExecuteNonQuery();
                    }
                }
                
                int dynRowId;
                foreach (DataRow dynRow in layoutRow.GetChildRows("Layout2DynamicGroup"))
                {
                    dynRowId = Convert.ToInt32(dynRow["idgid"]);

                    if (dynRowId < 0)
                    {
                        cmd.CommandText = "INSERT INTO ImageDynamicGroup(idgILid, idgGroupId)\r\n" +
                                          "              VALUES(@layoutId, @groupId);\r\n" +
                                          "SELECT SCOPE_IDENTITY();";

                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@layoutId", SqlDbType.Int).Value = rowId;
                        cmd.Parameters.Add("@groupId", SqlDbType.Int).Value = dynRow["idgGroupId"];

                        // A new group's identity is kept in dynRowId so its new items can
                        // reference it; an existing group keeps its stored idgid.
                        dynRowId = System.Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    int dynItemCount = dynRow.GetChildRows("DynamicGroup2DynamicItem").Length;

                    int dynItemRowId;
                    DataRow dynItemRow;
                    for (int i = 0; i < dynItemCount; i++)
                    {
                        dynItemRow = dynRow.GetChildRows("DynamicGroup2DynamicItem")[i];
                        dynItemRowId = Convert.ToInt32(dynItemRow["idiid"]);

                        // Only new items are inserted here; existing ones were already updated by
                        // UpdateImageLayouts.
                        if (dynItemRowId < 0)
                        {
                            cmd.CommandText = "INSERT INTO ImageDynamicItem(idiIDGid, idiITid, idiOrder, idiLogoCaptionDisabled, idiFontName)\r\n" +
                                              "              VALUES(@groupRowId, @imageTypeId, @order, @isLogoCaptionDisabled, @fontName)";

                            cmd.Parameters.Clear();
                            cmd.Parameters.Add("@groupRowId", SqlDbType.Int).Value = dynRowId;
                            cmd.Parameters.Add("@imageTypeId", SqlDbType.Int).Value = dynItemRow["idiITid"];
                            // A new item's order is its position in the whole ImageDynamicItem
                            // table, the same numbering UpdateImageLayouts gives existing items.
                            cmd.Parameters.Add("@order", SqlDbType.Int).Value = dataset.Tables["ImageDynamicItem"].Rows.IndexOf(dynItemRow);
                            cmd.Parameters.Add("@isLogoCaptionDisabled", SqlDbType.Bit).Value = dynItemRow["idiLogoCaptionDisabled"];
                            cmd.Parameters.Add("@fontName", SqlDbType.NVarChar).Value = dynItemRow["idiFontName"];

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }

            cmd.Connection.Close();
        }

        /// <summary>
        /// Maps a row from a SELECT * on ImageType to an ImageType, reading each column by name, so
        /// every column used here must be in the result. A NULL itLogoBytes becomes a null array; a
        /// NULL itName fails the direct cast, and the Convert calls throw on NULL in the numeric
        /// and flag columns.
        /// </summary>
        private ImageType ConvertDataRowToImageType(DataRow row)
        {
            int id = Convert.ToInt32(row["itid"]);
            string name = (String)row["itName"];
            int smallWidth = Convert.ToInt32(row["itSmallWidth"]);
            int smallHeight = Convert.ToInt32(row["itSmallHeight"]);
            int largeWidth = Convert.ToInt32(row["itLargeWidth"]);
            int largeHeight = Convert.ToInt32(row["itLargeHeight"]);
            bool isFacial = Convert.ToBoolean(row["itIsFacial"]);
            bool isXray = Convert.ToBoolean(row["itIsXray"]);
            bool isImportMirrored = Convert.ToBoolean(row["itIsImportMirrored"]);
            bool isImportFlipped = Convert.ToBoolean(row["itIsImportFlipped"]);
            int importRotation = Convert.ToInt32(row["itImportRotation"]);
            bool isLogo = Convert.ToBoolean(row["itIsLogo"]);
            // The is-DBNull test must come first, since casting DBNull to byte[] would throw.
            byte[] logoBytes = row["itLogoBytes"] is DBNull ? (byte[])null : (byte[])row["itLogoBytes"];
            bool isDefaultImage = Convert.ToBoolean(row["itIsDefaultImage"]);
            bool isInactive = Convert.ToBoolean(row["itIsInactive"]);
            int indexOrder = Convert.ToInt32(row["itOrder"]);
            bool isHidden = Convert.ToBoolean(row["itIsHidden"]);
            bool isExternal = Convert.ToBoolean(row["itIsExternal"]);
            

            return new ImageType(id, name, smallWidth, smallHeight, largeWidth, largeHeight, isFacial, isXray,
                                isImportMirrored, isImportFlipped, importRotation, isLogo, logoBytes, isDefaultImage,
                                isInactive, indexOrder, isHidden, isExternal);
        }

        /// <summary>
        /// Returns the image type flagged itIsDefaultImage, or null if none is. With several
        /// flagged, the first row of an unordered result is used.
        /// </summary>
        public ImageType GetDefaultImageType()
        {
            List<ImageType> imageTypes = new List<ImageType>();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = _sqlTimeout;
                cmd.Connection = new SqlConnection(_sqlConnectionString);
                cmd.CommandText = "SELECT * FROM ImageType WHERE itIsDefaultImage = 1";

                DataSet dataset = new DataSet("ImageTypes");

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataset, "ImageTypes");

                ImageType imageType = null;

                if (dataset.Tables["ImageTypes"].Rows.Count > 0)
                    imageType = this.ConvertDataRowToImageType(dataset.Tables["ImageTypes"].Rows[0]);

                return imageType;
            }
            catch (Exception e)
            {
                throw e;
            }	 
        }

        /// <summary>
        /// Inserts a time point for the patient and returns it with its new teid. The returned
        /// TimePoint is built with the three-argument constructor, so it carries no phase, archive
        /// data or birth date.
        /// </summary>
        public TimePoint AddTimePoint(int patientId, string name, DateTime timestamp)
        {
            SqlConnection conn = new SqlConnection(_sqlConnectionString);
            conn.Open();

            var cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = _sqlTimeout;

            Object result;

            // Outside stand-alone mode the patient's current paPHid is read first and stored as
            // tePHid, on the same open connection as the insert.
            if (!this._isStandAloneImaging)
            {
                cmd.CommandText = "SELECT paPHid FROM Patient WHERE paid = @patientId";
                cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;
                result = cmd.ExecuteScalar();

                cmd.CommandText = "INSERT INTO TimePoint (teDescr, teDateTime, tePAid, tePHid) " +
                                    "VALUES(@name, @timestamp, @patientId, @phaseId); " +
                                    "SELECT SCOPE_IDENTITY();";
                // The parameters are cleared so the insert starts from a fresh set and @patientId
                // from the lookup is not added a second time.
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = name;
                cmd.Parameters.Add("@timestamp", SqlDbType.DateTime).Value = timestamp;
                cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;
                cmd.Parameters.Add("@phaseId", SqlDbType.Int).Value = result;
            }
            else
            {
                cmd.CommandText = "INSERT INTO TimePoint (teDescr, teDateTime, tePAid) " +
                                    "VALUES(@name, @timestamp, @patientId); " +
                                    "SELECT SCOPE_IDENTITY();";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = name;
                cmd.Parameters.Add("@timestamp", SqlDbType.DateTime).Value = timestamp;
                cmd.Parameters.Add("@patientId", SqlDbType.Int).Value = patientId;
            }

            // The batch ends in SELECT SCOPE_IDENTITY(), so ExecuteScalar returns the new teid as
            // a decimal, converted here to Int32.
            var timePointId = Convert.ToInt32(cmd.ExecuteScalar());
            conn.Close();

            return new TimePoint(timePointId, name, timestamp);
        }

        /// <summary>
        /// Updates only the stored description and date of the time point with timepoint.Id;
        /// patient, phase and archive columns stay unchanged.
        /// </summary>
        public void SaveTimePoint(int patientId, TimePoint timepoint)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "UPDATE TimePoint SET teDescr = @name, teDateTime = @timestamp WHERE teid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = timepoint.Id;
            cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = timepoint.Name;
            cmd.Parameters.Add("@timestamp", SqlDbType.DateTime).Value = timepoint.Timestamp;

            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }

        /// <summary>
        /// Returns the ilid of a layout flagged ilIsTxChartLayout, or -1 when none is. With several
        /// flagged layouts, ExecuteScalar takes the first row of an unordered result.
        /// </summary>
        public int GetTreatmentChartLayoutId()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);

            try
            {
                cmd.Connection.Open();
                cmd.CommandText = "SELECT ilid FROM ImageLayout WHERE ilIsTxChartLayout = 1";
                object result = cmd.ExecuteScalar();
                int layoutId = -1;

                if (result != null && result != DBNull.Value)
                    layoutId = System.Convert.ToInt32(result);

                cmd.Connection.Close();

                return layoutId;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns TimePointLookup rows that have a tmOrder, sorted by it; rows with NULL tmOrder
        /// are left out. SaveDefaultTimePoints treats this list as the stored state, so it never
        /// deletes or updates those rows.
        /// </summary>
        public List<DefaultTimePoint> GetDefaultTimePoints()
        {
            List<DefaultTimePoint> defaultTimePoints = new List<DefaultTimePoint>();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandText = "SELECT tmid, tmDescr, tmOrder FROM TimePointLookup WHERE NOT tmOrder IS NULL ORDER BY tmOrder ASC";

            try
            {
                cmd.Connection.Open();
                SqlDataReader rdr = cmd.ExecuteReader();

                while (rdr.Read())
                {
                    defaultTimePoints.Add(new DefaultTimePoint(System.Convert.ToInt32(rdr["tmid"].ToString()),
                                                               rdr["tmDescr"].ToString(),
                                                               System.Convert.ToInt32(rdr["tmOrder"])));
                }

                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }

            return defaultTimePoints;
        }

        /// <summary>
        /// Compares the new list with the stored types from GetImageTypes, using DataHelper to pick
        /// changed and added items, and writes those back with updates before inserts. Types
        /// missing from the new list are not deleted.
        /// </summary>
        public void SaveImageTypes(List<ImageType> newImageTypes)
        {
            List<ImageType> oldImageTypes = GetImageTypes();

            List<ImageType> updatedImageTypes = DataHelper.GetUpdatedItems<ImageType>(newImageTypes, oldImageTypes);
            List<ImageType> addedImageTypes = DataHelper.GetAddedItems<ImageType>(newImageTypes, oldImageTypes);

            UpdateImageTypes(updatedImageTypes);
            AddImageTypes(addedImageTypes);
        }

        /// <summary>
        /// Sets paDefaultImageFile to NULL for every patient, since the UPDATE has no WHERE clause;
        /// paDefaultImageChangeDate keeps its value.
        /// </summary>
        public void ClearDefaultImageFileField()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Connection.Open();
            cmd.CommandText = "UPDATE Patient SET paDefaultImageFile = NULL";
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();

        }

        /// <summary>
        /// A null list is ignored; each type is updated on its own connection, so a failure part
        /// way leaves the earlier updates stored.
        /// </summary>
        private void UpdateImageTypes(List<ImageType> imageTypes)
        {
            if (imageTypes == null)
                return;

            foreach (ImageType imageType in imageTypes)
            {
                this.UpdateImageType(imageType);
            }
        }

        /// <summary>
        /// A null list is ignored; as with updates, each insert runs on its own connection and
        /// earlier inserts remain if a later one fails.
        /// </summary>
        private void AddImageTypes(List<ImageType> imageTypes)
        {
            if (imageTypes == null)
                return;

            foreach (ImageType imageType in imageTypes)
            {
                this.AddImageType(imageType);
            }
        }

        /// <summary>
        /// Stores the default image file name and its change date for one patient.
        /// </summary>
        public void SetDefaultImageFields(int patientId, String filename, DateTimeOffset changeDate)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = patientId;
            cmd.Parameters.Add("@filename", SqlDbType.NVarChar).Value = filename;

            // In stand-alone mode only the clock time of the offset value is sent as a DateTime
            // and the offset is dropped: 10:00 at +02:00 is stored as 10:00. Otherwise the full
            // DateTimeOffset is sent.
            if (this._isStandAloneImaging)
                cmd.Parameters.Add("@changeDate", SqlDbType.DateTime).Value = changeDate.DateTime;
            else
                cmd.Parameters.Add("@changeDate", SqlDbType.DateTimeOffset).Value = changeDate;

            cmd.Connection.Open();
            cmd.CommandText = "UPDATE Patient SET paDefaultImageFile = @filename, paDefaultImageChangeDate = @changeDate WHERE paid = @id";
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }

        /// <summary>
        /// Overwrites every stored column of the image type with this itid from the object's
        /// properties.
        /// </summary>
        private void UpdateImageType(ImageType imageType)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandText = "UPDATE ImageType SET itName = @name, itSmallWidth = @smallWidth, itSmallHeight = @smallHeight, itLargeWidth = @largeWidth, itLargeHeight = @largeHeight,\r\n" +
                                 "    itIsFacial = @isFacial, itIsXray = @isXray, itIsImportMirrored = @isImportMirrored, itIsImportFlipped = @isImportFlipped, itImportRotation = @importRotation, \r\n" +
                                 "    itIsLogo = @isLogo, itLogoBytes = @logoBytes, itIsDefaultImage = @isDefaultImage, itIsInactive = @isInactive, itOrder = @indexOrder, itIsHidden = @isHidden,\r\n" +
                                 "    itIsExternal = @isExternal\r\n" +
                                 "    WHERE itid = @id";
            cmd.CommandTimeout = _sqlTimeout;
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = imageType.Id;
            cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = imageType.Name;
            cmd.Parameters.Add("@smallWidth", SqlDbType.Int).Value = imageType.SmallWidth;
            cmd.Parameters.Add("@smallHeight", SqlDbType.Int).Value = imageType.SmallHeight;
            cmd.Parameters.Add("@largeWidth", SqlDbType.Int).Value = imageType.LargeWidth;
            cmd.Parameters.Add("@largeHeight", SqlDbType.Int).Value = imageType.LargeHeight;
            cmd.Parameters.Add("@isFacial", SqlDbType.Bit).Value = imageType.IsFacial;
            cmd.Parameters.Add("@isXray", SqlDbType.Bit).Value = imageType.IsXray;
            cmd.Parameters.Add("@isImportMirrored", SqlDbType.Bit).Value = imageType.IsImportMirrored;
            cmd.Parameters.Add("@isImportFlipped", SqlDbType.Bit).Value = imageType.IsImportFlipped;
            cmd.Parameters.Add("@importRotation", SqlDbType.Int).Value = imageType.ImportRotation;
            cmd.Parameters.Add("@isLogo", SqlDbType.Bit).Value = imageType.IsLogo;
            cmd.Parameters.Add("@isDefaultImage", SqlDbType.Bit).Value = imageType.IsDefaultImage;
            cmd.Parameters.Add("@isInactive", SqlDbType.Bit).Value = imageType.IsInactive;
            cmd.Parameters.Add("@indexOrder", SqlDbType.Int).Value = imageType.IndexOrder;
            cmd.Parameters.Add("@isHidden", SqlDbType.Bit).Value = imageType.IsHidden;
            cmd.Parameters.Add("@isExternal", SqlDbType.Bit).Value = imageType.IsExternalFile;

            // Logo bytes are stored only when the type is a logo and has bytes; otherwise
            // itLogoBytes is set to NULL, so turning IsLogo off discards a stored logo.
            if (imageType.IsLogo && imageType.LogoBytes != null)
                cmd.Parameters.Add("@logoBytes", SqlDbType.Image).Value = imageType.LogoBytes;
            else
                cmd.Parameters.Add("@logoBytes", SqlDbType.Image).Value = DBNull.Value;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Inserts one image type with all its values and the same logo rule as UpdateImageType.
        /// </summary>
        private void AddImageType(ImageType imageType)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            // A positive Id is inserted as the itid itself, with IDENTITY_INSERT switched on
            // around the statement, so the row keeps the id the caller gave; an Id of zero or less
            // lets the identity column pick one.
            if (imageType.Id > 0)
            {
                cmd.CommandText = "SET IDENTITY_INSERT [dbo].[ImageType] ON\r\nINSERT INTO ImageType (itid, itName, itSmallWidth, itSmallHeight, itLargeWidth, itLargeHeight, itIsFacial, itIsXray, itIsImportMirrored, itIsImportFlipped, \r\n                         itImportRotation, itIsLogo, itLogoBytes, itIsDefaultImage, itIsInactive, itOrder, itIsHidden, itIsExternal) \r\n        VALUES(@id, @name, @smallWidth, @smallHeight, @largeWidth, @largeHeight, @isFacial, @isXray, @isImportMirrored, @isImportFlipped,\r\n                         @importRotation, @isLogo, @logoBytes, @isDefaultImage, @isInactive, @indexOrder, @isHidden, @isExternal)\r\nSET IDENTITY_INSERT [dbo].[ImageType] OFF";
            }
            else
            {
                cmd.CommandText = "INSERT INTO ImageType (itName, itSmallWidth, itSmallHeight, itLargeWidth, itLargeHeight, itIsFacial, itIsXray, itIsImportMirrored, itIsImportFlipped, \r\n                         itImportRotation, itIsLogo, itLogoBytes, itIsDefaultImage, itIsInactive, itOrder, itIsHidden, itIsExternal) \r\n        VALUES(@name, @smallWidth, @smallHeight, @largeWidth, @largeHeight, @isFacial, @isXray, @isImportMirrored, @isImportFlipped,\r\n                         @importRotation, @isLogo, @logoBytes, @isDefaultImage, @isInactive, @indexOrder, @isHidden, @isExternal)";
            }
            cmd.CommandTimeout = _sqlTimeout;
            // @id is added in both cases; the plain INSERT text does not use it.
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = imageType.Id;
            cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = imageType.Name;
            cmd.Parameters.Add("@smallWidth", SqlDbType.Int).Value = imageType.SmallWidth;
            cmd.Parameters.Add("@smallHeight", SqlDbType.Int).Value = imageType.SmallHeight;
            cmd.Parameters.Add("@largeWidth", SqlDbType.Int).Value = imageType.LargeWidth;
            cmd.Parameters.Add("@largeHeight", SqlDbType.Int).Value = imageType.LargeHeight;
            cmd.Parameters.Add("@isFacial", SqlDbType.Bit).Value = imageType.IsFacial;
            cmd.Parameters.Add("@isXray", SqlDbType.Bit).Value = imageType.IsXray;
            cmd.Parameters.Add("@isImportMirrored", SqlDbType.Bit).Value = imageType.IsImportMirrored;
            cmd.Parameters.Add("@isImportFlipped", SqlDbType.Bit).Value = imageType.IsImportFlipped;
            cmd.Parameters.Add("@importRotation", SqlDbType.Int).Value = imageType.ImportRotation;
            cmd.Parameters.Add("@isLogo", SqlDbType.Bit).Value = imageType.IsLogo;
            cmd.Parameters.Add("@isDefaultImage", SqlDbType.Bit).Value = imageType.IsDefaultImage;
            cmd.Parameters.Add("@isInactive", SqlDbType.Bit).Value = imageType.IsInactive;
            cmd.Parameters.Add("@indexOrder", SqlDbType.Int).Value = imageType.IndexOrder;
            cmd.Parameters.Add("@isHidden", SqlDbType.Bit).Value = imageType.IsHidden;
            cmd.Parameters.Add("@isExternal", SqlDbType.Bit).Value = imageType.IsExternalFile;

            if (imageType.IsLogo && imageType.LogoBytes != null)
                cmd.Parameters.Add("@logoBytes", SqlDbType.Image).Value = imageType.LogoBytes;
            else
                cmd.Parameters.Add("@logoBytes", SqlDbType.Image).Value = DBNull.Value;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Brings TimePointLookup in line with the new list. A stored entry whose Id is absent from
        /// the new list is deleted, an entry with a negative Id is inserted, and an entry whose Id
        /// is stored but differs by Equals is updated; deletes run first, then updates, then
        /// inserts. Example: stored 1, 2, 3 and new 2 (renamed), 3, -1 gives delete 1, update 2 and
        /// one insert.
        /// </summary>
        public void SaveDefaultTimePoints(List<DefaultTimePoint> newDefaultTimePoints)
        {
            List<DefaultTimePoint> deletedDefaultTimePoints = new List<DefaultTimePoint>();
            List<DefaultTimePoint> updatedDefaultTimePoints = new List<DefaultTimePoint>();
            List<DefaultTimePoint> addedDefaultTimePoints = new List<DefaultTimePoint>();

            List<DefaultTimePoint> oldDefaultTimePoints = GetDefaultTimePoints();

            //Find deleted default time points
            DefaultTimePoint timePoint = null;
            foreach (DefaultTimePoint oldDefaultTimePoint in oldDefaultTimePoints)
            {
                if (!newDefaultTimePoints.Exists(point => point.Id == oldDefaultTimePoint.Id))
                    deletedDefaultTimePoints.Add(oldDefaultTimePoint);
            }

            //Find new and changed default time points
            foreach (DefaultTimePoint newDefaultTimePoint in newDefaultTimePoints)
            {
                // A negative Id marks an entry not yet stored; it is inserted without its Id.
                if (newDefaultTimePoint.Id < 0)
                    addedDefaultTimePoints.Add(newDefaultTimePoint);
                else
                {
                    timePoint = oldDefaultTimePoints.Find(point => point.Id == newDefaultTimePoint.Id);

                    // Find returns null for a non-negative Id that is not among the stored
                    // entries, and such an entry is skipped entirely.
                    if (timePoint != null && !timePoint.Equals(newDefaultTimePoint))
                        updatedDefaultTimePoints.Add(newDefaultTimePoint);
                }
            }

            DeleteDefaultTimePoints(deletedDefaultTimePoints);
            UpdateDefaultTimePoints(updatedDefaultTimePoints);
            AddDefaultTimePoints(addedDefaultTimePoints);
        }

        /// <summary>
        /// A null list is ignored; each entry is deleted with its own command and connection.
        /// </summary>
        private void DeleteDefaultTimePoints(List<DefaultTimePoint> defaultTimePoints)
        {
            if (defaultTimePoints == null)
                return;

            foreach (DefaultTimePoint defaultTimePoint in defaultTimePoints)
            {
                this.DeleteDefaultTimePoint(defaultTimePoint);
            }
        }

        private void UpdateDefaultTimePoints(List<DefaultTimePoint> defaultTimePoints)
        {
            if (defaultTimePoints == null)
                return;

            foreach (DefaultTimePoint defaultTimePoint in defaultTimePoints)
            {
                this.UpdateDefaultTimePoint(defaultTimePoint);
            }
        }

        private void AddDefaultTimePoints(List<DefaultTimePoint> defaultTimePoints)
        {
            if (defaultTimePoints == null)
                return;

            foreach (DefaultTimePoint defaultTimePoint in defaultTimePoints)
            {
                this.AddDefaultTimePoint(defaultTimePoint);
            }
        }

        /// <summary>
        /// Deletes the lookup row with this tmid; an unknown id deletes nothing.
        /// </summary>
        private void DeleteDefaultTimePoint(DefaultTimePoint defaultTimePoint)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "DELETE FROM TimePointLookup WHERE tmid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = defaultTimePoint.Id;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void UpdateDefaultTimePoint(DefaultTimePoint defaultTimePoint)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "UPDATE TimePointLookup SET tmDescr = @name, tmOrder = @order WHERE tmid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = defaultTimePoint.Id;
            cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = defaultTimePoint.Name;
            cmd.Parameters.Add("@order", SqlDbType.Int).Value = defaultTimePoint.Order;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The entry's own Id, negative for new entries, is not sent; the table assigns the new
        /// tmid.
        /// </summary>
        private void AddDefaultTimePoint(DefaultTimePoint defaultTimePoint)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;

            cmd.CommandText = "INSERT INTO TimePointLookup (tmDescr, tmOrder) VALUES(@name, @order)";

            cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = defaultTimePoint.Name;
            cmd.Parameters.Add("@order", SqlDbType.Int).Value = defaultTimePoint.Order;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the paid of a patient with this paPrimaryCode, or -1 when no row matches. If
        /// several patients share the code, the first row of an unordered result is used.
        /// </summary>
        public int GetPatientId(String primaryCode)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "SELECT paid FROM Patient WHERE paPrimaryCode = @primaryCode";
            cmd.Parameters.Add("@primaryCode", SqlDbType.NVarChar).Value = primaryCode;

            try
            {
                cmd.Connection.Open();
                object result = cmd.ExecuteScalar();
                cmd.Connection.Close();

                if (result == null)
                    return -1;

                return Convert.ToInt32(result);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes the Patient row with this paid; an unknown id deletes nothing.
        /// </summary>
        public void DeletePatient(int patientId)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "DELETE FROM Patient WHERE paid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = patientId;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes by timepoint.Id alone; the object's other values are not used.
        /// </summary>
        public void DeleteTimePoint(TimePoint timepoint)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "DELETE FROM TimePoint WHERE teid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = timepoint.Id;

            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Runs a patient search and returns its result table, or null if the fill produced no
        /// table. FastFindHelper turns the search text and parameters into query items and builds
        /// the command around the select text chosen here; this method adds the connection and
        /// timeout.
        /// </summary>
        public DataTable GetPatients(string searchString,
                                List<FastFindParameter> searchParameters, ReportTableType searchType,
                                ReportTableType selectionType, List<int> statusFilterIds, Boolean isViewPointDatabase)
        {
            // When isViewPointDatabase is true the select joins Orthodontist and Status; the other
            // form has no orthodontist columns and fills stAbbr and paPhone with '' and stid with
            // -1. Both expose paid a second time as RecordId and fall back to paFirstName for a
            // NULL nickname.
            var selectStatementFiller = (isViewPointDatabase == true)
                ? "SELECT     Patient.paid AS RecordId, Patient.paid, Patient.paTitle, Patient.paFirstName, Patient.paMiddleInitial, Patient.paLastName, Patient.paGender, \r\n" +
                                "                      ISNULL(Patient.paNickName, Patient.paFirstName) AS 'paNickName', Patient.paPrimaryCode, Patient.paFullName, ISNULL(Patient.paTag, '') AS 'paTag', Status.stAbbr, \r\n" +
                                "                      Status.stid, Patient.paBirthDate, Patient.paAgeYears, Patient.paAgeMonthsFromYearBoundary, Patient.paDefaultImageFile, Patient.paORid, \r\n" +
                                "                      Orthodontist.orAbbr AS paORAbbr, Orthodontist.orName AS paORName, Patient.paPhone\r\n" +
                                "FROM         Patient LEFT OUTER JOIN\r\n" +
                                "                      Orthodontist ON Orthodontist.orid = Patient.paORid LEFT OUTER JOIN\r\n" +
                                "                      Status ON Status.stid = Patient.paSTid"
                : "SELECT     paid AS RecordId, paid, paTitle, paFirstName, paMiddleInitial, paLastName, paGender, ISNULL(paNickName, paFirstName) AS 'paNickName', paPrimaryCode, paFullName, \r\n" +
                                "                      ISNULL(paTag, '') AS 'paTag', '' AS stAbbr, - 1 AS stid, paBirthDate, paAgeYears, paAgeMonthsFromYearBoundary, paDefaultImageFile, '' AS paPhone\r\n" +
                                "FROM         Patient"; 

            var queryItems = FastFindHelper.ConvertSearchParametersToQueryItems(searchString, searchParameters, searchType, ".");
            SqlCommand cmd = FastFindHelper.GetSqlCommand(searchType, selectionType, queryItems,
                                                          selectStatementFiller, 0, statusFilterIds);

            // The command from the helper has no connection yet, so it gets one here together with
            // the timeout.
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;

            SqlDataAdapter da = new SqlDataAdapter(cmd);

            try
            {
                DataSet dataSet = new DataSet("FastFind");
                da.Fill(dataSet, "FastFind");
                
                // Fill adds the FastFind table, so the first table is the search result.
                if (dataSet != null && dataSet.Tables.Count > 0)
                    return dataSet.Tables[0];

                return null;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Loads one patient by paid, builds it with DataHelper.CreateObject from the reader's
        /// current row, and returns null when no row matches. The isViewPointDatabase form adds the
        /// orthodontist columns; both forms return '' for stAbbr and -1 for stid.
        /// </summary>
        public Patient GetPatient(int patientId, Boolean isViewPointDatabase)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            if (isViewPointDatabase)
            {
                cmd.CommandText = "SELECT     Patient.paid, Patient.paTitle, Patient.paFirstName, Patient.paMiddleInitial, Patient.paLastName, Patient.paGender, ISNULL(Patient.paNickName, Patient.paFirstName) \r\n" +
                        "                      AS 'paNickName', Patient.paPrimaryCode, Patient.paFullName, ISNULL(Patient.paTag, '') AS 'paTag', '' AS stAbbr, - 1 AS stid, Patient.paBirthDate, Patient.paAgeYears, \r\n" +
                        "                      Patient.paAgeMonthsFromYearBoundary, Patient.paORid, Orthodontist.orAbbr AS paORAbbr, Orthodontist.orName AS paORName\r\n" +
                        "FROM         Patient LEFT OUTER JOIN\r\n" +
                        "                      Orthodontist ON Orthodontist.orid = Patient.paORid\r\n" +
                        "WHERE     (Patient.paid = @id)";
            }
            else
            {
                cmd.CommandText = "SELECT     paid, paTitle, paFirstName, paMiddleInitial, paLastName, paGender, ISNULL(paNickName, paFirstName) AS 'paNickName', paPrimaryCode, paFullName, \r\n" +
                                        "                      ISNULL(paTag, '') AS 'paTag', '' AS stAbbr, - 1 AS stid, paBirthDate, paAgeYears, paAgeMonthsFromYearBoundary\r\n" +
                                        "FROM         Patient\r\n" +
                                        "WHERE     (paid = @id)";
            }
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = patientId;

            try
            {
                cmd.Connection.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                Patient patient = null;

                if (rdr.Read())
                {
                    patient = DataHelper.CreateObject<Patient>(rdr);
                }

                rdr.Close();

                cmd.Connection.Close();

                return patient;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Saves a patient through DataHelper.SaveDataItem, passing the stored copy read by
        /// GetPatient, then sets paFullName from patient.FullName with a separate UPDATE. The
        /// change date is set to now on every save.
        /// </summary>
        public void SavePatient(Patient patient)
        {
            // A patient without a primary code gets one generated and its entry date set to now,
            // before the save so the new code is written with the rest of the patient.
            if (patient.PrimaryCode == null || patient.PrimaryCode == "")
            {
                patient.OperatorEntryDate = DateTime.Now;
                patient.PrimaryCode = GetNewPrimaryCode(patient);
            }

            // Covers a patient that already has a code but no entry date; DateTime.MinValue is the
            // default of an unset DateTime.
            if (patient.OperatorEntryDate == DateTime.MinValue)
                patient.OperatorEntryDate = DateTime.Now;

            patient.OperatorChangeDate = DateTime.Now;

            // GetPatient is called with false, so the stored copy comes from the query without
            // orthodontist columns.
            DataHelper.SaveDataItem<Patient>(patient, GetPatient(patient.Id, false), _sqlConnectionString, _sqlTimeout);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            // paFullName is written on its own after the save, keyed by patient.Id.
            cmd.CommandText = "UPDATE Patient SET paFullName = @name WHERE paid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = patient.Id;
            cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = patient.FullName;

            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }

        /// <summary>
        /// Builds the first free code made of the upper-cased first one or two letters of the last
        /// name followed by 1, 2, 3 and so on. Example: last name 'smith' with SM1 and SM2 stored
        /// gives SM3, and 'O' gives O1 if free. An empty last name leaves the base empty, so the
        /// LIKE pattern is just '%' and the code is the first unused number alone, such as 1.
        /// </summary>
        private string GetNewPrimaryCode(Patient patient)
        {
            String primaryBase = "";
            if (patient.LastName.Length == 1)
                primaryBase = patient.LastName.ToUpper();
            else if (patient.LastName.Length > 1)
                primaryBase = patient.LastName.Substring(0, 2).ToUpper();

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "SELECT paPrimaryCode FROM Patient WHERE paPrimaryCode LIKE @primaryBase";
            // The LIKE pattern fetches every code that starts with the base; the loop then
            // compares whole codes, so a stored SM10 does not block SM1.
            cmd.Parameters.Add("@primaryBase", SqlDbType.NVarChar).Value = primaryBase + "%";

            SqlDataAdapter da = new SqlDataAdapter(cmd);

            try
            {
                DataSet dataset = new DataSet();
                da.Fill(dataset, "Patient");

                if (dataset.Tables.Count == 0)
                    return null;

                int index = 1;
                String code;
                bool exists;

                // The loop ends at the first index whose code is not among the fetched rows; the
                // fetched set is finite, so it always ends.
                while (true)
                {
                    exists = false;
                    code = primaryBase + index;

                    foreach (DataRow row in dataset.Tables[0].Rows)
                    {
                        String existingCode = row["paPrimaryCode"].ToString();
                        // This comparison is exact and case-sensitive, unlike the LIKE filter,
                        // which follows the column collation.
                        if (existingCode == code)
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (exists == false)
                        break;

                    index++;
                }

                return code;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sets paPrimaryCode for one patient to the given value as is; GetNewPrimaryCode is where
        /// a free code is searched for.
        /// </summary>
        public void SetPrimaryCode(int patientId, string primaryCode)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = new SqlConnection(_sqlConnectionString);
            cmd.CommandTimeout = _sqlTimeout;
            cmd.CommandText = "UPDATE Patient SET paPrimaryCode = @code WHERE paid = @id";
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = patientId;
            cmd.Parameters.Add("@code", SqlDbType.NVarChar).Value = primaryCode;

            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }
    }
}
