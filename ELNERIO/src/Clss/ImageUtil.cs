/*
 * Removes raster images from the active drawing by file path. For each path it finds the image
 * definition stored under the bare file name in the image dictionary and erases every IMAGE entity
 * that points to that definition. It then removes the entry from the dictionary and erases the
 * definition itself. All of this runs under a document lock in one transaction that is committed
 * at the end, with GetAllImages supplying the entity ids.
 */
namespace ELNERIO.Clss
{
    using ZwSoft.ZwCAD.DatabaseServices;
    using ZwSoft.ZwCAD.EditorInput;
    using System.Collections.Generic;
    using System.IO;

    static class ImageUtil
    {
        public static void Delete(IEnumerable<string> filePaths)
        {
            var doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;

            using (doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // Get the dictionary with the images
                var imageDictID = RasterImageDef.GetImageDictionary(db);

                // A drawing without an image dictionary is left untouched, and the empty
                // transaction is still committed.
                if (imageDictID != ObjectId.Null)
                {
                    var imageDict = tr.GetObject(imageDictID, OpenMode.ForRead) as DBDictionary;

                    // Collected once before the loop and reused for every path.
                    var rasterIds = GetAllImages();

                    foreach (var filePath in filePaths)
                    {
                        // Only the file name is the key, so "C:\a\plan.png" and "D:\b\plan.png"
                        // both match the entry "plan.png".
                        var name = Path.GetFileName(filePath);

                        if (imageDict.Contains(name))
                        {
                            var imgDefId = imageDict.GetAt(name);

                            // Now erase the image entity
                            foreach (var imageId in rasterIds)
                            {
                                // Passing openErased as true lets an entity erased earlier in the
                                // loop be reopened without an error.
                                var img = tr.GetObject(imageId, OpenMode.ForRead, true) as RasterImage;
                                if (img != null && img.ImageDefId == imgDefId)
                                {
                                    img.UpgradeOpen();
                                    img.Erase();
                                }
                            }

                            // Erase the definition and remove from the dictionary
                            imageDict.UpgradeOpen();
                            imageDict.Remove(imgDefId);

                            var imgDef = tr.GetObject(imgDefId, OpenMode.ForWrite) as RasterImageDef;
                            imgDef.Erase();
                        }
                    }
                }

                tr.Commit();
            }
        }

        public static ObjectId[] GetAllImages()
        {
            var doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;

            var typedValues = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Start, "IMAGE")
            };

            // The filter on the DXF start code keeps only entities whose type is IMAGE.
            var filter = new SelectionFilter(typedValues);

            var selRes = ed.SelectAll(filter);

            // Any exception while reading the ids, such as a null Value when nothing matched,
            // leaves this empty array as the result.
            var rasterIds = new ObjectId[0];
            try
            {
                rasterIds = selRes.Value.GetObjectIds();
            }
            catch
            {
            }

            return rasterIds;
        }
    }
}
