/*
 * Registers the plugin's command names with ZwCAD and maps each one to a handler. Most handlers
 * build a fresh command object and call its RunCommand, so this class keeps no state between
 * invocations. The about and settings handlers instead show a modal form and dispose it when the
 * dialog closes. The name a user types in ZwCAD comes from the CommandMethod attribute string, not
 * the C# method name, so renaming a method leaves the command unchanged while editing the
 * attribute string changes what users type.
 */
using System.Windows.Forms;
using ELNERIO.Views;
using ZwSoft.ZwCAD.Runtime;

using ELNERIO.Command;

namespace ELNERIO
{
    class Commands
    {
        [CommandMethod("ObleRa_ABOUT")]
        public static void ELNERIO_ABOUT()
        {
            // The using block disposes the form once ShowDialog returns, because a form shown
            // modally is only hidden, not disposed, when it is closed.
            using (FrmAbout form = new FrmAbout())
            {
                form.ShowDialog();
            }
        }
        [CommandMethod("ObleRa_ACTIVATE")]
        public static void ELNERIO_ACTIVE()
        {
            Active cmd = new Active();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_DEACTIVATE")]
        public static void ELNERIO_DEACTIVE()
        {
            DeActive cmd = new DeActive();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_OPTIONS")]
        public static void ELNERIO_OPTIONS()
        {
            using (var form = new FrmSettings())
            {
                form.ShowDialog();
            }
        }
        /// <summary>
        /// UsePickSet lets the command read objects the user selected before starting it, Redraw
        /// keeps that selection after the command ends, and Session runs the handler in the
        /// application context rather than inside a single document's command context.
        /// </summary>
        [CommandMethod("ObleRa_TRANSFER", CommandFlags.UsePickSet | CommandFlags.Redraw | CommandFlags.Session)]
        public static void ELNERIO_OBLERA()
        {
            ObleRa cmd = new ObleRa();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_CONNECT_OBLERA")]
        public static void ELNERIO_CONNECT_OBLERA()
        {
            CONNECT_OBLERA cmd = new CONNECT_OBLERA();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_LOCK_X")]
        public static void ELNERIO_LOCK_X()
        {
            LOCK_X cmd = new LOCK_X();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_LOCK_Y")]
        public static void ELNERIO_LOCK_Y()
        {
            LOCK_Y cmd = new LOCK_Y();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_LOCK_Z")]
        public static void ELNERIO_LOCK_Z()
        {
            LOCK_Z cmd = new LOCK_Z();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_SET_Z")]
        public static void ELNERIO_SET_Z()
        {
            SET_Z cmd = new SET_Z();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_P2D")]
        public static void ELNERIO_P2D()
        {
            P2D cmd = new P2D();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_P_XY_Z")]
        public static void ELNERIO_P_XY_Z()
        {
            P_XY_Z cmd = new P_XY_Z();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_LOCK_MODE")]
        public static void ELNERIO_CONNECT_LOCK_MODE()
        {
            CONNECT_LOCK_MODE cmd = new CONNECT_LOCK_MODE();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_FIX_MODE")]
        public static void ELNERIO_CONNECT_FIX_MODE()
        {
            CONNECT_FIX_MODE cmd = new CONNECT_FIX_MODE();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_CONNECT_MARKER")]
        public static void ELNERIO_CONNECTMARKER()
        {
            ConnectMarker cmd = new ConnectMarker();
            cmd.RunCommand();
        }
        /// <summary>
        /// Modal is the ordinary command kind: it cannot be started transparently while another
        /// command is already running.
        /// </summary>
        [CommandMethod("ObleRa_CREATE_MARKER", CommandFlags.Modal)]
        public static void ELNERIO_CREATEMARKER()
        {
            CreateMarker cmd = new CreateMarker();
            cmd.RunCommand();
        }
        /// <summary>
        /// ModelLinesCreation.SetLineType sends this exact command string after the linetype
        /// command, so renaming it stops that form from reopening.
        /// </summary>
        [CommandMethod("ObleRa_CREATE_MODELLINE", CommandFlags.Modal)]
        public static void ELNERIO_CREATEMODELLINE()
        {
            CreateModelLine cmd = new CreateModelLine();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_CREATE_MODELLINE_PROJECTION")]
        public static void ELNERIO_CREATEMODELLINEPROJECTION()
        {
            CreateModelLineProjection cmd = new CreateModelLineProjection();
            cmd.RunCommand();
        }
        [CommandMethod("ObleRa_VIEWLOG")]
        public static void ELNERIO_VIEWLOG()
        {
            ViewLog cmd = new ViewLog();
            cmd.RunCommand();
        }
    }
}
