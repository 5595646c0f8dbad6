/*
 * Checks a software license by exchanging HTTPS requests with a separate local license manager
 * process through CommunicationHandler.Post, and keeps the decoded result in the static license
 * field. The public Init builds the single JSON body that every command sends. The first Valid
 * call then finds the manager executable through registry paths and starts it if needed, tests the
 * connection, requests a license, polls until it is ready and checks in. Check-in responses are
 * verified as JWTs and copied field by field into license, and IsLicenseValid derives validity
 * from those fields. Once the license is valid, a one-minute timer repeats the check-in, and
 * DeActive stops the timer and checks out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using Microsoft.Win32;
using TELRINEX.Common.Logs;
using System.Threading;
using System.Threading.Tasks;

namespace TELRINEX
{
    /// <summary>
    /// Byte-backed codes that start at 1, so default(ErrorCode) is 0 and matches none of the named
    /// members.
    /// </summary>
    public enum ErrorCode : byte
    {
        APP_VER_NOT_VALID = 1,
        EVAL_MODE = 2,
        NO_TIME_LEFT_EVAL_MODE = 3,
    }

    /// <summary>
    /// Value type holding the decoded license. Resetting it with new License() zeroes serial and
    /// clears the strings, and that alone makes IsLicenseValid return false. Because it is a
    /// struct, changes stick only when written through the static field LicenseValidator.license
    /// and not through a copy.
    /// </summary>
    public struct License
    {
        public enum ENTITY : int
        {
            UNKOWNENTITY = 0,
            RESELLER,
            ACADEMIC,
            CUSTOMER,
            TRIAL
        };

        /// <summary>
        /// str2LicType and LicType map the lowercase names online, dongle, floating, nodelocked and
        /// eval to ONLINE through EVAL, which are the values 1 to 5.
        /// </summary>
        public enum LICTYPE : int
        {
            UNKNOWNLICTYPE = 0,
            ONLINE,
            DONGLE,
            FLOATING,
            NODELOCKED,
            EVAL
        };

        public enum ORDERTYPE : int
        {
            UNKNOWNSUBTYPE = 0,
            BUY,
            RENTAL,
            SUBSCRIPTION,
            TEST
        };

        private uint serial;
        private string customer;
        public string company_;

        public string validFrom_;
        public string validTo_;
        public string cpuHash_;
        public string product_;
        /// <summary>
        /// Must be greater than 0 for IsLicenseValid to pass.
        /// </summary>
        public float productVersion_;
        public LICTYPE licenseType_;
        public ENTITY entity_;
        public ORDERTYPE orderType_;

        public ulong dongleHash_;
        public string modules_;
        public string checkInCode_;
        public ulong seats_;
        public string supportFrom_;
        public string supportTo_;
        /// <summary>
        /// Must be nonzero for ONLINE, FLOATING and EVAL licenses.
        /// </summary>
        public ulong exp_;
        public ulong iat_;

        /// <summary>
        /// Holds seconds, formatted by GetTrialTimeLeft, and must be positive for an EVAL license.
        /// </summary>
        public int trialTime_;
        public short trialImports_;

        public uint serial_
        {
            get
            {
                return serial;
            }
            set
            {
                serial = value;
            }
        }
        public string customer_
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
            }
        }
    }

    /// <summary>
    /// The values run -1, 0, 1, 2. Manager responses are parsed into this enum with Enum.TryParse,
    /// which accepts either a member name or its number; a failed parse leaves the default 0, which
    /// is REQUESTWAITING.
    /// </summary>
    public enum RequestStatus : int
    {
        REQUESTFAILS = -1,
        REQUESTWAITING,
        REQUESTFAILED,
        REQUESTOK
    }

    public static class LicenseValidator
    {

        // Routine call back when license validity changes
        public static event EventHandler<bool> OnLicenseValidityChanged;

        /// <summary>
        /// Cached result of the last IsLicenseValid call, compared against each new result so that
        /// the change event fires only on a transition.
        /// </summary>
        private static bool isLicenseValid = false;
        public static ErrorCode ErrorCode { get; private set; }

        // Bool that is set true when in Main Routine
        private static bool IsRunning = false;

        // Timer for Main Routine
        private static System.Timers.Timer licenseTimer;

        /// <summary>
        /// Milliseconds between background check-ins, which is one minute.
        /// </summary>
        private const int ELAPSED_TIME = 60000;

        // For tcp/ip communication, REST API
        private static string portNumber;

        // Get license
        public static License license;
        private static string LicenseManagerName = "LicTrustManager";
        private static string pathToLicTrustInRegistry = @"SOFTWARE\ObleRa GmbH\" + LicenseManagerName;

        //Do the first call to prepare the json strings only once
        private static bool firstTime = true;

        //Exe name
        private static string Exe = "LicTrustManager.exe";

        // Json command used in post routine
        private static string request = "";

        // Call once in plugin/module
        public static void Init(string AppName, string AppVersion)
        {
            // Keeps only major.minor, so "3.2.1" becomes "3.2". The version must contain at least
            // one dot, or indexing [1] throws IndexOutOfRangeException.
            string[] versionNumbers = AppVersion.Split('.');
            AppVersion = versionNumbers[0] + "." + versionNumbers[1];

            // appVersion is written unquoted, so it is sent as a JSON number. With name X and pid
            // 1234 the body is {"appName":"X","appVersion":3.2,"pid":1234}. Every later command
            // sends this same body, so this Init has to run before Valid.
            request =
                    "{" +
                        "\"appName\":" + "\"" + AppName + "\"" + "," +
                        "\"appVersion\":" + AppVersion + "," +
                        "\"pid\":" + Process.GetCurrentProcess().Id.ToString() +
                    "}";

        }

        public static string GetTrialTimeLeft()
        {
            // trialTime_ is in seconds, so 90061 becomes 01:01:01:01, read as
            // days:hours:minutes:seconds.
            return TimeSpan.FromSeconds(license.trialTime_).ToString(@"dd\:hh\:mm\:ss");

        }
        // Check if license is valid
        public static bool Valid(bool force_valid = false)
        {
            // The private Init runs on every call until a license has once been found valid. Its
            // exceptions reach the caller wrapped in an AggregateException because of Wait.
            if (firstTime && !IsRunning)
            {
                //Initialize
                Task.Run(() => Init()).Wait();
            }

            var isValid = IsLicenseValid();
            // The timer is created only on the first valid result after start-up or after
            // DeActive, and IsRunning keeps a second timer from being added. Elapsed fires
            // repeatedly on thread-pool threads.
            if (!IsRunning && isValid)
            {
                // Start the main license check routine
                firstTime = false;
                licenseTimer = new System.Timers.Timer();
                licenseTimer.Interval = ELAPSED_TIME;
                licenseTimer.Elapsed += mainLicenseCheckRoutine;
                licenseTimer.Start();
                IsRunning = true;
            }

            return isValid;
        }

        public static bool IsValid
        {
            get
            {
                return isLicenseValid;
            }
        }

        /// <summary>
        /// Follows the same path as a plain Valid call.
        /// </summary>
        public static bool Active()
        {
            return Valid(true);
        }

        public static bool DeActive()
        {
            // Setting this flag makes the next Valid call run the whole start-up sequence again,
            // including the executable check and the license request.
            firstTime = true;

            // Deactivation implies license "in-valid" :-)
            isLicenseValid = false;

            // Main routine has been stopped
            IsRunning = false;

            // Stop Main License Routine
            if (licenseTimer != null)
            {
                // Stopping keeps the old timer object, and a later valid check creates a new one.
                licenseTimer.Stop();
            }

            // Reset license struct
            license = new License();

            // Sends the checkout command with the same request body and blocks until it completes.
            Task.Run(() => Checkout()).Wait();


            // Raised here whatever the previous cached state was, separately from the change check
            // in IsLicenseValid.
            OnLicenseValidityChanged?.Invoke(null, false);

            return true;
        }

        public static void Checkout()
        {
            // Use post method
            string returnType = "application/json";
            RequestLicense("checkout", 5, returnType);
        }

        // Startup of the mission start the license manager/finding the... routines
        private static void Init()
        {
            // Fetch the port number
            portNumber = LicenseValidator.ReadKeyFromCurrentUser(pathToLicTrustInRegistry, "port");
            // The executable directory comes from HKEY_LOCAL_MACHINE and the port from
            // HKEY_CURRENT_USER, both under the same subkey. A missing value comes back as "",
            // which the IsNullOrEmpty test below catches.
            var exePath = LicenseValidator.ReadKeyFromLocalMachine(pathToLicTrustInRegistry, "path");

            if (string.IsNullOrEmpty(exePath))
                throw new System.ArgumentNullException("Executable filepath not found");

            if (!System.IO.File.Exists(exePath + "/" + Exe))
                throw new System.ArgumentNullException("Executable not found");

            // Check for running service LicTrustManager
            var running = false;
            try
            {
                // A process counts as running only if it has the manager's name and its main
                // module lies on drive C:, compared case-insensitively. Reading MainModule from a
                // process of different bitness throws Win32Exception; the catch logs it and leaves
                // running false, so the manager gets started.
                running = (Process.GetProcessesByName(LicenseManagerName)
                      .FirstOrDefault(p => p.MainModule.FileName.StartsWith(@"c:\", StringComparison.InvariantCultureIgnoreCase)) != null);
            }
            catch (Exception e)
            {
                Log.WriteAsync("exception caught: " + e.ToString());
                Log.WriteAsync("Need to make the plugin x64, it is anyCPU probably!");
            }

            if (!running)
            {
                // Start the LicTrustManager
                LicenseValidator.RunLicTrustManager((exePath + "/" + LicenseManagerName + ".exe").Replace("/", "\\"));
            }

            // This check comes after the possible start because RunLicTrustManager rereads
            // portNumber. portNumber is used only here, since CommunicationHandler reads the port
            // from the registry again on each request.
            if (portNumber == null || portNumber == "")
            {
                throw new System.ArgumentNullException("Port number empty!");
            }

            // Test the connection to license manager
            testConnection();

            // Begin
            Start();
        }

        private static void testConnection()
        {
            // The command contains "test", so CommunicationHandler sends an empty body instead of
            // the request JSON. The response is ignored.
            RequestLicense("testconnection", 5, "text/plain");
        }

        public static void WaitUntilLicReady()
        {
            Log.WriteAsync("Waiting until license is ready");

            // Allows up to 120 rounds. Each round that is not REQUESTOK sleeps 250 ms, so waiting
            // on a manager that never becomes ready lasts at least 30 s plus request time.
            int timelimit = 120;
            bool checkin = false;

            do
            {
                string response = RequestLicense("licready", 10, "application/json");

                RequestStatus reqstate;
                Enum.TryParse(response, out reqstate);

                switch (reqstate)
                {
                    case RequestStatus.REQUESTOK:
                        Log.WriteAsync("License is ready");
                        // Check-in
                        response = RequestLicense("checkin", 5, "application/json");

                        if (!string.IsNullOrEmpty(response))
                        {
                            Log.WriteAsync("Checkin complete");

                            // Decode and verify the token
                            Dictionary<string, string> licenseDict = decodeJwt(response);

                            // A failed verification leaves license unchanged, but checkin is still
                            // set to true below, which ends the loop.
                            if (licenseDict != null)
                            {
                                Log.WriteAsync("populate the info");
                                PopulateLic(licenseDict);
                            }
                            checkin = true;

                        }
                        else
                        {
                            // An empty check-in response uses up a round and loops again without
                            // the 250 ms sleep.
                            Log.WriteAsync("Checkin not complete " + response);
                        }
                        break;

                    default:
                        // Wait before asking again, sending a lot of requests to LicTrustManager is not smart
                        Thread.Sleep(250);
                        break;
                }

                timelimit--;


            } while ((0 < timelimit) && (checkin == false));


            if (0 >= timelimit)
            {
                Log.WriteAsync("Timeout has been reached when waiting until license is ready");
            }
        }

        public static void Start()
        {
            try
            {
                // REQUESTWAITING and REQUESTOK both lead to polling. A reply that fails to parse
                // also leaves REQUESTWAITING, so such a reply leads to polling as well.
                string expectedLicense = RequestLicense("requestlic", 30, "application/json");

                RequestStatus reqstate;
                Enum.TryParse(expectedLicense, out reqstate);

                switch (reqstate)
                {
                    case RequestStatus.REQUESTWAITING:
                    case RequestStatus.REQUESTOK:
                        WaitUntilLicReady();
                        break;
                    default:
                        Log.WriteAsync("Request license fails " + expectedLicense);
                        break;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so Valid goes on and its result comes
                // from IsLicenseValid.
                Log.WriteAsync("Exception: " + e);
            }
        }

        public static bool IsLicenseValid()
        {
            // Starts true, and any failed rule clears it. An EVAL license needs a nonzero serial,
            // non-empty customer and company, a positive productVersion, a nonzero exp and a
            // positive trialTime. UNKNOWNLICTYPE needs only the four common fields.
            bool status = true;

            if (0 == license.serial_)
            {
                status = false;
            }
            if (String.IsNullOrEmpty(license.customer_))
            {
                status = false;
            }
            if (String.IsNullOrEmpty(license.company_))
            {
                status = false;
            }
            if (0 >= license.productVersion_)
            {
                status = false;
            }
            if (License.LICTYPE.ONLINE == license.licenseType_ ||
                License.LICTYPE.FLOATING == license.licenseType_ ||
                License.LICTYPE.EVAL == license.licenseType_)
            {
                if (0 == license.exp_)
                {
                    status = false;
                }
            }
            if (License.LICTYPE.DONGLE == license.licenseType_)
            {
                if (0 == license.dongleHash_)
                {
                    status = false;
                }
            }
            if (License.LICTYPE.NODELOCKED == license.licenseType_)
            {
                if (String.IsNullOrEmpty(license.cpuHash_))
                {
                    status = false;
                }
            }
            if (License.LICTYPE.EVAL == license.licenseType_)
            {
                if (license.trialTime_ <= 0)
                {
                    status = false;
                }
            }

            // Handlers run before the cache is updated, so IsValid read inside a handler still
            // returns the old value.
            if (isLicenseValid != status)
            {
                OnLicenseValidityChanged?.Invoke(null, status);
                isLicenseValid = status;
            }

            return status;
        }

        /// <summary>
        /// Called on a thread-pool thread every ELAPSED_TIME while the timer runs.
        /// </summary>
        private static void mainLicenseCheckRoutine(object sender, EventArgs e)
        {
            // Send a checkin to the license manager
            // Use post method
            string returnType = "application/json";
            string response = RequestLicense("checkin", 5, returnType);

            // Decode the checkin
            if (string.IsNullOrEmpty(response.ToString()))
            {
                // An empty response resets license, and decodeJwt then also returns null for it.
                license = new License();
            }

            // Decode and verify the token
            Dictionary<string, string> licenseDict = decodeJwt(response);
            // A failed verification resets license as well. Otherwise PopulateLic overwrites only
            // the fields whose keys are present.
            if (licenseDict == null)
            {
                license = new License();
            }
            else
            {
                // Get all the license information
                PopulateLic(licenseDict);
            }

            // Check the validity of all the data
            if (!IsLicenseValid())
            {
                throw new System.Exception("License not valid");
            }

            // Check that license is still valid
            if (!LicenseValidator.IsLicenseValid())
            {
                // Stop the "infinte" loop
                IsRunning = false;
                return;
            }
        }

        // Routine for decoding the Json Web Tokens
        public static string GetPayload(string token)
        {
            // Takes the middle segment of a dot-separated token. A 10-character segment has mod 2
            // and gets "==" appended so Convert.FromBase64String accepts its length.
            var payload = token.Split('.')[1];
            var mod = payload.Length % 4;

            if (mod > 0) 
            {
                payload += new string('=', 4 - mod);
            }

            var bytes = Convert.FromBase64String(payload);
            string decodedData = System.Text.Encoding.UTF8.GetString(bytes);

            // Drops the first and last characters, the braces of a JSON object payload, so {"a":1}
            // becomes "a":1.
            decodedData = decodedData.Substring(1, decodedData.Length - 2);

            return decodedData;
        }

        
        public static Dictionary<string, string> decodeJwt(string jwt)
        {
            Dictionary<string, string> licenseDict = null;

            // Reject a null or empty string (jwt)
            if (String.IsNullOrEmpty(jwt))
            {
                Log.WriteAsync("string to decode cannot be empty!");
                return null;
            }

            // Returns the dictionary only when verify succeeds, and null otherwise.
            var verification = new JwtManaged.JwtVerification();

            // This line decodes the license sent from License manager (which has been sent to it by the server)
            if (verification.verify(jwt))
            {
                licenseDict = verification.getLicenseDict();
            }

            return licenseDict;
        }

        private static void PopulateLic(Dictionary<string, string> licenseDict)
        {
            // This is where we are going to populate the license from the dictionary fetched from the new type of JWT (json web tokens)

            if (licenseDict.ContainsKey("serial"))
            {
                // Only keys that are present overwrite fields, so absent keys keep the values from
                // an earlier check-in. Bad numeric text makes Parse throw FormatException or
                // OverflowException, which propagates to the caller.
                license.serial_ = uint.Parse(licenseDict["serial"]);
            }
            if (licenseDict.ContainsKey("customer"))
            {
                license.customer_ = licenseDict["customer"];
            }
            if (licenseDict.ContainsKey("company"))
            {
                license.company_ = licenseDict["company"];
            }
            if (licenseDict.ContainsKey("validFrom"))
            {
                license.validFrom_ = licenseDict["validFrom"];
            }
            if (licenseDict.ContainsKey("validTo"))
            {
                license.validTo_ = licenseDict["validTo"];
            }
            if (licenseDict.ContainsKey("product"))
            {
                license.product_ = licenseDict["product"];
            }
            if (licenseDict.ContainsKey("productVersion"))
            {
                license.productVersion_ = float.Parse(licenseDict["productVersion"]);
            }
            if (licenseDict.ContainsKey("licenseType"))
            {
                license.licenseType_ = str2LicType(licenseDict["licenseType"]);
            }
            if (licenseDict.ContainsKey("entity"))
            {
                license.entity_ = str2Entity(licenseDict["entity"]);
            }
            if (licenseDict.ContainsKey("orderType"))
            {
                license.orderType_ = str2OrderType(licenseDict["orderType"]);
            }
            if (licenseDict.ContainsKey("dongleHash"))
            {
                license.dongleHash_ = ulong.Parse(licenseDict["dongleHash"]);
            }
            if (licenseDict.ContainsKey("modules"))
            {
                license.modules_ = licenseDict["modules"];
            }
            if (licenseDict.ContainsKey("checkInCode"))
            {
                license.checkInCode_ = licenseDict["checkInCode"];
            }
            if (licenseDict.ContainsKey("seats"))
            {
                license.seats_ = ulong.Parse(licenseDict["seats"]);
            }
            if (licenseDict.ContainsKey("iat"))
            {
                license.iat_ = ulong.Parse(licenseDict["iat"]);
            }
            if (licenseDict.ContainsKey("exp"))
            {
                license.exp_ = ulong.Parse(licenseDict["exp"]);
            }
            if (licenseDict.ContainsKey("cpuHash"))
            {
                license.cpuHash_ = licenseDict["cpuHash"];
            }
            if (licenseDict.ContainsKey("trialTime"))
            {
                license.trialTime_ = int.Parse(licenseDict["trialTime"]);
            }
        }

        public static bool IsEvalLicense()
        {
            return (license.licenseType_ == License.LICTYPE.EVAL);
        }

        /// <summary>
        /// Inverse of str2LicType, returning the same lowercase names that the token uses.
        /// </summary>
        public static string LicType()
        {
            if (license.licenseType_ == License.LICTYPE.ONLINE)
            {
                return "online";
            }
            else if (license.licenseType_ == License.LICTYPE.DONGLE)
            {
                return "dongle";
            }
            else if (license.licenseType_ == License.LICTYPE.FLOATING)
            {
                return "floating";
            }
            else if (license.licenseType_ == License.LICTYPE.NODELOCKED)
            {
                return "nodelocked";
            }
            else if (license.licenseType_ == License.LICTYPE.EVAL)
            {
                return "eval";
            }
            else
            {
                return "unknownlictype";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match. Any other text, such as "Online", maps to UNKNOWNLICTYPE,
        /// which IsLicenseValid does not reject by type.
        /// </summary>
        private static License.LICTYPE str2LicType(String str)
        {
            if (str == "online")
            {
                return License.LICTYPE.ONLINE;
            }
            else if (str == "dongle")
            {
                return License.LICTYPE.DONGLE;
            }
            else if (str == "floating")
            {
                return License.LICTYPE.FLOATING;
            }
            else if (str == "nodelocked")
            {
                return License.LICTYPE.NODELOCKED;
            }
            else if (str == "eval")
            {
                return License.LICTYPE.EVAL;
            }
            else
            {
                return License.LICTYPE.UNKNOWNLICTYPE;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match, with any other text mapped to UNKNOWNENTITY.
        /// </summary>
        private static License.ENTITY str2Entity(String str)
        {
            if (str == "reseller")
            {
                return License.ENTITY.RESELLER;
            }
            else if (str == "academic")
            {
                return License.ENTITY.ACADEMIC;
            }
            else if (str == "customer")
            {
                return License.ENTITY.CUSTOMER;
            }
            else if (str == "trial")
            {
                return License.ENTITY.TRIAL;
            }
            else
            {
                return License.ENTITY.UNKOWNENTITY;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match, with any other text mapped to UNKNOWNSUBTYPE.
        /// </summary>
        private static License.ORDERTYPE str2OrderType(String str)
        {
            if (str == "buy")
            {
                return License.ORDERTYPE.BUY;
            }
            else if (str == "rental")
            {
                return License.ORDERTYPE.RENTAL;
            }
            else if (str == "subscription")
            {
                return License.ORDERTYPE.SUBSCRIPTION;
            }
            else if (str == "test")
            {
                return License.ORDERTYPE.TEST;
            }
            else
            {
                return License.ORDERTYPE.UNKNOWNSUBTYPE;
            }
        }

        private static string RequestLicense(string postCommand, int timeOut, string returnType)
        {
            // Post blocks the calling thread until the HTTP call finishes. It returns
            // CommunicationHandler's shared responseString, which keeps its previous content when
            // the request throws HttpRequestException.
            return CommunicationHandler.Post(postCommand, request, timeOut, returnType);
        }

        // Run LicTrustManager.exe
        private static void RunLicTrustManager(string filename)
        {
            try
            {
                // Process.Start returns null when no new process is started.
                Process p = Process.Start(filename, "--nogui");
                string portNumberOld = portNumber;

                // Wait until we have ensure that the process has started before continuing, use protnumber to assure that this has happend
                for (int x = 0; x < 60; x++)
                {
                    // Wait for new portnumber
                    portNumber = LicenseValidator.ReadKeyFromCurrentUser(pathToLicTrustInRegistry, "port");
                    // Polls the registry up to 60 times at 500 ms intervals, about 30 s, and stops
                    // once the port value differs from the one read before the start, for example
                    // "" becoming a number. If the manager keeps the same port, the full 30 s
                    // passes.
                    if(portNumber != portNumberOld)
                        break;
                    Thread.Sleep(500);
                }

                // This null check runs after the wait, and its exception is caught and only
                // logged, so Init continues to its port check either way.
                if (p == null)
                {
                    throw new Exception("LicTrustManager could not get started");
                }
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex.Message);
            }
        }

        public static string ReadKeyFromLocalMachine(string path, string key)
        {
            RegistryKey rkmc = Registry.LocalMachine.OpenSubKey(path);
            return ReadKeyFromRegistry(rkmc, key);
        }

        public static string ReadKeyFromCurrentUser(string path, string key)
        {
            RegistryKey rkmc = Registry.CurrentUser.OpenSubKey(path);
            return ReadKeyFromRegistry(rkmc, key);
        }
        // ReadKeys
        private static string ReadKeyFromRegistry(RegistryKey regKey, string key)
        {
            // Returns "" when the subkey is missing, since OpenSubKey then gives null. It also
            // returns "" when the value is missing: GetValue returns null, ToString throws
            // NullReferenceException, and the catch logs it.
            string ret = "";
            if (regKey != null)
            {
                try
                {
                    ret = regKey.GetValue(key).ToString();
                }
                catch (System.NullReferenceException)
                {
                    Log.WriteAsync("No such key in registry!");
                }
            }
            return ret;
        }
    }
}
