using TELRINEX.Common.Interface;
using System;
using System.Linq;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ELNERIO.Clss._4CAD
{
    /// <summary>
    /// Provides utility methods for importing and deleting vectorized LSE elements in ZWCAD.
    /// </summary>
    internal static class VectorizerImport
    {
        /// <summary>
        /// Starts at 0 and grows by one per created layer, so each new layer gets the next colour
        /// index (1 to 255, then again from 1) for the life of the process.
        /// </summary>
        private static short _colorIndex; // Always initializes to 0

        /// <summary>
        /// Imports the LSE element into the CAD document.
        /// </summary>
        /// <param name="element">Vectorizer element to import.</param>
        internal static void Import(LSEElement element)
        {
            // The layer is created and made current first, so the lines appended below land on it
            // without setting their Layer explicitly.
            CreateLayer(element);

            var points = element.Geometry.Point3d;

            if (element.Geometry.Group.Line != null)
            {
                var lines = element.Geometry.Group.Line;

                foreach (var line in lines)
                {
                    // SingleOrDefault throws if two points share the id; a missing id gives null
                    // and the segment is skipped.
                    var point1 = points.Where(p => p.id == line.pref1).SingleOrDefault();
                    var point2 = points.Where(p => p.id == line.pref2).SingleOrDefault();

                    if (point1 != null && point2 != null)
                    {
                        Vector3d p1 = PointUtil.StringToXYZPoint(point1.Value, true);
                        Vector3d p2 = PointUtil.StringToXYZPoint(point2.Value, true);

                        Document doc = Application.DocumentManager.MdiActiveDocument;
                        Database db = doc.Database;

                        // One transaction per segment, so a failure on one segment leaves the
                        // earlier segments committed.
                        using (doc.LockDocument())
                        using (Transaction tr = db.TransactionManager.StartTransaction())
                        {
                            // Register application name (required for XData)
                            UtilsBricsCAD.AddRegAppTableRecord(tr, db, "Vectorizer");

                            //Add XData to the line
                            ResultBuffer rb = new ResultBuffer();
                            // The application name must come first in the buffer and must already
                            // be registered, or the XData is rejected.
                            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "Vectorizer"));
                            // Tags each line with the element's uuid, so its lines can be found by
                            // id later.
                            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, element.uuid));

                            // Blue is set on the entity itself, so it overrides the layer colour.
                            using (Line curLine = new Line(PointUtil.FromVector(p1), PointUtil.FromVector(p2))
                            {
                                Color = Color.FromRgb(0, 0, 255)
                            })
                            {
                                if (rb != null)
                                {
                                    curLine.XData = rb;
                                }

                                var acBlkTbl = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                                var acBlkTblRec = tr.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                                acBlkTblRec.AppendEntity(curLine);

                                tr.AddNewlyCreatedDBObject(curLine, true);

                                tr.Commit();
                            }
                        }
                    }
                }

                UtilsBricsCAD.BringViewForward();
            }
            else
            {
                // Reached only when the element has no Line group; nothing is imported but the
                // layer has already been created.
                MessageBox.Show("Curve import is not implemented yet!");
            }
        }

        /// <summary>
        /// Deletes the LSE element from the CAD document.
        /// </summary>
        /// <param name="element">Vectorizer element to delete.</param>
        internal static void Delete(LSEElement element)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            Database db = doc.Database;

            // Deletion works by layer name, so it removes whatever sits on the layer, not only
            // lines tagged with this element's uuid. The outcome is written to the command line.
            using (doc.LockDocument())
                doc.Editor.WriteMessage("\n" + LayerDelete(db, element.name));
        }

        /// <summary>
        /// Deletes a layer from the current drawing database.
        /// </summary>
        /// <param name="db">The database containing the layer (current drawing).</param>
        /// <param name="layerName">Name of the layer to delete.</param>
        /// <returns>Message indicating success or error</returns>
        internal static string LayerDelete(Database db, string layerName)
        {
            // Layer "0" always exists and cannot be removed, so it is refused before any
            // transaction opens.
            if (layerName == "0")
            {
                return "Layer '0' cannot be deleted.";
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);

                if (!lt.Has(layerName))
                {
                    return $"Layer '{layerName}' not found.";
                }

                // Set to "0" as current layer - this should always exist
                db.Clayer = lt["0"];

                try
                {
                    ObjectId ltrId = lt[layerName];
                    // Clayer was just set to "0", so this holds only when the requested layer is
                    // "0" itself.
                    if (db.Clayer == ltrId)
                    {
                        return "Current layer cannot be deleted.";
                    }

                    // Open the layer record for write
                    LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(ltrId, OpenMode.ForWrite);
                    // Unlocks the layer first, since entities on a locked layer cannot be opened
                    // for write and erased.
                    ltr.IsLocked = false;

                    // Delete all objects on the layer
                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                    // Walks every block table record, model space, paper spaces and block
                    // definitions alike, so entities on the layer are erased wherever they are.
                    foreach (ObjectId btrId in bt)
                    {
                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(btrId, OpenMode.ForRead);

                        foreach (ObjectId entId in btr)
                        {
                            Entity ent = (Entity)tr.GetObject(entId, OpenMode.ForRead);
                            if (ent.Layer == layerName)
                            {
                                ent.UpgradeOpen();
                                ent.Erase();
                            }
                        }
                    }

                    // Erase the layer record
                    ltr.Erase();
                    // Without the commit the erasures are rolled back when the transaction is
                    // disposed.
                    tr.Commit();

                    return $"Layer '{layerName}' have been deleted.";
                }
                catch (System.Exception ex)
                {
                    // Errors are returned as text rather than thrown; the caller Delete writes
                    // the returned string.
                    return $"Error: {ex.Message}";
                }
            }
        }

        /// <summary>
        /// Creates a new layer in the current drawing if it does not already exist.
        /// </summary>
        public static void CreateLayer(LSEElement element)
        {
            try
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;

                Database db = doc.Database;
                Editor ed = doc.Editor;

                using (doc.LockDocument())
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Open the Layer table for read
                    LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);

                    string curLayerName = element.name;

                    // Check if the layer already exists
                    if (lt.Has(curLayerName))
                    {
                        // An existing layer is left as it is and made current, so the imported
                        // lines go on it.
                        ed.WriteMessage("\nA layer with this name already exists.");
                        db.Clayer = lt[curLayerName];
                    }
                    else
                    {
                        // Create new layer
                        LayerTableRecord ltr = new LayerTableRecord
                        {
                            Name = curLayerName,
                            Color = Color.FromColorIndex(ColorMethod.ByColor, (short)(_colorIndex++ % 255 + 1))
                        };

                        // Add layer to the table
                        lt.UpgradeOpen();
                        ObjectId layerId = lt.Add(ltr);
                        tr.AddNewlyCreatedDBObject(ltr, true);

                        // Set the new layer as the current layer
                        db.Clayer = layerId;

                        // Commit the transaction
                        tr.Commit();
                    }
                }
            }
            catch (ZwSoft.ZwCAD.Runtime.Exception e)
            {
                // Only CAD runtime exceptions are caught; any other exception reaches the caller.
                TELRINEX.Common.Logs.Log.Write(e.Message);
            }
        }
    }
}
