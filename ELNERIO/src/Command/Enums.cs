/*
 * Defines two byte-sized enums that are hidden from COM and displayed through
 * EnumDescriptionTypeConverter.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ELNERIO.Command
{
    [ComVisible(false)]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [Flags]
    public enum LockOrFix : byte
    {
        /// <summary>
        /// Values are implicit, so Lock is 0 and Fix is 1.
        /// </summary>
        Lock,
        Fix
    }

    [ComVisible(false)]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [Flags]
    public enum PointDimension : byte
    {
        /// <summary>
        /// Likewise, Point2D is 0 and Point3D is 1.
        /// </summary>
        Point2D,
        Point3D
    }
}
