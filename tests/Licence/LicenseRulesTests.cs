/*
 * Checks LicenseValidator's rules: which License fields each licence type needs, when
 * OnLicenseValidityChanged fires, and how the payload is taken from a dot-separated token. Tests
 * assign the static license field and call IsLicenseValid, which also updates IsValid, so
 * validator state is shared between tests. Dispose resets to an empty License and evaluates it,
 * which leaves IsValid false for whatever runs next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TELRINEX;
using Xunit;

namespace Tests.Licence
{
    // The licence check itself: the test sets LicenseValidator.license and asks IsLicenseValid().
    public class LicenseRulesTests : IDisposable
    {
        public void Dispose()
        {
            // An empty License fails validation, as the change-event test's first reported value
            // shows.
            LicenseValidator.license = new License();
            LicenseValidator.IsLicenseValid();
        }

        /// <summary>
        /// Fills every field any type needs, so a test clears fields to see which ones matter for a
        /// given type.
        /// </summary>
        static License Full(License.LICTYPE type)
        {
            return new License
            {
                serial_ = 4711, customer_ = "C-1", company_ = "Firm", productVersion_ = 2.1f, licenseType_ = type,
                exp_ = 1893456000, dongleHash_ = 99, cpuHash_ = "abc", trialTime_ = 3600
            };
        }

        // Each type needs the common fields and its own: exp for online, floating and eval, the
        // dongle hash for dongle, the CPU hash for node-locked, trial time for eval; a field of
        // another type is not needed.
        [Theory]
        [InlineData(License.LICTYPE.NODELOCKED, "", true)]
        [InlineData(License.LICTYPE.NODELOCKED, "serial", false)]
        [InlineData(License.LICTYPE.NODELOCKED, "customer", false)]
        [InlineData(License.LICTYPE.NODELOCKED, "company", false)]
        [InlineData(License.LICTYPE.NODELOCKED, "productVersion", false)]
        [InlineData(License.LICTYPE.NODELOCKED, "cpuHash", false)]
        [InlineData(License.LICTYPE.NODELOCKED, "exp dongleHash trialTime", true)]
        [InlineData(License.LICTYPE.ONLINE, "exp", false)]
        [InlineData(License.LICTYPE.ONLINE, "dongleHash cpuHash trialTime", true)]
        [InlineData(License.LICTYPE.FLOATING, "exp", false)]
        [InlineData(License.LICTYPE.DONGLE, "dongleHash", false)]
        [InlineData(License.LICTYPE.DONGLE, "exp cpuHash trialTime", true)]
        [InlineData(License.LICTYPE.EVAL, "exp", false)]
        [InlineData(License.LICTYPE.EVAL, "trialTime", false)]
        [InlineData(License.LICTYPE.EVAL, "dongleHash cpuHash", true)]
        [InlineData(License.LICTYPE.UNKNOWNLICTYPE, "exp dongleHash cpuHash trialTime", true)]
        public void EachTypeNeedsItsFields(License.LICTYPE type, string cleared, bool valid)
        {
            var l = Full(type);
            // An empty cleared string splits into nothing, so the full licence is checked
            // unchanged.
            foreach (var f in cleared.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each name maps to the value that counts as missing: zero for numbers, empty or
                // null for strings, and -1 for trial time.
                switch (f)
                {
                    case "serial": l.serial_ = 0; break;
                    case "customer": l.customer_ = ""; break;
                    case "company": l.company_ = null; break;
                    case "productVersion": l.productVersion_ = 0; break;
                    case "exp": l.exp_ = 0; break;
                    case "dongleHash": l.dongleHash_ = 0; break;
                    case "cpuHash": l.cpuHash_ = null; break;
                    case "trialTime": l.trialTime_ = -1; break;
                }
            }
            LicenseValidator.license = l;

            Assert.Equal(valid, LicenseValidator.IsLicenseValid());
            // The stored result must agree with the returned one.
            Assert.Equal(valid, LicenseValidator.IsValid);
        }

        // The change event fires when the result changes, and only then.
        [Fact]
        public void ValidityChangeIsReportedOnce()
        {
            var seen = new List<bool>();
            EventHandler<bool> h = (s, v) => seen.Add(v);
            // Evaluating an empty licence before subscribing sets an invalid baseline without
            // reporting it to the handler.
            LicenseValidator.license = new License();
            LicenseValidator.IsLicenseValid();
            LicenseValidator.OnLicenseValidityChanged += h;
            try
            {
                LicenseValidator.license = Full(License.LICTYPE.ONLINE);
                LicenseValidator.IsLicenseValid();
                // A second check of the same valid licence changes nothing, so no second true is
                // seen.
                LicenseValidator.IsLicenseValid();
                // Editing exp_ on the stored object takes effect at the next check, which turns
                // the result false.
                LicenseValidator.license.exp_ = 0;
                LicenseValidator.IsLicenseValid();
            }
            finally
            {
                LicenseValidator.OnLicenseValidityChanged -= h;
            }
            // One event for each change: true on becoming valid, false on becoming invalid.
            Assert.Equal(new[] { true, false }, seen);
        }

        /// <summary>
        /// Base64 with trailing '=' padding removed, as token segments are written.
        /// </summary>
        static string Segment(string json)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=');
        }

        // The payload is the middle segment, padded back to base64 and stripped of its braces.
        [Fact]
        public void PayloadIsTheMiddleSegmentsInnerText()
        {
            var json = "{\"serial\":\"4711\",\"company\":\"Firm\"}";
            // Confirms this payload's padding was stripped, so GetPayload has to restore it before
            // decoding.
            Assert.NotEqual(0, Segment(json).Length % 4);
            // Header, payload and a third segment; only the middle one is read.
            var token = Segment("{\"alg\":\"RS256\"}") + "." + Segment(json) + ".c2ln";

            Assert.Equal("\"serial\":\"4711\",\"company\":\"Firm\"", LicenseValidator.GetPayload(token));
            // A string with no dots has no middle segment, and the lookup throws instead of
            // returning null.
            Assert.Throws<IndexOutOfRangeException>(() => LicenseValidator.GetPayload("no-dots"));
            // decodeJwt on an empty string gives null rather than throwing.
            Assert.Null(LicenseValidator.decodeJwt(""));
        }
    }
}
