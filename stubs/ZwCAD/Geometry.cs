// The ZWCAD stand-in: geometry types (points, vectors, planes, coordinate systems, scales).
using System;
using System.Globalization;

namespace ZwSoft.ZwCAD.Geometry
{
    public struct Vector3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        /// <summary>
        /// DotProduct, CrossProduct and GetNormal are internal here; ZWCAD's Vector3d has them
        /// public.
        /// </summary>
        internal double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        internal Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        internal Vector3d GetNormal() => this / Length;
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator *(double s, Vector3d v) => new Vector3d(s * v.X, s * v.Y, s * v.Z);
        public static Vector3d operator *(Vector3d v, double s) => s * v;
        public static Vector3d operator /(Vector3d v, double s) => new Vector3d(v.X / s, v.Y / s, v.Z / s);
        public override string ToString() => Point3d.Format(X, Y, Z);
    }

    public struct Point3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);

        /// <summary>The foot of the perpendicular from this point onto the plane.</summary>
        public Point3d OrthoProject(Plane plane)
        {
            var n = plane.Normal;
            return this - n * (this - plane.PointOnPlane).DotProduct(n);
        }

        public override string ToString() => Format(X, Y, Z);
        internal static string Format(double x, double y, double z) =>
            "(" + x.ToString(CultureInfo.InvariantCulture) + "," + y.ToString(CultureInfo.InvariantCulture) + "," + z.ToString(CultureInfo.InvariantCulture) + ")";
    }

    public class Plane
    {
        internal Point3d PointOnPlane { get; }
        internal Vector3d Normal { get; }
        public Plane(Point3d origin, Vector3d normal)
        {
            if (normal.Length == 0) throw new ZwSoft.ZwCAD.Runtime.Exception("eDegenerateGeometry");
            PointOnPlane = origin;
            Normal = normal.GetNormal();
        }
        public override string ToString() => "plane at " + PointOnPlane + " normal " + Normal;
    }

    public struct CoordinateSystem3d
    {
        /// <summary>
        /// Internal here; ZWCAD exposes Origin, Xaxis and Yaxis publicly.
        /// </summary>
        internal Point3d Origin { get; }
        internal Vector3d Xaxis { get; }
        internal Vector3d Yaxis { get; }
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis) { Origin = origin; Xaxis = xAxis; Yaxis = yAxis; }
    }

    public struct Scale3d
    {
        /// <summary>
        /// Internal here, and only a uniform factor can be given; ZWCAD's Scale3d exposes X, Y and
        /// Z and also takes three factors.
        /// </summary>
        internal double X { get; }
        internal double Y { get; }
        internal double Z { get; }
        public Scale3d(double factor) { X = Y = Z = factor; }
        public override string ToString() => Point3d.Format(X, Y, Z);
    }
}
