namespace ELNERIO.Clss
{
    using ZwSoft.ZwCAD.ApplicationServices;
    using ZwSoft.ZwCAD.DatabaseServices;
    using ZwSoft.ZwCAD.EditorInput;
    using ZwSoft.ZwCAD.Geometry;
    using System.Collections.Generic;
    using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

    static internal class UtilsBricsCAD
    {
        /// <summary>
        /// Appends the entity to model space in a transaction of its own and returns its id.
        /// </summary>
        public static ObjectId PostToDatabase(Entity entity)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            ObjectId id;

            using (doc.LockDocument())
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                id = btr.AppendEntity(entity);
                tr.AddNewlyCreatedDBObject(entity, true);
                tr.Commit();
            }
            return id;
        }

        /// <summary>
        /// Gives the drawing view the focus, so the user can go on in the drawing after an import.
        /// </summary>
        public static void BringViewForward()
        {
            Application.DocumentManager.MdiActiveDocument.Window.Focus();
        }

        /// <summary>
        /// Registers the application name once; XData can only name a registered application.
        /// </summary>
        public static void AddRegAppTableRecord(Transaction tr, Database db, string regAppName)
        {
            RegAppTable rat = tr.GetObject(db.RegAppTableId, OpenMode.ForRead) as RegAppTable;
            if (!rat.Has(regAppName))
            {
                rat.UpgradeOpen();
                RegAppTableRecord ratr = new RegAppTableRecord
                {
                    Name = regAppName
                };
                rat.Add(ratr);
                tr.AddNewlyCreatedDBObject(ratr, true);
            }
        }

        public static bool IsNamedViewExists(Database db, string viewName)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ViewTable vt = tr.GetObject(db.ViewTableId, OpenMode.ForRead) as ViewTable;
                bool exists = vt.Has(viewName);
                tr.Commit();
                return exists;
            }
        }

        /// <summary>
        /// Makes the named view current; a name the view table does not hold changes nothing.
        /// </summary>
        public static void SetCurrentView(string viewName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ViewTable vt = tr.GetObject(db.ViewTableId, OpenMode.ForRead) as ViewTable;
                if (vt.Has(viewName))
                {
                    ViewTableRecord vtr = tr.GetObject(vt[viewName], OpenMode.ForRead) as ViewTableRecord;
                    doc.Editor.SetCurrentView(vtr);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// The entities of type T in model space, opened for read in the caller's transaction.
        /// </summary>
        public static List<T> GetEntities<T>(Transaction tr, Database db) where T : Entity
        {
            List<T> entities = new List<T>();
            BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
            BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;
            foreach (ObjectId id in btr)
            {
                T entity = tr.GetObject(id, OpenMode.ForRead) as T;
                if (entity != null)
                    entities.Add(entity);
            }
            return entities;
        }

        /// <summary>
        /// Lets the user pick a face (3DFACE); a cancelled pick gives null.
        /// </summary>
        public static Entity PickFace()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            PromptEntityOptions options = new PromptEntityOptions("\nSelect a face: ");
            options.SetRejectMessage("\nThe selection is not a face.");
            options.AddAllowedClass(typeof(Face), true);
            PromptEntityResult result = doc.Editor.GetEntity(options);

            if (result.Status != PromptStatus.OK)
                return null;

            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                Entity face = tr.GetObject(result.ObjectId, OpenMode.ForRead) as Entity;
                tr.Commit();
                return face;
            }
        }

        /// <summary>
        /// The orthogonal projection of the point onto the plane.
        /// </summary>
        public static Point3d ProjectOnto(Plane plane, Point3d point)
        {
            return point.OrthoProject(plane);
        }

        /// <summary>
        /// Adds a marker (DBPoint) at each ObleRa point text and tells whether all were added.
        /// </summary>
        public static bool CreateMarker(List<string> points)
        {
            bool allAdded = true;
            foreach (string point in points)
            {
                DBPoint marker = new DBPoint(PointUtil.FromVector(PointUtil.StringToXYZPoint(point, true)));
                using (marker)
                {
                    allAdded &= !PostToDatabase(marker).IsNull;
                }
            }
            return allAdded;
        }
    }
}
