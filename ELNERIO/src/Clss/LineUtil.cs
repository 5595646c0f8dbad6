/*
 * Draws a blue line between two points, attaches optional extended data and posts it to the
 * drawing through UtilsBricsCAD.PostToDatabase, returning the new id.
 */
namespace ELNERIO.Clss
{
    using ZwSoft.ZwCAD.Colors;
    using ZwSoft.ZwCAD.DatabaseServices;
    using ZwSoft.ZwCAD.EditorInput;
    using ZwSoft.ZwCAD.Geometry;
    using TELRINEX.Common.Logs;
    using System;

    public class LineUtil
    {
        public static ObjectId CreateLine(Point3d startP, Point3d endP, ResultBuffer resultBuffer = null)
        {
            try
            {
                Line line = new Line(startP, endP);
                line.Color = Color.FromRgb(0, 0, 255);
                using (line)
                {
                    if (resultBuffer != null)
                        line.XData = resultBuffer;
                    // The using block disposes the managed Line wrapper once it has been posted.
                    return UtilsBricsCAD.PostToDatabase(line);
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and ObjectId.Null is returned, so callers compare the
                // result with Null instead of catching.
                Log.WriteAsync(e);
                return ObjectId.Null;
            }
        }
    }
}
