/*
 * Polls a protocol file every 500 ms on a background task, reads and deletes it, and turns its
 * content into events. The file is in the temp folder unless a path is configured. Subscribing to
 * OnPointPicked or OnNewElement starts the loop, and removing handlers stops it once both events
 * are empty. FLEXI content is passed whole as a picked point. ObleRa content is deserialised as
 * LSE, filtered by element type, and sent to OnPointPicked for points and to OnNewElement for
 * other kinds. When SynchronizingObject is set and reports InvokeRequired, handlers are queued
 * onto its thread with BeginInvoke.
 */
using System;
using System.IO;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TELRINEX.Common.Interface
{
    public class InterfaceListener
    {
        #region "Attributes"

        /// <summary>
        /// Stop clears this flag, but the loop checks it only between polls, so a stopped loop
        /// exits within about one DELAY.
        /// </summary>
        private static bool isRunning = false;
        /// <summary>
        /// Numbers the monitor loops; a loop ends once a later Start has begun another.
        /// </summary>
        private static int loopCount = 0;
        /// <summary>
        /// Guards adding and removing handlers on both events, so each subscription and its Start
        /// or Stop call happen as one step.
        /// </summary>
        private static readonly object objectLock = new object();

        /// <summary>
        /// When set and InvokeRequired is true, events are queued with BeginInvoke on this object's
        /// thread instead of being raised on the polling task.
        /// </summary>
        public static ISynchronizeInvoke SynchronizingObject = null;

        private static string InterfacePath;
        private const int DELAY = 500;
        private const string FLEXI_PROTOCOL_FILE_NAME = "flexijet.tmp";
        private const string OBLERA_PROTOCOL_FILE_NAME = "oblera4cad.lse";
        private static INTERFACE_TYPE INTERFACE_TYPE = INTERFACE_TYPE.FLEXI;
        /// <summary>
        /// This is the highest LSE version treated as known; a file with a higher version raises
        /// OnUseNewVersion.
        /// </summary>
        private const decimal CURRENT_VERSION = 4.0m;
        /// <summary>
        /// Holds the version of the last parsed ObleRa file, which chooses between Elements rows
        /// (above 3.3) and Annotation rows.
        /// </summary>
        public static decimal LSE_VERSION = 0.0m;
        /// <summary>
        /// Set on the first newer-version warning and never reset, so OnUseNewVersion fires at most
        /// once per process.
        /// </summary>
        private static bool isWarningVersion = false;
        #endregion

        #region "Events"

        /// <summary>
        /// Receives the file's version and CURRENT_VERSION, and is raised directly on the polling
        /// task rather than through SynchronizingObject.
        /// </summary>
        public static event Action<decimal, decimal> OnUseNewVersion;

        private static event Action<string, LSEElement> _OnPointPicked;
        /// <summary>
        /// Adding a handler also calls Start, which does nothing when the loop is already running.
        /// Removing a handler calls Stop, which stops only when neither event has handlers left.
        /// </summary>
        public static event Action<string, LSEElement> OnPointPicked
        {
            add
            {
                lock (objectLock)
                {
                    _OnPointPicked += value;
                    Start();
                }
            }
            remove
            {
                lock (objectLock)
                {
                    _OnPointPicked -= value;
                    Stop();
                }
            }
        }

        private static event Action<LSEElement> _OnNewElement;
        public static event Action<LSEElement> OnNewElement
        {
            add
            {
                lock (objectLock)
                {
                    _OnNewElement += value;
                    Start();
                }
            }
            remove
            {
                lock (objectLock)
                {
                    _OnNewElement -= value;
                    Stop();
                }
            }
        }
        #endregion

        #region "Functions"

        /// <summary>
        /// Re-read on every poll so a settings change switches protocol and path without
        /// restarting. Defaults to the FLEXI file in the user TMP folder unless the ObleRa
        /// protocol is enabled.
        /// </summary>
        private static void GetInterfaceSetting()
        {
            // The user-level TMP variable takes precedence; when it is unset, Path.GetTempPath is
            // used instead.
            var TempFolder = Environment.GetEnvironmentVariable("TMP", EnvironmentVariableTarget.User) ?? Path.GetTempPath();
            INTERFACE_TYPE = INTERFACE_TYPE.FLEXI;
            InterfacePath = Path.Combine(TempFolder, FLEXI_PROTOCOL_FILE_NAME);
            var setting = TELRINEXSettings.ReadSettings();
            if (setting != null)
            {
                if (setting.ObleRaProtocol)
                {
                    INTERFACE_TYPE = INTERFACE_TYPE.POINCAB;
                    if (!string.IsNullOrEmpty(setting.InterfacePath))
                        InterfacePath = setting.InterfacePath;
                    else
                        InterfacePath = Path.Combine(TempFolder, OBLERA_PROTOCOL_FILE_NAME);
                }
            }
        }
        /// <summary>
        /// Deletes any file left from before the loop begins, so old data is not reported as a new
        /// pick. Each Start after a stop numbers a new loop, which makes an older loop still
        /// sleeping exit at its next check.
        /// </summary>
        public static void Start()
        {
            if (isRunning)
            {
                return;
            }
            isRunning = true;
            GetInterfaceSetting();

            if (File.Exists(InterfacePath))
                File.Delete(InterfacePath);

            Log.WriteAsync(string.Format("Start Interface Path={0}", InterfacePath));
            int loop = ++loopCount;
            Task.Factory.StartNew(() => MonitorInterfaceFile(loop));
        }

        static void MonitorInterfaceFile(int loop)
        {
            // The loop == loopCount test ends this loop once a newer Start has begun another, even
            // if isRunning was set back to true in between.
            while (isRunning && loop == loopCount)
            {
                Thread.Sleep(DELAY);
                GetInterfaceSetting();
                if (File.Exists(InterfacePath))
                {
                    string content = null;
                    try
                    {
                        // FileShare.None fails while the writer still holds the file open. The
                        // exception falls to the outer catch, and the file is tried again on the
                        // next poll.
                        using (var fileStream = File.Open(InterfacePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                        {
                            using (var reader = new StreamReader(fileStream))
                            {
                                content = reader.ReadToEnd().Trim();
                                Log.Write(content);
                            }
                        }


                        try
                        {
                            Log.Write(String.Format("Delete InterfacePath {0}", InterfacePath));
                            // Deleting the file after reading keeps the same content from being
                            // processed twice; a failed delete is ignored.
                            File.Delete(InterfacePath);
                        }
                        catch { }
                    }
                    catch
                    {
                        continue;
                    }

                    // Content that is empty or only whitespace is dropped, although the file has
                    // already been deleted.
                    if (!string.IsNullOrEmpty(content))
                        ProcessInterfaceData(content);
                }
            }
        }

        static void ProcessInterfaceData(string content)
        {
            if (INTERFACE_TYPE == INTERFACE_TYPE.FLEXI)
                ProcessFlexiData(content);
            else
            {
                Log.WriteAsync("ProcessInterfaceData");
                ProcessObleRaData(content);
            }
        }

        static void ProcessFlexiData(string content)
        {
            ProcessPoint(content);
        }

        /// <summary>
        /// These are the element types to forward, compared case-sensitively by List.Contains; rows
        /// of any other type are skipped.
        /// </summary>
        private static List<string> ComponentsToImport = new List<string>() { "point", "layout", "section", "cloudexport", "vectorizergroup", "transform", "mesh", "merger" };
        /// <summary>
        /// Any exception from deserialising, or from a handler that runs synchronously, is logged
        /// and stops processing of the remaining rows.
        /// </summary>
        static void ProcessObleRaData(string content)
        {
            try
            {
                var lse = Serializer.Deserialize<LSE>(content);
                LSE_VERSION = lse.version;
              
                if (lse == null)
                    return;
                if (lse.version > CURRENT_VERSION && !isWarningVersion)
                {
                    Log.WriteAsync((lse.version > CURRENT_VERSION).ToString());
                    isWarningVersion = true;
                    OnUseNewVersion?.Invoke(lse.version, CURRENT_VERSION);
                }
                // Files above version 3.3 keep their rows in Elements and older files keep them in
                // Annotation. For example, 3.3 reads Annotation and 3.4 reads Elements.
                var rows = (LSE_VERSION > 3.3m ? lse.Elements : lse.Annotation);
                if (rows == null || rows.Length == 0 )
                    return;

                Log.WriteAsync(string.Format("Content Elements={0}", rows.Length));

                int counter = 0;
                foreach (var row in rows)
                {
                    Log.WriteAsync(string.Format("{0} Element={1}", counter++, row.type));

                    if (!ComponentsToImport.Contains(row.type))
                        continue;
                    // A row without a name takes its uuid as the name before it is forwarded.
                    if (string.IsNullOrEmpty(row.name))
                        row.name = row.uuid;
                    ProcessElement(row);
                }
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex);
            }
        }
        /// <summary>
        /// For files above version 3.3, the point text comes from the first Point3d of
        /// Geometry.Shape; older files keep it in element.Point3d.
        /// </summary>
        static void ProcessElement(LSEElement element)
        {
            if (element.type == "point")
                ProcessPoint(LSE_VERSION > 3.3m ? element.Geometry.Shape.Point3d[0].Value : element.Point3d, element);
            else
            {
                Log.WriteAsync("ProcessElement Else");
                Process(element);
            }
        }

        static void Process(LSEElement element)
        {
            if (element.Process != null)
            {
                // An element that has a Process block is forwarded only once its status is "done",
                // in any letter case. Elements without the block pass straight through.
                if (element.Process.status == null || !element.Process.status.Equals("done", StringComparison.OrdinalIgnoreCase))
                {
                    Log.WriteAsync("return");
                    return;

                }
            }

            if (SynchronizingObject != null && SynchronizingObject.InvokeRequired)
            {
                Log.WriteAsync("SynchronizingObject != null && SynchronizingObject.InvokeRequired");
                // BeginInvoke returns at once, so exceptions thrown by handlers are not seen here.
                SynchronizingObject.BeginInvoke(_OnNewElement, new object[] { element });
                return;
            }
            Log.WriteAsync("Process _OnNewElement?.Invoke(element)");
            _OnNewElement?.Invoke(element);
        }
        
        /// <summary>
        /// FLEXI data passes the whole file content as the point with no element; ObleRa points
        /// include their element.
        /// </summary>
        static void ProcessPoint(string point3D, LSEElement element = null)
        {
            Log.WriteAsync("Selected point:" + point3D);
            try
            {
                // Here too, handlers are queued onto the synchronising thread when needed. The
                // catch logs only exceptions from handlers that run synchronously on the polling
                // task.
                if (SynchronizingObject != null && SynchronizingObject.InvokeRequired)
                {
                    SynchronizingObject.BeginInvoke(_OnPointPicked, new object[] { point3D, element });
                    return;
                }

                _OnPointPicked?.Invoke(point3D, element);
            }
            catch(Exception ex)
            {
                Log.WriteAsync(ex);
            }
        }



        /// <summary>
        /// With force, the loop stops even while handlers are attached; otherwise it stops only
        /// when both events are empty. The running loop notices this at its next check.
        /// </summary>
        public static void Stop(bool force = false)
        {
            if (force || ((_OnNewElement == null) && (_OnPointPicked == null)))
                isRunning = false;
        }
        #endregion

    }

}
