/*
 * Collects hardware and OS facts through WMI queries, plus Windows Experience scores from a WinSAT
 * XML file, into one MachineConfiguration. GetMachineConfiguration creates the object and passes
 * it by ref to five private fillers in turn. Each filler wraps its own work in an empty catch, so
 * a failed query leaves only that filler's fields unset and the others still run. WMI date strings
 * are parsed by two helpers: one keeps only the date part, the other rebuilds a string from the
 * current UI culture's universal sortable pattern.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Media;
using System.Xml.Linq;
using Dorvolor.DataTypes;

namespace  Dorvolor.Client.Helpers
{
    internal static class MachineInformationHelper
    {
        /// <summary>
        /// The fillers share nothing but the object, so their order does not change the result;
        /// exceptions never reach the caller.
        /// </summary>
        internal static DataTypes.EdgeInformationModel.MachineConfiguration GetMachineConfiguration()
        {
            var machineConfig = new DataTypes.EdgeInformationModel.MachineConfiguration();
            GetProcessorInfo(ref machineConfig);
            GetMemoryInfo(ref machineConfig);
            GetVideoCardInfo(ref machineConfig);
            GetWindowsExperienceInfo(ref machineConfig);
            GetMachineBirthdate(ref machineConfig);
            return machineConfig;
        }

        /// <summary>
        /// Any failure, including a query with no rows that makes First throw, gives an empty
        /// string rather than an exception.
        /// </summary>
        internal static string GetOsName()
        {
            try
            {
                var summary = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem")
                        .Get()
                        .OfType<ManagementObject>()
                        .Select(x => x.GetPropertyValue("Caption"))
                        .First();

                return summary.ToString();
            }
            catch
            {
                return String.Empty;
            }
        }

        #region Private Methods

        /// <remarks>
        /// Date format is 'CCYY-MM-DDTHH:MM:SSK'      .
        /// SSK should always be '.000000+000'        .
        /// The T is a hard coded 'T' char            .
        /// https://msdn.microsoft.com/en-us/library/aa387237(v=vs.85).aspx
        /// </remarks>
        private static DateTime? ConvertWmiStringToDate(string wmiDateString)
        {
            // Only the first eight digits count, read as four for the year, two for the month and
            // two for the day. Anything after them, such as the time and offset, is ignored, and
            // non-digit characters are skipped.
            if (String.IsNullOrWhiteSpace(wmiDateString) || wmiDateString.Length < 8)
            {
                return null;
            }

            var dateString = wmiDateString.Where(char.IsNumber).Take(8).ToArray();
            if (dateString.Length != 8)
            {
                return null;
            }

            try
            {
                int yyyy = int.Parse(new string(dateString.Take(4).ToArray()));
                int mm = int.Parse(new string(dateString.Skip(4).Take(2).ToArray()));
                int dd = int.Parse(new string(dateString.Skip(6).Take(2).ToArray()));

                // An out-of-range month or day makes the constructor throw, and the catch turns
                // that into null.
                return DateTime.SpecifyKind(new DateTime(yyyy, mm, dd), DateTimeKind.Unspecified);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The birthdate comes from either the OS install date or the BIOS release date. If neither
        /// parses, Birthdate stays at whatever value the object already held.
        /// </summary>
        private static void GetMachineBirthdate(ref DataTypes.EdgeInformationModel.MachineConfiguration machineConfig)
        {
            try
            {
                var osInstallDateRaw = new ManagementObjectSearcher("SELECT * FROM win32_OperatingSystem")
                        .Get()
                        .OfType<ManagementObject>()
                        .Select(x => x["InstallDate"] as string)
                        .FirstOrDefault();
                // A missing value becomes DateTime.MinValue, the same value a failed parse
                // returns, so later checks treat MinValue as "unknown".
                DateTime osInstallDate = string.IsNullOrEmpty(osInstallDateRaw) ? DateTime.MinValue : ParseSystemDateTimeString(osInstallDateRaw);

                var biosReleaseDateRaw = new ManagementObjectSearcher("SELECT * FROM win32_Bios")
                    .Get()
                    .OfType<ManagementObject>()
                    .Select(x => x["ReleaseDate"] as string)
                    .FirstOrDefault();
                DateTime biosReleaseDate = string.IsNullOrEmpty(biosReleaseDateRaw) ? DateTime.MinValue : ParseSystemDateTimeString(biosReleaseDateRaw);

                // The install date is used only when it is known and earlier than the BIOS date.
                // Otherwise the BIOS date is used if it is known.
                if (osInstallDate > DateTime.MinValue && osInstallDate < biosReleaseDate)
                {
                    machineConfig.Birthdate = osInstallDate;
                }
                else if (biosReleaseDate > DateTime.MinValue)
                {
                    machineConfig.Birthdate = biosReleaseDate;
                }

                //make the date unspecified so it does not contain the time offset
                if (machineConfig.Birthdate != null)
                {
                    machineConfig.Birthdate = DateTime.SpecifyKind(machineConfig.Birthdate.Value, DateTimeKind.Unspecified);
                }
            }
            catch
            {
            }
        }

        private static void GetMemoryInfo(ref DataTypes.EdgeInformationModel.MachineConfiguration machineConfig)
        {
            try
            {
                var memoryInfo = new ManagementObjectSearcher("SELECT * FROM win32_PhysicalMemory")
                        .Get()
                        .OfType<ManagementObject>()
                        .Select(x => new
                        {
                            Size = x["Capacity"] == null ? 0 : Convert.ToUInt64(x["Capacity"]),
                            Speed = x["Speed"] == null ? 0 : Convert.ToUInt32(x["Speed"])
                        }).ToList();

                if (memoryInfo.Count == 0)
                    return;

                // Each module's capacity is converted from bytes to MiB and truncated before
                // summing. For example, two modules of 8589934592 bytes give 8192 each, a total of
                // 16384.
                machineConfig.PhysicalMemory = memoryInfo.Sum(info => (int)(info.Size / 1024 / 1024));
                // The slowest module sets the reported speed, so modules of 2400 and 2133 give
                // 2133. A module that reports no speed counts as 0.
                machineConfig.MemorySpeed = memoryInfo.Min(info => (int)info.Speed);
            }
            catch
            {
            }
        }

        private static void GetProcessorInfo(ref DataTypes.EdgeInformationModel.MachineConfiguration machineConfig)
        {
            try
            {
                // Only the first Win32_Processor row is read, so on a machine with several sockets
                // the clock speed, name and logical count describe one package.
                var processorInfo = new ManagementObjectSearcher("SELECT * FROM Win32_Processor")
                        .Get()
                        .OfType<ManagementObject>()
                        .Select(x => x).FirstOrDefault();
                if (processorInfo == null)
                    return;

                var maxClockSpeed = 0;
                var maxClockSpeedRaw = processorInfo["MaxClockSpeed"];
                if (maxClockSpeedRaw != null)
                {
                    // If the value does not parse, TryParse leaves 0 in place, so
                    // ProcessorClockSpeed is 0 rather than an exception.
                    int.TryParse(maxClockSpeedRaw.ToString(), out maxClockSpeed);
                }
                machineConfig.ProcessorClockSpeed = maxClockSpeed;

                machineConfig.ProcessorName = processorInfo["Name"] == null ? String.Empty : processorInfo["Name"].ToString();

                var logicalProcessors = 0;
                var logicalProcessorsRaw = processorInfo["NumberOfLogicalProcessors"];
                if (logicalProcessorsRaw != null)
                {
                    int.TryParse(logicalProcessorsRaw.ToString(), out logicalProcessors);
                }
                machineConfig.LogicalProcessors = logicalProcessors;
            }
            catch
            {
            }
        }

        private static void GetVideoCardInfo(ref DataTypes.EdgeInformationModel.MachineConfiguration machineConfig)
        {
            try
            {
                // Adapters that report no memory are excluded by the query. Of the rest, the one
                // with the most adapter RAM is used.
                var videoCardInfo = new ManagementObjectSearcher("SELECT * from win32_VideoController WHERE AdapterRam > 0")
                        .Get()
                        .OfType<ManagementObject>()
                        .Select(x => new
                        {
                            Size = x["AdapterRAM"] == null ? 0 : Convert.ToUInt64(x["AdapterRAM"]),
                            DriverDate = x["DriverDate"] != null ? ConvertWmiStringToDate(x["DriverDate"].ToString()) : null,
                            Name = x["Caption"] == null ? String.Empty : x["Caption"].ToString(),
                            HorizRes = x["CurrentHorizontalResolution"] == null ? 0 : Convert.ToUInt32(x["CurrentHorizontalResolution"]),
                            VertRes = x["CurrentVerticalResolution"] == null ? 0 : Convert.ToUInt32(x["CurrentVerticalResolution"])
                        })
                        .OrderByDescending(vCard => vCard.Size)
                        .FirstOrDefault();

                if (videoCardInfo == null)
                    return;

                machineConfig.VideoCardName = videoCardInfo.Name;
                machineConfig.VideoCardSize = (int)(videoCardInfo.Size / 1024 / 1024);
                // WPF keeps the rendering tier in the high-order word of RenderCapability.Tier, so
                // shifting right by 16 gives the tier as 0, 1 or 2.
                machineConfig.RenderingTier = (RenderCapability.Tier >> 16);
            }
            catch
            {
            }
        }

        private static void GetWindowsExperienceInfo(ref DataTypes.EdgeInformationModel.MachineConfiguration machineConfig)
        {
            try
            {
                //try to find the Windows Assessment and Deployment Kit information (winsatassessment.exe)
                //file name will always contain the term Assessment - and there will only ever be two files, the Initial and Formal files
                var dataStorePath = Environment.ExpandEnvironmentVariables(@"%WinDir%\Performance\WinSAT\DataStore\");
                var directoryInfo = new DirectoryInfo(dataStorePath);
                // If several formal assessment files exist, the one written most recently is read.
                var assessmentFile = directoryInfo.EnumerateFileSystemInfos("*Formal.Assessment*.xml").OrderByDescending(fi => fi.LastWriteTime).FirstOrDefault();

                if (assessmentFile == null)
                    return;

                var doc = XDocument.Load(assessmentFile.FullName);
                // Scores are parsed with the invariant culture, so a local comma decimal separator
                // does not break them. A missing element makes First throw, which keeps any scores
                // already set but skips the rest.
                machineConfig.WeiProcessor = double.Parse(doc.Descendants("CpuScore").First().Value, CultureInfo.InvariantCulture);
                machineConfig.WeiMemory = double.Parse(doc.Descendants("MemoryScore").First().Value, CultureInfo.InvariantCulture);
                machineConfig.WeiGraphics = double.Parse(doc.Descendants("GraphicsScore").First().Value, CultureInfo.InvariantCulture);
                machineConfig.WeiGraphics3D = double.Parse(doc.Descendants("GamingScore").First().Value, CultureInfo.InvariantCulture);
                machineConfig.WeiDisk = double.Parse(doc.Descendants("DiskScore").First().Value, CultureInfo.InvariantCulture);
                machineConfig.WeiBaseScore = double.Parse(doc.Descendants("SystemScore").First().Value, CultureInfo.InvariantCulture);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Parses the system DateTime string into a DateTime object. 
        /// </summary>
        /// <param name="installDateString">the DateTime string to be parsed</param>
        /// <remarks>I do hate regex, so...</remarks>
        private static DateTime ParseSystemDateTimeString(string installDateString)
        {
            // The culture supplies only the shape of the result, namely where separators go and
            // how many digits each part takes. The digits themselves come from the input string.
            var format = CultureInfo.CurrentUICulture.DateTimeFormat;

            //we only need the formatting so clear out the data, we may need to add back in some additional characters
            string dt = string.Empty;
            var installDateChars = new Queue<char>(installDateString.ToCharArray());
            
            //iterate through each part of the format, all we need is the format for the date!
            foreach (var c in format.UniversalSortableDateTimePattern.ToCharArray())
            {
                switch (c)
                {
                    //don't want these chars... apparently the universalSortDateTimePattern takes into account WMI timestamp
                    //I find this troubling since it is in the current DateTimeFormat
                    case '\'':
                    case 'Z':
                        continue;
                    //we want these though
                    case ':':
                    case '-':
                    case ' ':
                        dt += c;
                        continue;
                }

                // Each pattern letter uses up the next digit of the input, skipping any non-digit
                // characters first. So "yyyy" takes four digits and "MM" takes two.
                while (installDateChars.Count > 0 && !char.IsNumber(installDateChars.Peek()))
                {
                    //KILL!
                    installDateChars.Dequeue();
                }

                if (installDateChars.Count == 0)
                    break;

                // The loop stops early if the input runs out of digits. The partial string then
                // usually fails to parse.
                dt += installDateChars.Dequeue();
            }

            DateTime result;
            // On failure TryParse sets result to DateTime.MinValue, which callers read as "no
            // date".
            DateTime.TryParse(dt, out result);

            return result;
        }

        #endregion
    }
}
