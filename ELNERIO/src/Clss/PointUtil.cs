namespace ELNERIO.Clss
{
    using ZwSoft.ZwCAD.DatabaseServices;
    using ZwSoft.ZwCAD.Geometry;
    using ZwSoft.ZwCAD.Runtime;
    using System;
    using System.Globalization;

    public static class PointUtil
    {
        /// <summary>
        /// How far apart in X and Y the pick and the view origin may be for the pick to count as
        /// looked at straight from above.
        /// </summary>
        private const double TOP_VIEW_TOLERANCE = 0.001;

        /// <summary>
        /// Reads an ObleRa point "x y z" with the invariant culture, so "1.5 2 3" gives (1.5,2,3)
        /// on every locale. With convert the vector is turned from metres into the drawing's unit.
        /// </summary>
        public static Vector3d StringToXYZPoint(string point, bool convert)
        {
            string[] coords = point.Split(' ');
            Vector3d vPoint = new Vector3d(double.Parse(coords[0], CultureInfo.InvariantCulture),
                                           double.Parse(coords[1], CultureInfo.InvariantCulture),
                                           double.Parse(coords[2], CultureInfo.InvariantCulture));
            if (convert)
                vPoint = UnitConvert(vPoint, true);
            return vPoint;
        }

        /// <summary>
        /// ObleRa works in metres. True converts from metres into the drawing's INSUNITS, false back
        /// into metres; an undefined drawing unit leaves the values as they are.
        /// </summary>
        public static Vector3d UnitConvert(Vector3d vPoint, bool toDrawingUnit)
        {
            UnitsValue drawingUnit = HostApplicationServices.WorkingDatabase.Insunits;
            double factor = toDrawingUnit ? UnitsConverter.GetConversionFactor(UnitsValue.Meters, drawingUnit)
                                          : UnitsConverter.GetConversionFactor(drawingUnit, UnitsValue.Meters);
            return vPoint * factor;
        }

        public static Vector3d roundP3d(Vector3d vPoint, int digits)
        {
            return new Vector3d(Math.Round(vPoint.X, digits), Math.Round(vPoint.Y, digits), Math.Round(vPoint.Z, digits));
        }

        public static Point3d FromVector(Vector3d vPoint)
        {
            return new Point3d(vPoint.X, vPoint.Y, vPoint.Z);
        }

        /// <summary>
        /// A pick is from a top view when the view origin lies above the picked point with the same
        /// X and Y, within TOP_VIEW_TOLERANCE. Both texts are "x y z" in ObleRa's unit.
        /// </summary>
        public static bool isPointFromTopView(string point, string origin3d)
        {
            Vector3d vPoint = StringToXYZPoint(point, false);
            Vector3d vOrigin = StringToXYZPoint(origin3d, false);

            return vOrigin.Z > vPoint.Z
                && Math.Abs(vOrigin.X - vPoint.X) <= TOP_VIEW_TOLERANCE
                && Math.Abs(vOrigin.Y - vPoint.Y) <= TOP_VIEW_TOLERANCE;
        }
    }
}
