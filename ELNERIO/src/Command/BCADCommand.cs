/*
 * Provides the licence gate shared by all commands, plus the ribbon dispatcher.
 * BCADCommand.RunCommand calls a subclass's _RunCommand only when CommandShouldBeRun allows it,
 * which by default means LicenseValidator.IsValid is true. Otherwise it prints a licence notice in
 * the editor. RibbonCommandHandler receives button clicks, maps each known CommandParameter string
 * to a static Commands entry point, and sends any other string to the command line as text.
 */
namespace ELNERIO.Command
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Application = ZwSoft.ZwCAD.ApplicationServices.Application;
    using RuntimeWin = ZwSoft.ZwCAD.Runtime;
    using ACAD = ZwSoft.ZwCAD;
    using System.Windows.Input;
    using TELRINEX;

    // #### COMMAND HANDLER INTERFACE ####
    /// <summary>
    /// BaseClass for all CAD commands to inherit from. 
    /// </summary>
    /// <remarks>
    /// To manage commands all subsequent BCADCommand classes 
    /// must implement the function '_RunCommand'.
    /// </remarks>
    internal class BCADCommand
    {
        /// <summary>
        /// Callers use RunCommand, never _RunCommand directly, so that the gate is always applied
        /// first.
        /// </summary>
        public void RunCommand()
        {
            if (CommandShouldBeRun())
            {
                _RunCommand();
            }
            else
            {
                var editor = ACAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
                // The leading newline puts the notice on its own line after any pending prompt
                // text.
                editor.WriteMessage(Environment.NewLine + "ObleRa License is not valid");
            }
        }

        /// <summary>
        /// Subclasses override this to run without a valid licence, as Active and ViewLog do.
        /// </summary>
        protected virtual bool CommandShouldBeRun()
        {
            return LicenseValidator.IsValid;
        }

        /// <summary>
        /// The empty default means a subclass that overrides nothing does nothing once the gate
        /// passes.
        /// </summary>
        protected virtual void _RunCommand()
        {

        }
    }

    public class RibbonCommandHandler : ICommand 
    {
        static List<string> LispCommands = Buttons.getLispCommands();
        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            // Every ribbon button is reported as executable, so the licence is checked only when
            // the command runs.
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            // Parameters that are not ribbon buttons are ignored.
            if (parameter is ZwSoft.Windows.RibbonButton)
            {
                ZwSoft.Windows.RibbonButton button = parameter as ZwSoft.Windows.RibbonButton;

                // The button's CommandParameter text picks the action; each listed string calls
                // the matching static method on Commands.
                switch (button.CommandParameter.ToString())
                {
                    case "ObleRa_ACTIVATE":
                        Commands.ELNERIO_ACTIVE();
                        break;
                    case "ObleRa_DEACTIVATE":
                        Commands.ELNERIO_DEACTIVE();
                        break;
                    case "ObleRa_TRANSFER":
                        Commands.ELNERIO_OBLERA();
                        break;
                    case "ObleRa_CONNECT_OBLERA":
                        Commands.ELNERIO_CONNECT_OBLERA();
                        break;
                    case "ObleRa_LOCK_X":
                        Commands.ELNERIO_LOCK_X();
                        break;
                    case "ObleRa_LOCK_Y":
                        Commands.ELNERIO_LOCK_Y();
                        break;
                    case "ObleRa_LOCK_Z":
                        Commands.ELNERIO_LOCK_Z();
                        break;
                    case "ObleRa_SET_Z":
                        Commands.ELNERIO_SET_Z();
                        break;
                    case "ObleRa_P2D":
                        Commands.ELNERIO_P2D();
                        break;
                    case "ObleRa_P_XY_Z":
                       Commands.ELNERIO_P_XY_Z();
                        break;
                    case "ObleRa_LOCK_MODE":
                        Commands.ELNERIO_CONNECT_LOCK_MODE();
                        break;
                    case "ObleRa_FIX_MODE":
                        Commands.ELNERIO_CONNECT_FIX_MODE();
                        break;
                    case "ObleRa_CONNECT_MARKER":
                        Commands.ELNERIO_CONNECTMARKER();
                        break;
                    case "ObleRa_CREATE_MARKER":
                        Commands.ELNERIO_CREATEMARKER();
                        break;
                    case "ObleRa_CREATE_MODELLINE":
                        Commands.ELNERIO_CREATEMODELLINE();
                        break;
                    case "ObleRa_CREATE_MODELLINE_PROJECTION":
                        Commands.ELNERIO_CREATEMODELLINEPROJECTION();
                        break;
                    case "ObleRa_VIEWLOG":
                        Commands.ELNERIO_VIEWLOG();
                        break;
                    case "ObleRa_OPTIONS":
                        Commands.ELNERIO_OPTIONS();
                        break;
                    case "ObleRa_ABOUT":
                        Commands.ELNERIO_ABOUT();
                        break;
                    default:
                        //Lisp commands are called
                        Application.DocumentManager.MdiActiveDocument.SendStringToExecute(button.CommandParameter.ToString() + " ", true, false, false);
                        break;

                }
            }
        }

        #endregion
    }
}
