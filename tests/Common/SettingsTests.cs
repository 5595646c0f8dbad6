/*
 * Checks that TELRINEXSettings falls back to the same defaults when the settings file beside the
 * assembly is missing or cannot be parsed, and that what WriteSettings stores is read back field
 * by field. Each test swaps the file through SettingsFile, whose Dispose puts back whatever file
 * existed before, so the shared file ends as it started.
 */
using System;
using TELRINEX.Common.Clss;
using Xunit;

namespace Tests.Common
{
    public class SettingsTests
    {
        // Without a file, and with a file that does not parse, the same defaults come back.
        [Theory]
        [InlineData(null)]
        [InlineData("<SettingInfo><Language>Deutsch")]
        public void MissingOrBrokenFileGivesTheDefaults(string content)
        {
            // Null content deletes the file; the other case writes XML cut off mid-element, which
            // cannot parse.
            using (new SettingsFile(content))
            {
                var s = TELRINEXSettings.ReadSettings();

                // The broken content names Deutsch, yet English comes back, so nothing from a
                // half-read file is kept.
                Assert.Equal("English", s.Language);
                // Presicion and Angle are decimals, hence the m suffix on the expected values.
                Assert.Equal(1m, s.Presicion);
                Assert.Equal(2m, s.Angle);
                Assert.True(s.PlaySound);
                Assert.True(s.BuildUCSOption);
                Assert.True(s.ObleRaProtocol);
                Assert.False(s.FlexiProtocol);
                Assert.True(s.ImportAsDwg);
                Assert.Null(s.InterfacePath);
                Assert.Equal(DateTime.MinValue, s.LastUpdateCheck);
            }
        }

        [Fact]
        public void WrittenSettingsAreReadBack()
        {
            // With no file to start from, the read below depends only on what WriteSettings wrote.
            using (new SettingsFile(null))
            {
                // Every field is set away from its default, so each assertion below proves a round
                // trip rather than a fallback.
                TELRINEXSettings.WriteSettings(new SettingInfo
                {
                    Language = "Deutsch", Presicion = 3, Angle = 5.5m, PlaySound = false, BuildUCSOption = false,
                    InterfacePath = "/data/ex.lse", ObleRaProtocol = false, FlexiProtocol = true, ImportAsDwg = false,
                    LastUpdateCheck = new DateTime(2026, 3, 4)
                });

                // The raw text must open with the UTF-8 XML declaration before it is parsed back.
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", System.IO.File.ReadAllText(SettingsFile.FilePath));
                var s = TELRINEXSettings.ReadSettings();
                Assert.Equal("Deutsch", s.Language);
                Assert.Equal(3m, s.Presicion);
                Assert.Equal(5.5m, s.Angle);
                Assert.False(s.PlaySound);
                Assert.False(s.BuildUCSOption);
                Assert.Equal("/data/ex.lse", s.InterfacePath);
                Assert.False(s.ObleRaProtocol);
                Assert.True(s.FlexiProtocol);
                Assert.False(s.ImportAsDwg);
                Assert.Equal(new DateTime(2026, 3, 4), s.LastUpdateCheck);
            }
        }
    }
}
