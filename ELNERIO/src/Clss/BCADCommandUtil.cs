/*
 * Gives commands two helpers on the active drawing: SendCommand queues a string for the command
 * line and optionally echoes a message, and WriteMessage only prints to the editor.
 */
namespace ELNERIO.Clss
{
    using ZwSoft.ZwCAD.ApplicationServices;

    using ZwSoft.ZwCAD.Runtime;

    static internal class BCADCommandUtil
    {
        public static void SendCommand(string cmd, string message = "")
        {
            Document currentDWG = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            // The flags activate the document, skip wrap-up for an inactive document and echo the
            // sent text.
            currentDWG.SendStringToExecute(cmd, true, false, true);

            // Null or empty messages are skipped, so callers can omit the argument.
            if (!string.IsNullOrEmpty(message))
                currentDWG.Editor.WriteMessage(message);
        }
        public static void WriteMessage(string message = "")
        {
            Document currentDWG = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            if (!string.IsNullOrEmpty(message))
                currentDWG.Editor.WriteMessage(message);
        }
    }
}
