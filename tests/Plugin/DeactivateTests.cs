using System;
using TELRINEX;
using Xunit;

namespace Tests.Plugin
{
    public class DeactivateTests
    {
        // Behind the confirmation box, DeActive clears the licence, stops the check and
        // tells the listeners that the licence is no longer valid, even with no manager to check out.
        [Fact]
        public void DeActiveClearsTheLicenceAndReportsItInvalid()
        {
            LicenseValidator.license = new License { serial_ = 4711, customer_ = "C-1", company_ = "Firm", productVersion_ = 2.1f, licenseType_ = License.LICTYPE.ONLINE, exp_ = 1893456000 };
            Assert.True(LicenseValidator.IsLicenseValid());
            bool? reported = null;
            EventHandler<bool> handler = (s, valid) => reported = valid;
            LicenseValidator.OnLicenseValidityChanged += handler;
            try
            {
                Assert.True(LicenseValidator.DeActive());
            }
            finally
            {
                LicenseValidator.OnLicenseValidityChanged -= handler;
            }

            Assert.False(reported);
            Assert.False(LicenseValidator.IsValid);
            Assert.Equal(0u, LicenseValidator.license.serial_);
            Assert.False(LicenseValidator.IsLicenseValid());
        }
    }
}
