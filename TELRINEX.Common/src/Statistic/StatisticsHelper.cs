/*
 * Keeps usage statistics in XML files next to the assembly, one file per month for each unique ID,
 * and uploads the previous month's file. Statistics() loads this month's file, or builds a fresh
 * record with every counter allocated and saves it at once; callers change counts and pass the
 * object to Save, which overwrites the file. GetXml writes the XML by hand while loading goes
 * through a shared deserializer, so element names on both sides must agree. Upload2Server zips
 * last month's file and passes the bytes to FileUpload.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.XPath;

namespace TELRINEX.Common.Statistic
{
    public static class StatisticsHelper 
    {
        /// <summary>
        /// file extension
        /// </summary>
        const String FILE_EXTENSION = ".stats";

        /// <summary>
        /// Default dir name
        /// </summary>
        static string DIR_NAME;
        /// <summary>
        /// Set once per process from Clss.HardwareUtil.GetUniqueID and put into every file name.
        /// </summary>
        static string UNIQUE_ID;

        static StatisticsHelper()
        {
            // Assembly.Location gives the folder of this library's file, so statistics go in data
            // and then statistics beneath it; the path is computed once per process.
            DIR_NAME = Path.Combine(Path.GetDirectoryName(typeof(StatisticsHelper).Assembly.Location), "data", "statistics");
            UNIQUE_ID = Common.Clss.HardwareUtil.GetUniqueID();
        }

        /// <summary>
        /// Get filename for certain month
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        static string GetFileName(DateTime dateTime)
        {
            try
            {
                // Creating the folder here means every caller, including readers, gets an existing
                // directory; CreateDirectory also creates the intermediate data folder.
                if (!Directory.Exists(DIR_NAME))
                {
                    Directory.CreateDirectory(DIR_NAME);
                }

                // MMyyyy puts two month digits before four year digits, so March gives a name
                // starting with 03 and the year, then an underscore, the unique ID and .stats.
                return Path.Combine(DIR_NAME, dateTime.ToString("MMyyyy") + "_" + UNIQUE_ID + FILE_EXTENSION);
            }
            catch (Exception ex)
            {
                Logs.Log.WriteAsync("Statistics getFileName errors:" + ex);
                // An empty name makes File.Exists false and File.WriteAllText throw, and the
                // callers' own catch blocks log that.
                return string.Empty;
            }
        }

        /// <summary>
        /// Init statistics
        /// </summary>
        /// <returns></returns>
        static Statistics InitDefault()
        {
            Statistics statistics = new Statistics();
            statistics.Elements = new StatisticsElements();
            statistics.app = "Revit";
            statistics.System = new StatisticsSystem();
            statistics.version = "1.0";
            // The language comes from the stored settings when a month's record is first built;
            // LicenseSerial is not set here, so GetXml writes it as an empty element until
            // something assigns it.
            statistics.System.Languages = Common.Clss.TELRINEXSettings.ReadSettings().Language;

            // Every counter object is allocated because GetXml dereferences each one.
            statistics.System.ProjectsCreated = new StatisticsSystemProjectsCreated();
            statistics.System.ProjectsOpened = new StatisticsSystemProjectsOpened();
            statistics.Elements.Levels = new StatisticsElementsLevels();
            statistics.Elements.Layout = new StatisticsElementsLayout();
            statistics.Elements.Section = new StatisticsElementsSection();
            statistics.Elements.CloudExport = new StatisticsElementsCloudExport();
            statistics.Elements.Beam = new StatisticsElementsBeam();
            statistics.Elements.Door = new StatisticsElementsDoor();
            statistics.Elements.Window = new StatisticsElementsWindow();
            statistics.Elements.Wall_Openning = new StatisticsElementsWall_Openning();
            statistics.Elements.Marker = new StatisticsElementsMarker();
            statistics.Elements.Wall = new StatisticsElementsWall();
            statistics.Elements.Square_column = new StatisticsElementsSquare_column();
            statistics.Elements.Round_column = new StatisticsElementsRound_column();
            statistics.Elements.ModelLine = new StatisticsElementsModelLine();

            return statistics;
        }

        /// <summary>
        /// current Statistics
        /// </summary>
        /// <returns></returns>
        public static Statistics Statistics()
        {
            Statistics statistics = null;
            try
            {
                string fileName = GetFileName(DateTime.Today);
                if (File.Exists(fileName))
                {
                    // If reading or deserializing throws, the catch logs it and the method returns
                    // null.
                    statistics = Common.Clss.Serializer.Deserialize<Statistics>(File.ReadAllText(fileName));
                }
                else
                {
                    // If writing the new file then fails, the catch still returns this freshly
                    // built object, so the caller can get counts that were never saved.
                    statistics = InitDefault();

                    //save file
                    File.WriteAllText(fileName, GetXml(statistics));
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WriteAsync("Exception when get statistics:" + ex);
            }
            return statistics;
        }

        /// <summary>
        /// Save status to file
        /// </summary>
        /// <param name="statistics"></param>
        public static void Save(Statistics statistics)
        {
            try
            {
                // Always targets the current month's file, so an object loaded just before a month
                // ends is saved into the new month's file.
                File.WriteAllText(GetFileName(DateTime.Today), GetXml(statistics));
            }
            catch (Exception ex)
            {
                Logs.Log.WriteAsync("Save statistics errors:" + ex);
            }
        }

        /// <summary>
        /// 生成统计数据的XML格式
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns></returns>
        static String GetXml(Statistics statistics)
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            result.AppendFormat("<Statistics version=\"{0}\" app=\"{1}\">\r\n", statistics.version, statistics.app);

            result.AppendLine("<Elements>");
            // Each counter becomes an empty element with a count attribute; a Beam count of 4
            // gives a Beam element whose count attribute is 4.
            result.AppendFormat("<Levels count=\"{0}\" />\r\n", statistics.Elements.Levels.count);
            result.AppendFormat("<Layout count=\"{0}\" />\r\n", statistics.Elements.Layout.count);
            result.AppendFormat("<Section count=\"{0}\" />\r\n", statistics.Elements.Section.count);
            result.AppendFormat("<CloudExport count=\"{0}\" />\r\n", statistics.Elements.CloudExport.count);
            result.AppendFormat("<Beam count=\"{0}\" />\r\n", statistics.Elements.Beam.count);
            result.AppendFormat("<Door count=\"{0}\" />\r\n", statistics.Elements.Door.count);
            result.AppendFormat("<Wall_Openning count=\"{0}\" />\r\n", statistics.Elements.Wall_Openning.count);
            result.AppendFormat("<Marker count=\"{0}\" />\r\n", statistics.Elements.Marker.count);
            result.AppendFormat("<Wall count=\"{0}\" />\r\n", statistics.Elements.Wall.count);
            result.AppendFormat("<Window count=\"{0}\" />\r\n", statistics.Elements.Window.count);
            result.AppendFormat("<Square_column count=\"{0}\" />\r\n", statistics.Elements.Square_column.count);
            result.AppendFormat("<Round_column count=\"{0}\" />\r\n", statistics.Elements.Round_column.count);
            result.AppendFormat("<ModelLine count=\"{0}\" />\r\n", statistics.Elements.ModelLine.count);
            result.AppendLine("</Elements>");

            result.AppendLine("<System>");
            // A null value is formatted as an empty string, which gives an empty element.
            result.AppendFormat("<LicenseSerial>{0}</LicenseSerial>\r\n", statistics.System.LicenseSerial);
            result.AppendFormat("<Languages>{0}</Languages>\r\n", statistics.System.Languages);
            result.AppendFormat("<ProjectsOpened count=\"{0}\" />\r\n", statistics.System.ProjectsOpened.count);
            result.AppendFormat("<ProjectsCreated count=\"{0}\" />\r\n", statistics.System.ProjectsCreated.count);
            result.AppendLine("</System>");

            result.Append("</Statistics>");
            return result.ToString();
        }

        /// <summary>
        /// 将过去月份的统计结果上传至服务器
        /// 需归档
        /// </summary>
        public static void Upload2Server()
        {
            //上个月数据压缩后上传
            String filename = GetFileName(DateTime.Today.AddMonths(-1));
            // AddMonths(-1) on today's date picks the previous month and crosses year boundaries,
            // so in January the previous December's file is used.
            if (File.Exists(filename))
            {
                // The archive sits next to the stats file with the same base name.
                String zipfilename = filename.Replace(FILE_EXTENSION, ".zip");
                try
                {
                    // File.Delete does nothing when the zip is absent, and removing an earlier
                    // archive is needed because ZipArchiveMode.Create opens the file as new and
                    // fails if it already exists.
                    File.Delete(zipfilename);
                    using (ZipArchive zip = ZipFile.Open(zipfilename, ZipArchiveMode.Create))
                    {
                        // The entry is stored under the bare file name, without folders.
                        zip.CreateEntryFromFile(filename, Path.GetFileName(filename));
                    }
                    var fileBytes = File.ReadAllBytes(zipfilename);
                    // Upload logs its own failures, so the catch below only sees errors from
                    // deleting, zipping or reading. Nothing here removes or marks the files
                    // afterwards, so each call during the same month uploads the previous month's
                    // file again.
                    FileUpload.Upload(Path.GetFileName(zipfilename), fileBytes);
                }
                catch (Exception ex)
                {

                    Logs.Log.WriteAsync(ex);
                }
            }

        }

    }


}
