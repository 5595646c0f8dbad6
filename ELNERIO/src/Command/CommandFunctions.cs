/*
 * Each command class inherits BCADCommand, and its _RunCommand does one job once the licence gate
 * passes. The jobs are: showing the palette, starting -mtext, switching CONNECT_OBLERA between
 * Lock and Fix, joining two point markers with a line, opening the marker and model-line dialogs,
 * activating or deactivating the licence, forwarding lisp strings, prompting for a fixed Z, and
 * opening the log. Some commands only set static state in CONNECT_OBLERA that its point handler
 * reads later. Active and ViewLog override the gate so they run without a valid licence.
 */
namespace ELNERIO.Command
{
    using ZwSoft.ZwCAD.EditorInput;
    using ZwSoft.ZwCAD.Geometry;
    using ZwSoft.ZwCAD.Windows;
    using ELNERIO.Clss;
    using ELNERIO.Views;
    using TELRINEX;
    using TELRINEX.Common.Clss;
    using TELRINEX.Common.Interface;
    using TELRINEX.Common.Logs;
    using TELRINEX.Views;
    using PCResources;
    using PCViews;
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using Application = ZwSoft.ZwCAD.ApplicationServices.Application;
    using RuntimeWin = ZwSoft.ZwCAD.Runtime;
    using WindowsForms = System.Windows.Forms;



    #region COMMANDS
    internal class ObleRa : BCADCommand
    {
        protected override void _RunCommand()
        {
            // The palette set is built once and cached in App.PCPanel; later runs only make the
            // cached one visible again.
            if (App.PCPanel == null)
            {
                ObleRaBrowser usercontrol = new ObleRaBrowser();
                // The palette set is created with the guid exposed by ObleRaBrowser as its
                // identifier.
                PaletteSet ps = new PaletteSet("ObleRa", ObleRaBrowser.guid);
                ps.Visible = true;
                ps.Dock = DockSides.Right;
                ps.TitleBarLocation = PaletteSetTitleBarLocation.Left;
                ps.Style = PaletteSetStyles.ShowAutoHideButton | PaletteSetStyles.ShowCloseButton | PaletteSetStyles.Snappable;
                ps.Text = "ObleRa";
                App.PCPanel = ps;
                App.PCPanel.AddVisual("ObleRa", usercontrol);
            }
            else
            {
                App.PCPanel.Visible = true;
            }
        }
    }

    internal class AddText : BCADCommand
    {
        protected override void _RunCommand()
        {
            // The trailing space acts as Enter so the command line starts -mtext; CONNECT_OBLERA
            // then recognises "-MTEXT" in CMDNAMES and sends the picked Z.
            BCADCommandUtil.SendCommand("-mtext ");
        }
    }

    internal class CONNECT_FIX_MODE : BCADCommand
    {
        protected override void _RunCommand()
        {
            // Setting the property rather than the field also clears every captured fixed
            // coordinate.
            CONNECT_OBLERA.LockOrFix = LockOrFix.Fix;
        }
    }

    internal class CONNECT_LOCK_MODE : BCADCommand
    {
        protected override void _RunCommand()
        {
            CONNECT_OBLERA.LockOrFix = LockOrFix.Lock;
        }
    }

    internal class ConnectMarker : BCADCommand
    {
        protected override void _RunCommand()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;

            // Only DBPoint entities can be picked, matched exactly by class, and the same options
            // object is reused for the second pick with a new message.
            var checkPoint = new PromptEntityOptions(Resx.GetString("MARKER.SELECT_FIRST"));//"Select first MarkerText"
            checkPoint.SetRejectMessage(Resx.GetString("SELECTION.IS_NOT_MARKER"));//"The selection is not a marker"    
            checkPoint.AddAllowedClass(typeof(ZwSoft.ZwCAD.DatabaseServices.DBPoint), true);
            PromptEntityResult result = editor.GetEntity(checkPoint);

            // Cancelling either pick ends the command without drawing anything.
            if (result.Status == PromptStatus.OK)
            {
                var markerId1 = result.ObjectId;
                checkPoint.Message = Resx.GetString("MARKER.SELECT_SECOND");//"Select second MarkerText"
                result = editor.GetEntity(checkPoint);

                if (result.Status == PromptStatus.OK)
                {
                    var markerId2 = result.ObjectId;
                    var database = ZwSoft.ZwCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

                    // Both points start at the origin and keep it if a picked object does not open
                    // as a DBPoint.
                    Point3d startPoint = new Point3d(), endPoint = new Point3d();
                    using (var tr = database.TransactionManager.StartTransaction())
                    {
                        var pt = tr.GetObject(markerId1, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.DBPoint;

                        if (pt != null)
                            startPoint = pt.Position;

                        pt = tr.GetObject(markerId2, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.DBPoint;

                        if (pt != null)
                            endPoint = pt.Position;

                        // The transaction only reads, so committing changes nothing in the
                        // drawing.
                        tr.Commit();
                    }

                    if (markerId1 != ZwSoft.ZwCAD.DatabaseServices.ObjectId.Null && markerId2 != ZwSoft.ZwCAD.DatabaseServices.ObjectId.Null)
                        LineUtil.CreateLine(startPoint, endPoint);
                }
            }
        }
    }

    internal class CreateMarker : BCADCommand
    {
        protected override void _RunCommand()
        {
            // ShowModalDialog blocks until the form closes, and the using block then disposes it.
            using (MarkerCreation markerCreation = new MarkerCreation())
                Application.ShowModalDialog(markerCreation);
        }
    }

    internal class CreateModelLine : BCADCommand
    {
        protected override void _RunCommand()
        {
            using (ModelLinesCreation modelLinesCreation = new ModelLinesCreation())
                Application.ShowModalDialog(modelLinesCreation);
        }
    }

    internal class CreateModelLineProjection : BCADCommand
    {
        protected override void _RunCommand()
        {
            FrmBasePlaneSelection.PlaneMode planeMode;

            using (PlaneSelection planeSelection = new PlaneSelection())
            {
                WindowsForms.DialogResult result = Application.ShowModalDialog(planeSelection);

                // Any result other than OK ends the command before a face is picked or a dialog
                // opens.
                if (result != WindowsForms.DialogResult.OK)
                {
                    return;
                }

                planeMode = planeSelection.GetSelectedMode();
            }

            ZwSoft.ZwCAD.Geometry.Plane plane = null;
            // Only Area mode needs a picked face; other modes leave plane null and pass only the
            // mode to the dialog.
            if (planeMode == FrmBasePlaneSelection.PlaneMode.Area)
            {
                ZwSoft.ZwCAD.DatabaseServices.Entity face = UtilsBricsCAD.PickFace();
                // If no face was picked, the command ends without opening the dialog.
                if (face == null)
                    return;

                plane = face.GetPlane();
            }

            using (ModelLinesCreation modelLinesCreation = new ModelLinesCreation())
            {
                // Both values are set before ShowModalDialog, so they are in place when the dialog
                // opens.
                modelLinesCreation.plane = plane;
                modelLinesCreation.PlaneMode = planeMode;

                Application.ShowModalDialog(modelLinesCreation);
            }
        }
    }

    internal class Active : BCADCommand
    {
        /// <summary>
        /// Bypasses the licence check, since activating is what makes the licence valid.
        /// </summary>
        protected override bool CommandShouldBeRun()
        {
            return true;
        }

        protected override void _RunCommand()
        {
            bool activationProcessWorked = false;
            try
            {
                // Returns whether activation succeeded; a false result and an exception both lead
                // to the alert below.
                activationProcessWorked = LicenseValidator.Active();
            }
            catch (Exception ex)
            {
                // Without an installed licence manager the startup throws, which counts as a
                // failed activation.
                Log.WriteAsync(ex);
            }

            if (!activationProcessWorked)
            {
                Application.ShowAlertDialog("Activate license command was unsuccessful");
            }
        }
    }

    internal class DeActive : BCADCommand
    {
        protected override void _RunCommand()
        {
            // Nothing changes unless the user answers Yes.
            MessageBoxResult result = MessageBox.Show("Are you sure you want to deactivate license?", "ObleRa " + PluginInfo.plugin, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                bool deacetivationProcessWorked = LicenseValidator.DeActive();

                if (!deacetivationProcessWorked)
                {
                    Application.ShowAlertDialog("Deactivate license command was unsuccessful");
                    // On failure the connection is left as it is.
                    return;
                }

                // A successful deactivation also detaches the point listener, so later picks are
                // no longer turned into command input.
                CONNECT_OBLERA.Disconnect();
            }
        }
    }

    internal class LispCommands : BCADCommand
    {
        /// <summary>
        /// Sent exactly as given, so the caller must include any trailing space or newline needed
        /// to submit it.
        /// </summary>
        protected string command;

        protected override void _RunCommand()
        {
            // Not echoed, and the document is activated before the string runs.
            Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command, true, false, false);
        }

        public LispCommands(string lspCommand)
        {
            command = lspCommand;
        }
    }

    internal class LOCK_X : BCADCommand
    {
        protected override void _RunCommand()
        {
        }
    }

    internal class LOCK_Y : BCADCommand
    {
        protected override void _RunCommand()
        {
        }
    }

    internal class LOCK_Z : BCADCommand
    {
        protected override void _RunCommand()
        {
        }
    }

    /// <summary>
    /// Prompts for a height only while CONNECT_OBLERA.SetZ is on; otherwise the stored height is
    /// left as it is.
    /// </summary>
    internal class SET_Z : BCADCommand
    {
        /// <summary>
        /// Copied into CONNECT_OBLERA.Z_Coordinate after a good entry, which is where the point
        /// handler reads it.
        /// </summary>
        public double Z_Coordinate = 0d;
        private string coord;

        protected override void _RunCommand()
        {
            if (CONNECT_OBLERA.SetZ)
            {
                try
                {
                    //Get the current document and database
                    ZwSoft.ZwCAD.ApplicationServices.Document acDoc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

                    ZwSoft.ZwCAD.EditorInput.PromptStringOptions pStrOpts = new ZwSoft.ZwCAD.EditorInput.PromptStringOptions("Enter Z coordinate: ");
                    ZwSoft.ZwCAD.EditorInput.PromptResult pStrRes = acDoc.Editor.GetString(pStrOpts);
                    coord = pStrRes.StringResult;
                    // Only the part before the second comma is kept: "1,5" becomes "1.5" and
                    // "1,5,7" also becomes "1.5".
                    if (pStrRes.StringResult.Contains(","))
                    {
                        string[] splittedCoour = pStrRes.StringResult.Split(',');
                        coord = splittedCoour[0] + "." + splittedCoour[1];
                    }

                    // The en culture expects a point as the decimal separator, which is why commas
                    // are converted above.
                    System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en");
                    Z_Coordinate = Convert.ToDouble(coord, ci);
                    CONNECT_OBLERA.Z_Coordinate = Z_Coordinate;
                }
                catch (FormatException e) //not valid Z coordinate
                {
                    // An entry that cannot be parsed is only logged, and the previous Z stays in
                    // effect.
                    Log.WriteAsync("Caught FormatException." + e);
                }
            }
        }
    }

    internal class P2D : BCADCommand
    {
        protected override void _RunCommand()
        {
        }
    }

    internal class P_XY_Z : BCADCommand
    {
        protected override void _RunCommand()
        {
        }
    }

    internal class ViewLog : BCADCommand
    {
        /// <summary>
        /// Viewing the log is allowed without a valid licence.
        /// </summary>
        protected override bool CommandShouldBeRun()
        {
            return true;
        }

        protected override void _RunCommand()
        {
            // Opens the log file in the program associated with it; the returned Process is
            // disposed at once without waiting for it.
            using (Process.Start(Log.GetLogFilename()))
            {
            }
        }
    }
    #endregion
}
