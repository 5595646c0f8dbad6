/*
 * Exercises StatisticsHelper's per-month counter file: Statistics() creates or loads the file for
 * the current month, Save writes a changed object back, and an unparseable file yields null. Files
 * for the current month are found by a prefix built from today's date and deleted before and after
 * each test. The settings file is removed for each test's lifetime, and in that state the first
 * call reports English as the language.
 */
using System;
using System.IO;
using TELRINEX.Common.Statistic;
using Xunit;

namespace Tests.Common
{
    // The month's counter file beside Common.dll: created on first use, counted, saved, read back.
    public class StatisticsTests : IDisposable
    {
        static readonly string Dir = Path.Combine(
            Path.GetDirectoryName(typeof(StatisticsHelper).Assembly.Location), "data", "statistics");
        /// <summary>
        /// Its constructor deletes the settings file; Dispose below restores the earlier one.
        /// </summary>
        readonly SettingsFile settings = new SettingsFile(null);

        public StatisticsTests()
        {
            // Clearing first means the first Statistics call in a test has to create the file
            // itself.
            DeleteMonthFiles();
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so this cleanup runs after every test.
        /// </summary>
        public void Dispose()
        {
            DeleteMonthFiles();
            settings.Dispose();
        }

        static string[] MonthFiles()
        {
            // A missing directory gives an empty array instead of an exception from GetFiles.
            return Directory.Exists(Dir) ? Directory.GetFiles(Dir, DateTime.Today.ToString("MMyyyy") + "_*.stats") : new string[0];
        }

        static void DeleteMonthFiles()
        {
            foreach (var f in MonthFiles())
                File.Delete(f);
        }

        [Fact]
        public void CountsAreSavedAndReadBack()
        {
            var st = StatisticsHelper.Statistics();

            // Exactly one month file proves the first call created it.
            Assert.Single(MonthFiles());
            Assert.Equal("English", st.System.Languages);
            Assert.Equal("1.0", st.version);
            Assert.Equal(0, st.Elements.Levels.count);

            // These changes live only in memory until Save; the second Statistics call shows they
            // persisted.
            st.Elements.Levels.count += 2;
            st.Elements.ModelLine.count += 1;
            st.Elements.Wall_Openning.count += 4;
            st.System.ProjectsOpened.count = 3;
            st.System.LicenseSerial = "1234";
            st.System.Languages = "Deutsch,English";
            StatisticsHelper.Save(st);

            var back = StatisticsHelper.Statistics();
            Assert.Equal(2, back.Elements.Levels.count);
            Assert.Equal(1, back.Elements.ModelLine.count);
            Assert.Equal(4, back.Elements.Wall_Openning.count);
            // Counters never touched stay zero after the round trip, and app comes back as Revit
            // although the test never set it.
            Assert.Equal(0, back.Elements.Round_column.count);
            Assert.Equal(3, back.System.ProjectsOpened.count);
            Assert.Equal(0, back.System.ProjectsCreated.count);
            Assert.Equal("1234", back.System.LicenseSerial);
            Assert.Equal("Deutsch,English", back.System.Languages);
            Assert.Equal("Revit", back.app);
        }

        // A month file that does not parse gives no statistics (callers check for null).
        [Fact]
        public void UnreadableFileGivesNull()
        {
            // Called only to create the month file, so index 0 exists for the overwrite.
            StatisticsHelper.Statistics();
            // Unclosed elements make this file unparseable.
            File.WriteAllText(MonthFiles()[0], "<Statistics version=\"1.0\"><Elements>");

            Assert.Null(StatisticsHelper.Statistics());
        }
    }
}
