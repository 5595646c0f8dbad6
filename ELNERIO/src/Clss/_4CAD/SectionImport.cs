/*
 * Brings an element's scan imagery into the active ZwCAD drawing, either as an xref of a companion
 * "_layout.dwg" or as one raster image per tile listed in the element's JSON descriptor, and can
 * then build a named UCS from the tile corners. Every reader of the element or descriptor switches
 * on InterfaceListener.LSE_VERSION: above 3.3 it uses Controls.Point3d, References.FilePath and
 * Sheets, and otherwise the PX..NZ fields, Process.FilePath and Layer. Import parses the six axis
 * points, which set the xref insertion point and, through IsSection, choose between UCSforSection
 * and UCSforLayout. Delete and DettachDWG undo an import by detaching the layout xref and removing
 * tile files, and DeleteView erases a Section entity by name.
 */
using ELNERIO.Views;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ELNERIO.Clss._4CAD
{
    static class SectionImport
    {
        /// <summary>
        /// Written only by Import, just before the UCS choice; being static, it keeps the result of
        /// the last imported element.
        /// </summary>
        static bool isSection;
        /// <summary>
        /// Returns true when the +X and -X tokens differ or the +Y and -Y tokens differ. The
        /// comparison is on strings, so "2" and "2.0" count as different. A point string with fewer
        /// than three tokens makes the index throw IndexOutOfRangeException.
        /// </summary>
        private static bool IsSection(LSEElement element)
        {
            // The third space-separated token of each of +X, -X, +Y, -Y is compared (as Import
            // reads them), so every point string must hold at least three tokens.
            var p0 = (InterfaceListener.LSE_VERSION > 3.3m ? element.Geometry.Controls.Point3d[0].Value : element.Geometry.PX.Value).Split(' ')[2];
            var p1 = (InterfaceListener.LSE_VERSION > 3.3m ? element.Geometry.Controls.Point3d[1].Value : element.Geometry.NX.Value).Split(' ')[2];
            var p2 = (InterfaceListener.LSE_VERSION > 3.3m ? element.Geometry.Controls.Point3d[2].Value : element.Geometry.PY.Value).Split(' ')[2];
            var p3 = (InterfaceListener.LSE_VERSION > 3.3m ? element.Geometry.Controls.Point3d[3].Value : element.Geometry.NY.Value).Split(' ')[2];
            if (p0 != p1 || p2 != p3)
                return true;
            return false;
        }

        internal static void Import(LSEElement element)
        {
            string px, nx, py, ny, pz, nz;
            // In the newer format, Point3d indices 0 to 5 hold +X, -X, +Y, -Y, +Z and -Z, in the
            // same order as the older PX..NZ fields.
            if (InterfaceListener.LSE_VERSION > 3.3m)
            {
                px = element.Geometry.Controls.Point3d[0].Value;
                nx = element.Geometry.Controls.Point3d[1].Value;
                py = element.Geometry.Controls.Point3d[2].Value;
                ny = element.Geometry.Controls.Point3d[3].Value;
                pz = element.Geometry.Controls.Point3d[4].Value;
                nz = element.Geometry.Controls.Point3d[5].Value;
            }
            else
            {
                px = element.Geometry.PX.Value;
                nx = element.Geometry.NX.Value;
                py = element.Geometry.PY.Value;
                ny = element.Geometry.NY.Value;
                pz = element.Geometry.PZ.Value;
                nz = element.Geometry.NZ.Value;
            }
            var ptpx = PointUtil.StringToXYZPoint(px, true);
            var ptnx = PointUtil.StringToXYZPoint(nx, true);
            var ptpy = PointUtil.StringToXYZPoint(py, true);
            var ptny = PointUtil.StringToXYZPoint(ny, true);
            var ptpz = PointUtil.StringToXYZPoint(pz, true);
            var ptnz = PointUtil.StringToXYZPoint(nz, true);
            // The descriptor path is made absolute. Its folder and base name locate the layout
            // drawing and name both the xref block and the UCS.
            var filePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3m ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            var dirName = Path.GetDirectoryName(filePath);
            var imageFileName = Path.GetFileNameWithoutExtension(filePath);
            // isSection chooses the UCS below, on both paths.
            isSection = IsSection(element);

            //if there is a layout dwg
            if (FrmSettings.ImpAsDwg)
            {
                var doc = Application.DocumentManager.MdiActiveDocument;
                var db = doc.Database;
                // Built by plain concatenation, so "scan.json" in C:\data gives
                // C:\data\scan_layout.dwg.
                var layoutDwg = dirName + @"\" + imageFileName + "_layout.dwg";
                // Only the X pair defines midp, and the Y and Z distances are measured from that
                // same point. Example: px (10,0,0), nx (0,0,0), py (5,6,0), ny (5,-4,0), pz
                // (5,0,3), nz (5,0,-1) give midp (5,0,0), psxdim (-5,-4,-1), ps2dim (5,6,3) and
                // psdim (0,1,1), which is half the difference between the positive and negative
                // reaches.
                var midp = (ptpx + ptnx) / 2;
                var psxdim = (-1.0) * new Vector3d((ptnx - midp).Length, (ptny - midp).Length, (ptnz - midp).Length);
                var ps2dim = new Vector3d((ptpx - midp).Length, (ptpy - midp).Length, (ptpz - midp).Length);
                var psdim = (psxdim + ps2dim) / 2;
                // The document is locked because the database is modified outside a command
                // context.
                using (doc.LockDocument())
                    db.XrefAttachAndInsert(layoutDwg, new Point3d(psdim.X, psdim.Y, psdim.Z), imageFileName);
            }
            else
            {
                var db = HostApplicationServices.WorkingDatabase;
                // A named view "<element name>_View" marks an element that was already shown.
                // Restoring it returns early and skips both the UCS step and BringViewForward.
                var namedViewName = $"{element.name}_View";
                if (UtilsBricsCAD.IsNamedViewExists(db, namedViewName))
                {
                    UtilsBricsCAD.SetCurrentView(namedViewName);

                    return;
                }
                else
                {
                    InsertImages(element);
                }
            }
            //Create UCS                
            if (GetSettingBuildUCS())
            {
                if (isSection)
                {
                    UCSforSection(element, imageFileName);
                }
                else
                {
                    UCSforLayout(element, imageFileName);
                }
            }
            // Reached on both the xref path and the raster path, but not on the named-view return.
            UtilsBricsCAD.BringViewForward();
        }
        /// <summary>
        /// Rereads the descriptor and takes the axes from the first tile: X is its bottom edge (RB
        /// − LB) and Y is its left edge (LU − LB). The origin comes from running corner extremes,
        /// chosen by how LB lies relative to RB. An empty tile list makes First throw, and the
        /// catch only logs it, so no UCS is made.
        /// </summary>
        static void UCSforSection(LSEElement element, string filename)
        {
            var filePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3m ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(filePath))
            {
                System.Windows.Forms.MessageBox.Show(filePath + " does not exist.");
                return;
            }
            try
            {
                var json = File.ReadAllText(filePath);
                var root = Serializer.Deserialize<LSE>(json);

                var tilePaths = InterfaceListener.LSE_VERSION > 3.3m ? root.Sheets.Sheet[0].Tile : root.Layer[0].Tile;
                // The sentinels let the first compared value win. An extreme that no matching
                // branch touches keeps its sentinel.
                double minx = double.MaxValue;
                double miny = double.MaxValue;
                double maxx = double.MinValue;
                double maxy = double.MinValue;
                var minz = double.MaxValue;
                Vector3d ptLB = PointUtil.StringToXYZPoint(tilePaths.First().CornerLeftBottom, true);
                Vector3d ptLU = PointUtil.StringToXYZPoint(tilePaths.First().CornerLeftUpper, true);
                Vector3d ptRB = PointUtil.StringToXYZPoint(tilePaths.First().CornerRightBottom, true);
                Vector3d ptRU = PointUtil.StringToXYZPoint(tilePaths.First().CornerRightUpper, true);
                var origin = new Point3d();
                var VX = ptRB - ptLB;
                var VY = ptLU - ptLB;
                foreach (var tile in tilePaths)
                {
                    ptLB = PointUtil.StringToXYZPoint(tile.CornerLeftBottom, true);
                    ptLU = PointUtil.StringToXYZPoint(tile.CornerLeftUpper, true);
                    ptRB = PointUtil.StringToXYZPoint(tile.CornerRightBottom, true);
                    ptRU = PointUtil.StringToXYZPoint(tile.CornerRightUpper, true);

                    // minz is tracked over every tile, whatever its orientation case.
                    if (minz > ptLB.Z)
                        minz = ptLB.Z;
                    // A tile whose LB and RB share an X or a Y value matches none of the four
                    // cases and leaves origin as it was. If no tile matches, origin stays at
                    // (0,0,0). Example: two tiles with LB (0,10) and (5,20), each with RB to the
                    // right and below, give minx 0 and maxy 20, so origin is (0,20,minz).
                    if (ptLB.X < ptRB.X && ptLB.Y > ptRB.Y)//Top Left
                    {
                        if (minx > ptLB.X)
                            minx = ptLB.X;
                        if (maxy < ptLB.Y)
                            maxy = ptLB.Y;
                        // origin is reassigned inside every branch, so it follows the orientation
                        // case of the last tile that matched, using the running extremes gathered
                        // so far.
                        origin = new Point3d(minx, maxy, minz);
                    }
                    else if (ptLB.X > ptRB.X && ptLB.Y < ptRB.Y)//Bottom Right
                    {
                        if (maxx < ptLB.X)
                            maxx = ptLB.X;
                        if (miny > ptLB.Y)
                            miny = ptLB.Y;
                        origin = new Point3d(maxx, miny, minz);
                    }
                    else if (ptLB.X < ptRB.X && ptLB.Y < ptRB.Y)//Bottom Left
                    {
                        if (minx > ptLB.X)
                            minx = ptLB.X;
                        if (miny > ptLB.Y)
                            miny = ptLB.Y;
                        origin = new Point3d(minx, miny, minz);
                    }
                    else if (ptLB.X > ptRB.X && ptLB.Y > ptRB.Y)//Top Right
                    {

                        if (maxx < ptLB.X)
                            maxx = ptLB.X;
                        if (maxy < ptLB.Y)
                            maxy = ptLB.Y;
                        origin = new Point3d(maxx, maxy, minz);
                    }
                }
                // The UCS name is the descriptor's base name, so importing the same descriptor
                // again overwrites the earlier UCS.
                NewUCS(origin, VX, VY, filename);
            }
            catch (System.Exception ex)
            {
                Log.WriteAsync(ex);
            }
        }

        /// <summary>
        /// Places the origin at the smallest LB.X and smallest LB.Y over all tiles, with Z taken
        /// from the first tile's RU corner rather than from a minimum. The axes come from the first
        /// tile. Example: tiles with LB (2,7) and (4,3) and a first RU.Z of 1.5 give origin
        /// (2,3,1.5). Failures are logged the same way as in UCSforSection.
        /// </summary>
        static void UCSforLayout(LSEElement element, string filename)
        {
            var filePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3m ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(filePath))
            {
                System.Windows.Forms.MessageBox.Show(filePath + " does not exist.");
                return;
            }
            try
            {
                var json = File.ReadAllText(filePath);
                var root = Serializer.Deserialize<LSE>(json);
                var tilePaths = InterfaceListener.LSE_VERSION > 3.3m ? root.Sheets.Sheet[0].Tile : root.Layer[0].Tile;
                Vector3d ptLB = PointUtil.StringToXYZPoint(tilePaths.First().CornerLeftBottom, true);
                Vector3d ptLU = PointUtil.StringToXYZPoint(tilePaths.First().CornerLeftUpper, true);
                Vector3d ptRB = PointUtil.StringToXYZPoint(tilePaths.First().CornerRightBottom, true);
                Vector3d ptRU = PointUtil.StringToXYZPoint(tilePaths.First().CornerRightUpper, true);
                double minx = double.MaxValue;
                double miny = double.MaxValue;
                double minz = ptRU.Z;
                var origin = new Point3d();
                var VX = ptRB - ptLB;
                var VY = ptLU - ptLB;
                foreach (var tile in tilePaths)
                {
                    ptLB = PointUtil.StringToXYZPoint(tile.CornerLeftBottom, true);
                    ptLU = PointUtil.StringToXYZPoint(tile.CornerLeftUpper, true);
                    ptRB = PointUtil.StringToXYZPoint(tile.CornerRightBottom, true);
                    ptRU = PointUtil.StringToXYZPoint(tile.CornerRightUpper, true);

                    if (minx > ptLB.X)
                        minx = ptLB.X;
                    if (miny > ptLB.Y)
                        miny = ptLB.Y;
                }

                origin = new Point3d(minx, miny, minz);

                NewUCS(origin, VX, VY, filename);
            }
            catch (System.Exception ex)
            {
                Log.WriteAsync(ex);
            }
        }

        /// <summary>
        /// Returns false only when settings exist, ObleRaProtocol is set and BuildUCSOption is off.
        /// A null settings object counts as true.
        /// </summary>
        static bool GetSettingBuildUCS()
        {
            SettingInfo s = TELRINEXSettings.ReadSettings();
            return (s == null || !s.ObleRaProtocol || s.BuildUCSOption);
        }

        // Attach dwg as external reference and insert it as Block
        private static bool XrefAttachAndInsert(this Database db, string path, Point3d pos, string name = null)
        {
            bool retStatus = false;
            if (!System.IO.File.Exists(path))
            {
                return retStatus;
            }

            // With no name given, the xref block is named after the drawing file.
            if (String.IsNullOrEmpty(name))
            {
                name = Path.GetFileNameWithoutExtension(path);
            }
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // AttachXref creates the xref block definition, and the BlockReference below
                    // places one instance of it at pos.
                    ObjectId xRefId = db.AttachXref(path, name);

                    if (xRefId.IsValid)
                    {
                        BlockTableRecord xRefBlock = (BlockTableRecord)trans.GetObject(xRefId, OpenMode.ForRead);

                        // Determine how to scale the xref, when inserted.
                        double unitScale = UnitsConverter.GetConversionFactor(xRefBlock.Units, db.Insunits);
                        BlockReference blockRef = new BlockReference(pos, xRefId);
                        // The scale converts the xref's units into the host's insertion units. For
                        // example, a drawing in millimetres inserted into a metre-based host gets
                        // 0.001.
                        blockRef.ScaleFactors = new Scale3d(unitScale);

                        // The reference goes into whichever space is current, whereas InsertImages
                        // always uses model space.
                        BlockTableRecord owner = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                        owner.AppendEntity(blockRef);
                        trans.AddNewlyCreatedDBObject(blockRef, true);

                        retStatus = true;
                    }

                    // Commit runs whether or not the attach produced a valid id.
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(ex.ToString());
            }

            return retStatus;
        }

        /// <summary>
        /// Creates or overwrites the named UCS record in the active document. It then turns on the
        /// active viewport's UCS icon at the origin and refreshes the tiled viewports. The axes are
        /// stored as given, and here they are tile edges whose lengths are the tile sizes.
        /// </summary>
        static void NewUCS(Point3d Origin, Vector3d Xaxis, Vector3d Yaxis, string UcsName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = doc.Database;
            // Start a transaction
            using (doc.LockDocument())
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the UCS table for read
                UcsTable acUCSTbl;
                acUCSTbl = acTrans.GetObject(acCurDb.UcsTableId,
                                                OpenMode.ForRead) as UcsTable;

                UcsTableRecord acUCSTblRec;
                // Reusing an existing record by name lets a repeated import update the UCS instead
                // of failing on a duplicate name.
                if (!acUCSTbl.Has(UcsName))
                {
                    // Add a named UCS
                    acUCSTblRec = new UcsTableRecord();

                    acUCSTblRec.Name = UcsName;

                    // Open the UCS table for write
                    acUCSTbl.UpgradeOpen();

                    // Add the new UCS table record
                    acUCSTbl.Add(acUCSTblRec);
                    acTrans.AddNewlyCreatedDBObject(acUCSTblRec, true);
                }
                else
                {
                    acUCSTblRec = acTrans.GetObject(acUCSTbl[UcsName],
                                                OpenMode.ForWrite) as UcsTableRecord;
                }
                // Set the properties of the UCS table record object
                acUCSTblRec.Origin = Origin;
                acUCSTblRec.XAxis = Xaxis;
                acUCSTblRec.YAxis = Yaxis;

                // Get the current viewport object
                ViewportTableRecord acVportTblRec;
                // The active viewport record is opened for write so its icon flags can change.
                acVportTblRec = acTrans.GetObject(doc.Editor.ActiveViewportId,
                                                OpenMode.ForWrite) as ViewportTableRecord;

                // Set the UCS icon at origin
                acVportTblRec.IconAtOrigin = true;
                acVportTblRec.IconEnabled = true;

                // Update
                doc.Editor.UpdateTiledViewportsFromDatabase();

                // Save the new object to the database
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Adds one raster image per tile, in a single transaction committed at the end. Tile paths
        /// are resolved against the descriptor's folder, and a missing tile file is reported and
        /// skipped. Any exception is shown and logged; since Commit is then never reached,
        /// disposing the transaction discards all images added so far.
        /// </summary>
        internal static void InsertImages(LSEElement element)
        {
            var filePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3m ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(filePath))
            {
                MessageBox.Show(filePath + " does not exist.");
                return;
            }
            try
            {
                var json = File.ReadAllText(filePath);
                var root = Serializer.Deserialize<LSE>(json);
                var dirName = Path.GetDirectoryName(filePath);

                RasterImageDef rasterDef = null;
                bool def = false;

                var doc = Application.DocumentManager.MdiActiveDocument;
                var db = doc.Database;
                using (doc.LockDocument())
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // The drawing's image dictionary is created on first use.
                    ObjectId imgDictId = RasterImageDef.GetImageDictionary(db);
                    if (imgDictId.IsNull)
                    {
                        imgDictId = RasterImageDef.CreateImageDictionary(db);
                    }

                    var tilePaths = InterfaceListener.LSE_VERSION > 3.3m ? root.Sheets.Sheet[0].Tile : root.Layer[0].Tile;
                    foreach (var t in tilePaths)
                    {
                        // The dictionary key is the bare file name, so a tile whose name is
                        // already present is skipped outright with no image inserted. That name
                        // may come from an earlier import or from another tile in a different
                        // folder.
                        var tileFilename = Path.GetFileName(t.FilePath);
                        var fullPath = Path.GetFullPath(Path.Combine(dirName, t.FilePath));
                        if (!File.Exists(fullPath))
                        {
                            MessageBox.Show(fullPath + " does not exist.");
                            continue;
                        }
                        ObjectId rasDefId;
                        // The dictionary is fetched for every tile and is upgraded to write only
                        // when a new definition is added.
                        DBDictionary imgDict = trans.GetObject(imgDictId, OpenMode.ForRead) as DBDictionary;
                        if (!imgDict.Contains(tileFilename))
                        {
                            RasterImageDef imageDef = new RasterImageDef();
                            imageDef.SourceFileName = fullPath;
                            imgDict.UpgradeOpen();
                            rasDefId = imgDict.SetAt(tileFilename, imageDef);
                            // Load reads the image file so the definition knows its pixel size
                            // before an image refers to it.
                            imageDef.Load();
                            trans.AddNewlyCreatedDBObject(imageDef, true);
                            rasterDef = imageDef;
                            def = true; //Imagedef has been created
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            Vector3d ptLB = PointUtil.StringToXYZPoint(t.CornerLeftBottom, true);
                            Vector3d ptLU = PointUtil.StringToXYZPoint(t.CornerLeftUpper, true);
                            Vector3d ptRB = PointUtil.StringToXYZPoint(t.CornerRightBottom, true);
                            Vector3d ptRU = PointUtil.StringToXYZPoint(t.CornerRightUpper, true);
                            using (RasterImage rasImage = new RasterImage())
                            {
                                rasImage.ImageDefId = rasDefId;
                                // The image spans the tile's corners: LB (0,0,0), RB (100,0,0) and
                                // LU (0,50,0) give a 100 by 50 image with its lower-left corner at
                                // the origin.
                                Vector3d vecwidth = ptRB - ptLB;
                                Vector3d vecheight = ptLU - ptLB;
                                Point3d point3d = new Point3d(ptLB.X, ptLB.Y, ptLB.Z);
                                Log.WriteAsync("#InsPt:" + point3d + ",width:" + vecwidth + ",height:" + vecheight);
                                CoordinateSystem3d ocs = new CoordinateSystem3d(point3d, vecwidth, vecheight);
                                rasImage.Orientation = ocs;
                                btr.AppendEntity(rasImage);
                                trans.AddNewlyCreatedDBObject(rasImage, true);
                                // The association is made after the image is in the database, so
                                // the definition tracks it as a reactor.
                                rasImage.AssociateRasterDef(rasterDef);
                            }
                        }
                    }
                    // def is true when this call created at least one definition, and rasterDef
                    // then refers to the last one created.
                    if (def)
                        rasterDef.Dispose();
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
                Log.WriteAsync(ex);
            }
        }

        /// <summary>
        /// Detaches the layout xref first, so that happens even when the descriptor is missing. It
        /// then hands the tile FilePath values, exactly as the descriptor stores them, to
        /// ImageUtil.Delete. Errors go to a message box and are not logged.
        /// </summary>
        internal static void Delete(LSEElement element)
        {
            DettachDWG(element);
            var filePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3m ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(filePath))
            {
                MessageBox.Show(filePath + " does not exist.");
                return;
            }
            try
            {
                var json = File.ReadAllText(filePath);
                var root = Serializer.Deserialize<LSE>(json);
                var tilePaths = InterfaceListener.LSE_VERSION > 3.3m ? root.Sheets.Sheet[0].Tile : root.Layer[0].Tile;
                var paths = tilePaths.Select(t => t.FilePath);
                ImageUtil.Delete(paths);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Erases only the first Section entity whose Name equals layoutName. If nothing matches,
        /// the transaction is committed unchanged.
        /// </summary>
        internal static void DeleteView(string layoutName)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                var sections = UtilsBricsCAD.GetEntities<Section>(trans, db);
                foreach (var section in sections)
                {
                    if (section.Name == layoutName)
                    {
                        section.UpgradeOpen();
                        section.Erase();
                        break;
                    }
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Resolves xrefs so their status is current, then walks only the direct children of the
        /// host drawing's xref graph root and skips those not resolved. It detaches the first one
        /// whose drawing file base name equals "&lt;descriptor name&gt;_layout", compared
        /// case-sensitively.
        /// </summary>
        internal static void DettachDWG(LSEElement element)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            using (doc.LockDocument())
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                db.ResolveXrefs(true, false);
                XrefGraph g = db.GetHostDwgXrefGraph(true);
                GraphNode rootNode = g.RootNode;
                for (int i = 0; i < rootNode.NumOut; i++)
                {
                    XrefGraphNode xrNode = rootNode.Out(i) as XrefGraphNode;
                    if (xrNode.XrefStatus == ZwSoft.ZwCAD.DatabaseServices.XrefStatus.Resolved)
                    {
                        BlockTableRecord btr = trans.GetObject(xrNode.BlockTableRecordId, OpenMode.ForRead) as BlockTableRecord;
                        // The name comes from the descriptor path with Import's version switch. It
                        // must match the "_layout" name that Import builds.
                        string exportingName = Path.GetFileNameWithoutExtension(InterfaceListener.LSE_VERSION > 3.3m ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value) + "_layout";
                        // The xref is identified by the file name of its loaded drawing, not by
                        // its block name.
                        string usingName = Path.GetFileNameWithoutExtension(xrNode.Database.Filename);
                        if (usingName == exportingName)
                        {
                            // The definition record's own id is what DetachXref takes, and the
                            // break stops after one detach.
                            ObjectId blkRefId = btr.ObjectId;
                            if (blkRefId != ObjectId.Null)
                            {
                                db.DetachXref(blkRefId);
                                break;
                            }
                        }
                    }
                }
                trans.Commit();
            }
        }
    }
}
