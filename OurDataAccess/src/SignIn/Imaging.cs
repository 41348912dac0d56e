using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using System.Data;

//Shared Modules
using Dorvolor.Client;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.Server.PresentationLayer;

namespace OurDataAccess.SignIn
{
    public static class Imaging
    {
        public static Dictionary<string, string> imagetypes = new Dictionary<string, string>();
        public static Dictionary<string, string> imagenames = new Dictionary<string, string>();
        public static string path = "";

        public static byte[] GetPatientFrontalSmiling(int patientId)
        {
            return (new ImagingDorvolor()).GetFrontalSmiling(patientId);
        }

        public static string GetPrimaryCode(int patientId)
        {
            return (new ImagingDorvolor()).GetPrimaryCode(patientId);
        }

        private static List<string> GetTimepoints(long paid)
        {
            List<string> timepoints = new List<string>();

            var connection = new SqlConnection(Global.ConnectStr);
            connection.Open();

            string sqlStatement = "SELECT teDescr FROM Timepoint WHERE tePAid=@paid ORDER BY teDateTime ASC";
            SqlCommand cmd = new SqlCommand();

            cmd.CommandTimeout = Global.SqlTimeout;
            cmd.Connection = connection;
            cmd.CommandText = sqlStatement;
            cmd.Parameters.Add("@paid", SqlDbType.Int).Value = paid;
            SqlDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
                timepoints.Add(rdr["teDescr"].ToString());

            connection.Close();

            return timepoints;
        }

        private static byte[] GetLatestPhoto(string primarycode, List<string> timepoints, string imagetype)
        {
            for (int i = timepoints.Count - 1; i >= 0; i--)
            {
                byte[] photoBytes = GetPhoto(path + "\\" + primarycode + "\\" + primarycode + "-" + timepoints[i] + "-" + imagetype + ".jpe");
                if (photoBytes != null)
                    return photoBytes;
            }
            return null;
        }

        private static byte[] GetPhoto(string filePath)
        {
            try
            {
                byte[] buffer = null;
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                buffer = br.ReadBytes((int)fs.Length);
                br.Close();
                fs.Close();
                return buffer;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void GetImageTypes()
        {
            string imgFile = path + "\\" + "OurImaging.ini";
            string imageType;

            // Open the Ini file:
            try
            {
                OurIniReader iniReader = new OurIniReader(imgFile);
                iniReader.Section = "ImageName";

                for (int i = 0; i < 100; i++)
                {
                    imageType = iniReader.ReadString(i.ToString("00"));
                    if (imageType.Length > 0)
                    {
                        imagetypes[i.ToString("00")] = imageType;
                        imagenames[imageType] = i.ToString("00");
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
