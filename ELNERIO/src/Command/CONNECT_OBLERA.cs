/*
 * Turns point strings from an external picking source into command-line input for the active
 * drawing. Connect subscribes to InterfaceListener.OnPointPicked, and each picked string is parsed
 * into a vector. If -MTEXT or BOX is running, the point goes to special handling; otherwise it
 * passes through the optional X, Y and Z lock-or-fix filters, a fixed Z and a two-pick XY-then-Z
 * mode before being sent as "x,y[,z] ". The static flags and FIXED_POINT are shared state set by
 * other commands, and changing a lock flag or the mode clears the stored fixed coordinates.
 */
namespace ELNERIO.Command
{
    using ZwSoft.ZwCAD.Geometry;
    using ELNERIO.Clss;
    using TELRINEX.Common;
    using TELRINEX.Common.Clss;
    using TELRINEX.Common.Interface;
    using TELRINEX.Common.Logs;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Application = ZwSoft.ZwCAD.ApplicationServices.Application;
    using RuntimeWin = ZwSoft.ZwCAD.Runtime;

    internal class CONNECT_OBLERA : BCADCommand
    {
        /// <summary>
        /// One static toggle for the whole session; _RunCommand flips between Connect and
        /// Disconnect based on it.
        /// </summary>
        private static bool _CONNECTED = false;
        internal static bool _Is_LockOrFixX = false;
        internal static bool _Is_LockOrFixY = false;
        internal static bool _Is_LockOrFixZ = false;
        internal static double Z_Coordinate = 0d;
        internal static bool _SetZ = false;
        internal static bool _Is_2D = false;
        internal static bool _P_XY_Z = false;
        //Points with extreme negative double values are ignored
        private static Vector3d FIXED_POINT = new Vector3d(double.MinValue, double.MinValue, double.MinValue);
        /// <summary>
        /// Lock is the default, in which a locked axis is forced to 0 rather than to a captured
        /// value.
        /// </summary>
        private static LockOrFix _LockOrFix = LockOrFix.Lock;

        protected override void _RunCommand()
        {
            if (_CONNECTED)
            {
                Disconnect();
            }
            else
            {
                Connect();
            }
        }

        internal static void Disconnect()
        {
            if (_CONNECTED)
            {
                InterfaceListener.OnPointPicked -= InterfaceListener_OnPointPicked;

                _CONNECTED = false;
                BCADCommandUtil.WriteMessage("\r\nOblera Disconnected\r\n");
                Buttons.SetConnectStatus(_CONNECTED);
            }
        }
        internal static void Connect()
        {
            if (!_CONNECTED)
            {
                // Removing before adding keeps at most one subscription, so a single pick is never
                // handled twice.
                InterfaceListener.OnPointPicked -= InterfaceListener_OnPointPicked;
                InterfaceListener.OnPointPicked += InterfaceListener_OnPointPicked;

                _CONNECTED = true;
                BCADCommandUtil.WriteMessage("\r\nOblera Connected\r\n");
                Buttons.SetConnectStatus(_CONNECTED);
            }
        }
        internal static bool Is_LockOrFixX
        {
            get { return _Is_LockOrFixX; }
            // Only the X component is cleared, whether the flag is turned on or off, so the next
            // Fix-mode pick captures a fresh X.
            set { _Is_LockOrFixX = value; FIXED_POINT = new Vector3d(double.MinValue, FIXED_POINT.Y, FIXED_POINT.Z); }
        }
        internal static bool Is_LockOrFixY
        {
            get { return _Is_LockOrFixY; }
            set { _Is_LockOrFixY = value; FIXED_POINT = new Vector3d(FIXED_POINT.X, double.MinValue, FIXED_POINT.Z); }
        }

        internal static bool Is_LockOrFixZ
        {
            get { return _Is_LockOrFixZ; }
            set { _Is_LockOrFixZ = value; FIXED_POINT = new Vector3d(FIXED_POINT.X, FIXED_POINT.Y, double.MinValue); }
        }
        internal static bool SetZ
        {
            get { return _SetZ; }
            // Stores the current Z_Coordinate in FIXED_POINT.Z, while the handler reads
            // Z_Coordinate directly, so a later SET_Z entry still takes effect.
            set { _SetZ = value; FIXED_POINT = new Vector3d(FIXED_POINT.X, FIXED_POINT.Y, Z_Coordinate); }
        }
        internal static bool Is_2D { get => _Is_2D; set => _Is_2D = value; }
        internal static bool P_XY_Z
        {
            get { return _P_XY_Z; }
            set
            {
                _P_XY_Z = value;
                // Setting the flag either way restarts the pair at the XY pick.
                isFirstCoordinate = value;
            }
        }

        public static LockOrFix LockOrFix
        {
            get { return _LockOrFix; }
            // Switching between Lock and Fix resets all three captured components.
            set { _LockOrFix = value; FIXED_POINT = new Vector3d(double.MinValue, double.MinValue, double.MinValue); }
        }

        /// <summary>
        /// In Lock mode X becomes 0. In Fix mode the first pick stores its X and passes unchanged,
        /// and later picks take the stored X: picks (5,2,1) then (7,3,4) give (5,2,1) and (5,3,4).
        /// </summary>
        private static Vector3d GetPointWithLockedOrFixedX(Vector3d vPoint)
        {
            if (LockOrFix == LockOrFix.Lock)
                vPoint = new Vector3d(0, vPoint.Y, vPoint.Z);
            else
            {
                if (FIXED_POINT.X == double.MinValue)
                {
                    FIXED_POINT = new Vector3d(vPoint.X, FIXED_POINT.Y, FIXED_POINT.Z);
                    BCADCommandUtil.WriteMessage("Set X fixed is:" + vPoint.X + "\r\n");
                }
                else
                    vPoint = new Vector3d(FIXED_POINT.X, vPoint.Y, vPoint.Z);
            }
            return vPoint;
        }
        /// <summary>
        /// Applies the same rule as the X version, to Y.
        /// </summary>
        private static Vector3d GetPointWithLockedOrFixedY(Vector3d vPoint)
        {
            if (LockOrFix == LockOrFix.Lock)
                vPoint = new Vector3d(vPoint.X, 0, vPoint.Z);
            else
            {
                if (FIXED_POINT.Y == double.MinValue)
                {
                    FIXED_POINT = new Vector3d(FIXED_POINT.X, vPoint.Y, FIXED_POINT.Z);
                    BCADCommandUtil.WriteMessage("Set Y fixed is:" + vPoint.Y + "\r\n");
                }
                else
                    vPoint = new Vector3d(vPoint.X, FIXED_POINT.Y, vPoint.Z);
            }
            return vPoint;

        }
        /// <summary>
        /// Applies the same rule as the X version, to Z.
        /// </summary>
        private static Vector3d GetPointWithLockedOrFixedZ(Vector3d vPoint)
        {
            if (LockOrFix == LockOrFix.Lock)
                vPoint = new Vector3d(vPoint.X, vPoint.Y, 0);
            else
            {
                if (FIXED_POINT.Z == double.MinValue)
                {
                    FIXED_POINT = new Vector3d(FIXED_POINT.X, FIXED_POINT.Y, vPoint.Z);
                    BCADCommandUtil.WriteMessage("Set Z fixed is:" + vPoint.Z + "\r\n");
                }
                else
                    vPoint = new Vector3d(vPoint.X, vPoint.Y, FIXED_POINT.Z);
            }
            return vPoint;
        }
        private static void InterfaceListener_OnPointPicked(string point, LSEElement element)
        {
            // The sound plays for every pick, including those used by -MTEXT or BOX and those
            // rejected in two-pick mode.
            General.PlaySound(General.SOUND_SUCCESS_FILE);

            Vector3d vPoint = PointUtil.StringToXYZPoint(point, true);

            // When the running command is handled by isOurFunction, the point is used there and
            // none of the filters below apply.
            if (!isOurFunction(vPoint))
            {
                // Order matters: the X, Y and Z filters run first and SetZ runs last, so a fixed Z
                // overrides a locked or fixed Z.
                if (Is_LockOrFixX)
                    vPoint = GetPointWithLockedOrFixedX(vPoint);

                if (Is_LockOrFixY)
                    vPoint = GetPointWithLockedOrFixedY(vPoint);

                if (Is_LockOrFixZ)
                    vPoint = GetPointWithLockedOrFixedZ(vPoint);

                if (SetZ)
                {
                    vPoint = new Vector3d(vPoint.X, vPoint.Y, Z_Coordinate);
                    BCADCommandUtil.WriteMessage("Z is set to:" + vPoint.Z + "\r\n");
                }

                if (P_XY_Z)
                {
                    // In two-pick mode the first pick supplies X and Y and sends nothing, and the
                    // second supplies Z: (3,4,9) from a top view then (8,1,6) sends "3,4,6".
                    if (isFirstCoordinate)
                    {
                        bool isTopView = PointUtil.isPointFromTopView(point, element.Geometry.Origin3d);

                        // A rejected first pick leaves isFirstCoordinate true, so the next pick is
                        // again taken as the XY pick.
                        if (!isTopView)
                        {
                            MessageBox.Show("The first point has to be clicked on a Top View");
                            return;
                        }

                        vector3D = new Vector3d(vPoint.X, vPoint.Y, 0);
                        vPoint = vector3D;
                        isFirstCoordinate = false;
                        Log.Write("first coord: " + vector3D.X + ", " + vector3D.Y + ", " + vector3D.Z);
                        return;
                    }
                    else
                    {
                        vector3D = new Vector3d(vector3D.X, vector3D.Y, vPoint.Z);
                        vPoint = vector3D;
                        Log.Write("final coord: " + vector3D.X + ", " + vector3D.Y + ", " + vector3D.Z);
                        // Resetting the flag here makes the following pick start a new pair.
                        isFirstCoordinate = true;
                    }
                }

                //Generate uniform point to be transferred
                string newPoint = GetPointWithUniFormat(vPoint, GetPointDimension());
                BCADCommandUtil.SendCommand(newPoint + " ", "\r\n");
            }
        }
        internal static Vector3d vector3D { get => _vector3D; set => _vector3D = value; }
        /// <summary>
        /// Holds the XY from the first pick in two-pick mode until the second pick arrives.
        /// </summary>
        private static Vector3d _vector3D;
        private static string GetPointWithUniFormat(Vector3d vPoint, PointDimension pointDimension)
        {
            string returnPoint = "";
            string x, y, z;

            // Under a culture that writes decimal commas, 1.5 prints as "1,5", which would collide
            // with the commas between coordinates, so commas are turned into points.
            if (vPoint.X.ToString().Contains(",") || vPoint.Y.ToString().Contains(",") || vPoint.Z.ToString().Contains(","))
            {
                x = vPoint.X.ToString().Replace(",", ".");
                y = vPoint.Y.ToString().Replace(",", ".");
                z = vPoint.Z.ToString().Replace(",", ".");
            }
            else
            {
                x = vPoint.X.ToString();
                y = vPoint.Y.ToString();
                z = vPoint.Z.ToString();
            }

            if (pointDimension == PointDimension.Point2D)
            {
                // A 2D point drops Z: (1.5, 2, 3) becomes "1.5,2".
                returnPoint = x + "," + y;
            }
            else
            {
                returnPoint = x + "," + y + "," + z;
            }
            return returnPoint;
        }

        private static PointDimension GetPointDimension()
        {
            if (Is_2D == false)
                return PointDimension.Point3D;
            else
                return PointDimension.Point2D;
        }
        private static bool isOurFunction(Vector3d vPoint)
        {
            bool returnValue = false;
            try
            {
                // The whole CMDNAMES value is compared, so only an exact "-MTEXT" or "BOX" is
                // handled here.
                string funcName = Application.GetSystemVariable("CMDNAMES").ToString();
                switch (funcName)
                {
                    case "-MTEXT":
                        // -MTEXT receives the picked Z rounded to four places as its text, so Z
                        // 12.345678 sends "12.3457" followed by newline and space.
                        BCADCommandUtil.SendCommand(System.Math.Round(vPoint.Z, 4) + "\n ");
                        returnValue = true;
                        break;
                    case "BOX":
                        BoxFunction(vPoint);
                        returnValue = true;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // On an exception the point is logged and falls through to normal handling, since
                // returnValue stays false.
                Log.WriteAsync(" Exception :  " + ex.ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// Cycles over three picks: the first two send X,Y for the box corners and the third sends
        /// Z as the height, then resets; picks (0,0,z), (2,3,z), (x,y,5) send "0,0 ", "2,3 ", "5 ".
        /// </summary>
        private static void BoxFunction(Vector3d vPoint)
        {
            count++;

            if (count == 1)
            {
                // The invariant culture keeps a decimal point regardless of the system settings.
                BCADCommandUtil.SendCommand(vPoint.X.ToString(CultureInfo.InvariantCulture) + "," + vPoint.Y.ToString(CultureInfo.InvariantCulture) + " ");
            }
            else
            if (count == 2)
            {
                BCADCommandUtil.SendCommand(vPoint.X.ToString(CultureInfo.InvariantCulture) + "," + vPoint.Y.ToString(CultureInfo.InvariantCulture) + " ");
            }
            else
            {
                BCADCommandUtil.SendCommand(vPoint.Z.ToString(CultureInfo.InvariantCulture) + " ");
                count = 0;
            }
        }

        /// <summary>
        /// Shared by the P_XY_Z setter and the point handler to track which pick of the pair comes
        /// next.
        /// </summary>
        static bool isFirstCoordinate = true;
        /// <summary>
        /// Static, so the position in the BOX cycle carries over between BOX runs until a third
        /// pick resets it.
        /// </summary>
        static uint count = 0;
    }
}
