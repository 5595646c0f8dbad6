/*
 * Inserts the image file referenced by a "merger" element into model space of the active drawing
 * as a raster image stretched over the bounding box of the element's shape points, and hands the
 * same file path to ImageUtil for deletion. Import and InsertImages pick the path by LSE_VERSION,
 * register a raster definition under the file name, build the image inside one locked-document
 * transaction, then refresh the view.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELNERIO.Clss._4CAD;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ELNERIO.Clss._4CAD
{
  internal class MergerImport
  {
    internal static void Import(LSEElement element)
    {
      InsertImages(element);
    }

    internal static void InsertImages(LSEElement element)
    {
      // Versions above 3.3 read the first reference path and older ones read Process.FilePath;
      // Delete uses the same choice.
      var path = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
      var name = Path.GetFileName(path);

      if (!File.Exists(path))
      {
        MessageBox.Show(path + " does not exist.");
        return;
      }

      try
      {
        RasterImageDef img = null;
        var PurgeAfter = false;

        var doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
        var db = doc.Database;

        // The document lock is held for the whole transaction and through the view refresh that
        // follows the commit.
        using (doc.LockDocument())
        {
          using (var tr = db.TransactionManager.StartTransaction())
          {
            var dictId = RasterImageDef.GetImageDictionary(db);

            if (dictId.IsNull)
              dictId = RasterImageDef.CreateImageDictionary(db);

            var imageDict = tr.GetObject(dictId, OpenMode.ForRead) as DBDictionary;

            // A definition keyed by the same file name means the image is treated as already
            // imported; returning disposes the transaction without a commit, so nothing is
            // written.
            if (imageDict.Contains(name))
            {
              return;
            }

            var rid = new RasterImageDef
            {
              SourceFileName = path
            };

            // The dictionary was opened for read above and must be upgraded before SetAt can add
            // the definition.
            imageDict.UpgradeOpen();
            // The returned id is what the raster image entity points at through ImageDefId below.
            var rasterDefId = imageDict.SetAt(name, rid);
            rid.Load();
            tr.AddNewlyCreatedDBObject(rid, true);
            img = rid;
            PurgeAfter = true;

            var bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
            var btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

            //VECTOR CALC   
            var xmax = double.MinValue;
            var xmin = double.MaxValue;
            var ymin = double.MaxValue;
            var ymax = double.MinValue;

            // The shape's u/v strings are parsed with invariant culture, and a bad string throws a
            // FormatException that the catch below reports. With the points (1,2) and (4,6),
            // xmin=1, xmax=4, ymin=2 and ymax=6.
            for (var a = 0; a < element.Geometry.Shape.Point3d.Length; a++)
            {
              var P = element.Geometry.Shape.Point3d[a];
              var X = double.Parse(P.u, NumberFormatInfo.InvariantInfo);
              var Y = double.Parse(P.v, NumberFormatInfo.InvariantInfo);

              if (xmin > X) xmin = X;
              if (xmax < X) xmax = X;
              if (ymin > Y) ymin = Y;
              if (ymax < Y) ymax = Y;
            }

            // With the example extents the corners are top left (1,6), bottom left (1,2), bottom
            // right (4,2) and top right (4,6), before rounding and unit conversion.
            var pt = new Vector3d(xmin, ymax, 0d);  //Top Left
            var pt1 = new Vector3d(xmin, ymin, 0d); //Bottom Left
            var pt2 = new Vector3d(xmax, ymin, 0d); //Bottom right
            var pt3 = new Vector3d(xmax, ymax, 0d); //Top Right

            pt = PointUtil.UnitConvert(PointUtil.roundP3d(pt, 4), true);
            pt1 = PointUtil.UnitConvert(PointUtil.roundP3d(pt1, 4), true);
            pt2 = PointUtil.UnitConvert(PointUtil.roundP3d(pt2, 4), true);
            pt3 = PointUtil.UnitConvert(PointUtil.roundP3d(pt3, 4), true);

            using (var ri = new RasterImage())
            {
              ri.ImageDefId = rasterDefId;

              //VECTOR CALC
              var width = pt2 - pt1;
              var height = pt - pt1;
              var insertionPoint = new Point3d(pt1.X, pt1.Y, pt1.Z);

              //One way to calculate the coordinate system
              Log.WriteAsync("#InsPt:" + insertionPoint + ",width:" + width + ",height:" + height);
              // The origin and the two axis vectors set where the image sits and how large it is,
              // so it fills the bounding rectangle.
              var coordinateSystem3d = new CoordinateSystem3d(insertionPoint, width, height);
              ri.Orientation = coordinateSystem3d;
              btr.AppendEntity(ri);
              tr.AddNewlyCreatedDBObject(ri, true);
              ri.AssociateRasterDef(img);
            }

            if (PurgeAfter)
            {
              img.Dispose();
            }

            tr.Commit();
          }

          // This runs only after the commit and while the document is still locked.
          UtilsBricsCAD.BringViewForward();
        }
      }
      catch (Exception exception)
      {
        MessageBox.Show(exception.ToString());
        Log.WriteAsync(exception);
      }
    }

    /// <summary>
    /// Uses the same path choice and existence check as InsertImages, then passes the single path
    /// to ImageUtil.Delete; errors are shown but not logged.
    /// </summary>
    internal static void Delete(LSEElement element)
    {
      var path = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
      
      if (!File.Exists(path))
      {
        MessageBox.Show(path + " does not exist.");
        return;
      }

      try
      {
        ImageUtil.Delete(new[] { path });
      }
      catch (Exception exception)
      {
        MessageBox.Show(exception.ToString());
      }
    }
  }
}
