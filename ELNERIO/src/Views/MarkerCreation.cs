using System.Collections.Generic;

using ELNERIO.Clss;

namespace ELNERIO.Views
{
    public class MarkerCreation : PCViews.FrmBaseMarkerCreation
    {
        /// <summary>
        /// Places a marker, a DBPoint that ConnectMarker can pick, at the picked point.
        /// </summary>
        protected override bool CreateMarker(string sPoint)
        {
            return UtilsBricsCAD.CreateMarker(new List<string> { sPoint });
        }

        protected override void SetMarkerStyle()
        {
            // The form is closed before the command string is sent. Each "\r" acts as Enter and
            // ends one command, so the marker command starts again after the point style dialog.
            Close();
            BCADCommandUtil.SendCommand("_DDPTYPE\rObleRa_CREATE_MARKER\r");
        }
    }
}
