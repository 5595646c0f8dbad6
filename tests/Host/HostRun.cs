using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELRINEX;

namespace Tests.Host
{
    /// <summary>
    /// Runs the plug-in in the ZWCAD stand-in, in this process. Each string is one typed line
    /// (its spaces end inputs as in CAD), each Action runs when the host reaches it; the result is
    /// the host's printed lines. The host starts a new drawing, calls Initialize, and calls
    /// Terminate at the end of the inputs.
    /// </summary>
    internal static class HostRun
    {
        internal static List<string> Run(params object[] inputs)
        {
            var output = new StringWriter();
            ZwCADHost.Host.Run(typeof(ELNERIO.App).Assembly, inputs, output);
            return output.ToString().Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Like Run, behind a valid licence: it is set before Initialize, since under Mono the
        /// plug-in's handler of a validity change builds WPF ribbon images and throws. Terminate
        /// deactivates it again.
        /// </summary>
        internal static List<string> RunLicensed(params object[] inputs)
        {
            LicenseValidator.license = new License
            {
                serial_ = 4711, customer_ = "C-1", company_ = "Firm", productVersion_ = 2.1f,
                licenseType_ = License.LICTYPE.ONLINE, exp_ = 1893456000
            };
            LicenseValidator.IsLicenseValid();
            return Run(inputs);
        }

        /// <summary>The handle that the host prints for the object and that GetEntity takes.</summary>
        internal static string Handle(ZwSoft.ZwCAD.DatabaseServices.ObjectId id)
        {
            return id.ToString().Trim('(', ')');
        }
    }
}
