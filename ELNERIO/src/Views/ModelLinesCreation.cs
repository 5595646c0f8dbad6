/*
 * Form that creates model lines in the active ZwCAD drawing from point strings supplied by its
 * base form, optionally flattening them onto a plane. When the public plane field is set, every
 * point is projected onto it before any line is drawn; when it is null, the points are used
 * exactly as parsed. The line-type handler closes the form, then runs the linetype command
 * followed by ObleRa_CREATE_MODELLINE, so the form comes back afterward.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using System.Windows.Forms;
using ZwSoft.ZwCAD.Geometry;

using ELNERIO.Clss;

using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ELNERIO.Views
{
    public partial class ModelLinesCreation : PCViews.FrmBaseModelLinesCreation
    {
        public Plane plane;

        public ModelLinesCreation()
        {
            InitializeComponent();
        }

        protected override void LoadLineTypes(ComboBox cboLineTypes)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // The transaction only reads records and is disposed without a Commit.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LinetypeTable lt = tr.GetObject(db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                foreach (ObjectId ltrId in lt)
                {
                    LinetypeTableRecord ltr = (LinetypeTableRecord)tr.GetObject(ltrId, OpenMode.ForRead);
                    cboLineTypes.Items.Add(ltr.Name + "-" + ltr.AsciiDescription);
                }
            }
        }

        protected override void SetLineType()
        {
            Close();
            BCADCommandUtil.SendCommand("_LT\rObleRa_CREATE_MODELLINE\r");
        }

        protected override bool CreateModelLine(List<string> lstPoints)
        {
            // Needs at least two entries. The method reports success when the new line's ObjectId
            // is not null.
            Vector3d stGeo = PointUtil.StringToXYZPoint(lstPoints[0], true);
            Vector3d endGeo = PointUtil.StringToXYZPoint(lstPoints[1], true);

            var pnt1 = PointUtil.FromVector(stGeo);
            var pnt2 = PointUtil.FromVector(endGeo);

            if (plane != null)
            {
                pnt1 = UtilsBricsCAD.ProjectOnto(plane, pnt1);
                pnt2 = UtilsBricsCAD.ProjectOnto(plane, pnt2);
            }

            return !LineUtil.CreateLine(pnt1, pnt2).IsNull;
        }

        protected override bool CreateModelLineBy3Point(List<string> lstPoints)
        {
            Vector3d pntATemp = PointUtil.StringToXYZPoint(lstPoints[0], true);
            Vector3d pntBTemp = PointUtil.StringToXYZPoint(lstPoints[1], true);
            Vector3d pntPTemp = PointUtil.StringToXYZPoint(lstPoints[2], true);

            var pntA = PointUtil.FromVector(pntATemp);
            var pntB = PointUtil.FromVector(pntBTemp);
            var pntP = PointUtil.FromVector(pntPTemp);

            if (plane != null)
            {
                pntA = UtilsBricsCAD.ProjectOnto(plane, pntA);
                pntB = UtilsBricsCAD.ProjectOnto(plane, pntB);
                pntP = UtilsBricsCAD.ProjectOnto(plane, pntP);
            }

            // The marker receives the raw strings rather than the projected points. The compound
            // &= still runs every CreateLine call, so all three triangle edges are attempted even
            // after an earlier failure. The result is true only if the marker and all three edges
            // succeed.
            bool returnvalue = UtilsBricsCAD.CreateMarker(lstPoints);
            returnvalue &= !LineUtil.CreateLine(pntA, pntB).IsNull;
            returnvalue &= !LineUtil.CreateLine(pntB, pntP).IsNull;
            returnvalue &= !LineUtil.CreateLine(pntP, pntA).IsNull;

            return returnvalue;
        }
    }
}
