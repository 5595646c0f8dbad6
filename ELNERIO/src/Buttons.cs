/*
 * Builds the host CAD ribbon tab with its licence, axis-lock, utility, LISP-command, options and
 * about panels, and later switches those controls on or off. CreateButtons gives every item a
 * RibbonCommandHandler and a CommandParameter string, so a click passes one of the public id
 * constants, or a LISP command name, to that handler. The toggle buttons also subscribe to
 * PropertyChanged and flip static flags on CONNECT_OBLERA. The LISP panel is filled at build time
 * by scanning the files in the LISP folder next to the assembly, plus two fixed files, for "(defun
 * c:" definitions. EnableButtons and SetConnectStatus later reach the same tab, panels and connect
 * button through the ids and the static field set here, so CreateButtons has to run first.
 */
using System;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using ELNERIO.Command;
using TELRINEX.Common;
using TELRINEX.Common.Logs;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.ApplicationServices;
using RibbonButton = ZwSoft.Windows.RibbonButton;
using RibbonPanel = ZwSoft.Windows.RibbonPanel;
using RibbonPanelSource = ZwSoft.Windows.RibbonPanelSource;
using RibbonSplitButton = ZwSoft.Windows.RibbonSplitButton;

namespace ELNERIO
{
    /// <summary>
    /// Holds the ribbon ids, builds the ribbon once, and keeps one button reference so later calls
    /// can change the ribbon without searching for it again.
    /// </summary>
    internal static class Buttons
    {

        // Buttons

        private const string PC_TAB_ID = "ObleRa";
        /// <summary>
        /// The private panel ids are what EnableButtons passes to FindPanel, so each must match the
        /// Id given to its RibbonPanelSource in CreateButtons.
        /// </summary>
        private const string PCAB_PANEL_ID = "ObleRa_OBLERA";
        /// <summary>
        /// This has the same value as the public TRANSFER constant, so the handler sees the same
        /// parameter whichever constant is used; the transfer button is built with this one.
        /// </summary>
        private const string PCAB_TRANSFER_ID = "ObleRa_TRANSFER";
        /// <summary>
        /// Id of the panel that holds the lock/fix split button and the three axis toggles.
        /// </summary>
        private const string ELNERIO_LOCK_MODE_ID = "ObleRa_BTNMODES";
        /// <summary>
        /// Id of the panel titled by the "Utilities" resource, which holds the Set Z, 2D and P_XY_Z
        /// toggles.
        /// </summary>
        private const string ELNERIO_Special_Coordinates = "ObleRa_BTNSPECIAL";
        /// <summary>
        /// Id of the panel whose buttons are created one per command found in the LISP files.
        /// </summary>
        private const string ELNERIO_LISP_Commands = "ObleRa_LSPCOMMANDS";

        /// <summary>
        /// button id activate with licence key
        /// </summary>
        public const string ACTIVATE = "ObleRa_ACTIVATE";

        /// <summary>
        /// button id deactivate with licence key
        /// </summary>
        public const string DEACTIVATE = "ObleRa_DEACTIVATE";

        /// <summary>
        /// button id import to Oblera
        /// </summary>
        public const string TRANSFER = "ObleRa_TRANSFER";

        /// <summary>
        /// button id send data to ObleRa
        /// </summary>               
        public const string CONNECT = "ObleRa_CONNECT_OBLERA";

        /// <summary>
        /// The LOCK_* and SET_Z values go only into CommandParameter. The toggle Ids are the
        /// shorter strings such as "LOCK_X", so these constants cannot be used to find those items
        /// by Id.
        /// </summary>
        public const string LOCK_X = "ObleRa_LOCK_X";

        public const string LOCK_Y = "ObleRa_LOCK_Y";

        public const string LOCK_Z = "ObleRa_LOCK_Z";

        public const string SET_Z = "ObleRa_SET_Z";
        /// <summary>
        /// Parameter of the toggle whose Id is "2D"; its check state is mirrored in
        /// CONNECT_OBLERA.Is_2D.
        /// </summary>
        public const string P2D = "ObleRa_P2D";

        /// <summary>
        /// Parameter of the toggle whose check state is mirrored in CONNECT_OBLERA.P_XY_Z.
        /// </summary>
        public const string P_XY_Z = "ObleRa_P_XY_Z";


        /// <summary>
        /// Parameter of the lock entry inside the lock/fix split button.
        /// </summary>
        public const string LOCK_MODE = "ObleRa_LOCK_MODE";

        /// <summary>
        /// Parameter of the fix entry inside the lock/fix split button.
        /// </summary>
        public const string FIX_MODE = "ObleRa_FIX_MODE";

        /// <summary>
        /// button id import ObleRa Markers
        /// </summary>
        public const string CONNECT_MARKER = "ObleRa_CONNECT_MARKER";
        /// <summary>
        /// button id create ObleRa Markers
        /// </summary>
        public const string CREATE_MARKER = "ObleRa_CREATE_MARKER";

        /// <summary>
        /// button id create ObleRa ModelLine
        /// </summary>
        public const string CREATE_MODELLINE = "ObleRa_CREATE_MODELLINE";

        /// <summary>
        /// button id create ObleRa ModelLins with Projection
        /// </summary>
        public const string CREATE_MODELLINE_PROJECTION = "ObleRa_CREATE_MODELLINE_PROJECTION";

        /// <summary>
        /// Id and command parameter string for viewing the log, kept with the other public ids.
        /// </summary>
        public const string VIEWLOG = "ObleRa_VIEWLOG";

        /// <summary>
        /// Used both as the options button's parameter and as the options panel's Id, which
        /// EnableButtons uses to find that panel.
        /// </summary>
        public const string OPTIONS = "ObleRa_OPTIONS";

        /// <summary>
        /// Used both as the about button's parameter and as the about panel's Id.
        /// </summary>
        public const string ABOUT = "ObleRa_ABOUT";



        /// <summary>
        /// Kept in a static field so SetConnectStatus can relabel the button after it has been
        /// added to the ribbon. It stays null until CreateButtons assigns it.
        /// </summary>
        private static RibbonButton btnConnect_oblera;

        /// <summary>
        /// Returns the base image name, with "_darkMode" appended when the COLORTHEME system
        /// variable reads 0. For example, "power" becomes "power_darkMode" when the value is 0 and
        /// stays "power" for any other value. Callers add the folder and the ".png" extension
        /// themselves.
        /// </summary>
        private static string GetImageWithTheme(string image)
        {
            // If the variable cannot be read or converted, the error is logged and the plain name
            // is returned, so a button still gets an image path.
            try
            {
                // Convert.ToInt16 handles whatever boxed numeric type the host returns for the
                // variable.
                short colorTheme = Convert.ToInt16(Application.GetSystemVariable("COLORTHEME"));
                if (colorTheme == 0)
                {
                    image += "_darkMode";
                }
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex.ToString());
            }
            // The name is returned unchanged on every path except the zero case.
            return image;
        }

        /// <summary>
        /// Creates the tab, six panel sources and their items, then wraps each source in a
        /// RibbonPanel and adds the panels in this order: licence, locks, utilities, LISP commands,
        /// options, about. Every item shares the same handler type and is told apart by
        /// CommandParameter. Image paths are built from DirName and the theme-adjusted base name.
        /// </summary>
        internal static void CreateButtons()
        {
            // retrieve UI for current Cad session
            try
            {
                // ComponentManager.Ribbon is the host's ribbon control that the new tab is added
                // to.
                ZwSoft.Windows.RibbonControl ribbon = ComponentManager.Ribbon;
                RibbonTab rtab = new RibbonTab()
                {
                    Title = PC_TAB_ID,
                    Id = PC_TAB_ID
                };
                // The tab is added before any panels exist, and panels are attached only at the
                // end. An exception partway through therefore leaves the tab on the ribbon without
                // panels; the outer catch only logs it.
                ribbon.Tabs.Add(rtab);
                // The licence button starts in its activate form. EnableButtons later rewrites
                // this same item's text, Id and parameter to switch it between activate and
                // deactivate.
                RibbonButton btnActivate = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("btnActiveLicense", ""),
                    Id = ACTIVATE,
                    CommandParameter = ACTIVATE,                  
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("power") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // Built with the same "power" image as the activate button, but only the activate
                // button is placed in the licence panel.
                RibbonButton btnDeActivate = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("btnDeActiveLicense", ""),
                    Id = DEACTIVATE,
                    CommandParameter = DEACTIVATE,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("power") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };

                // Uses PCAB_TRANSFER_ID for both Id and parameter; its value equals TRANSFER.
                RibbonButton btnObleRaTransfer = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("btnObleRaTransfer",""),
                    Id = PCAB_TRANSFER_ID,
                    CommandParameter = PCAB_TRANSFER_ID,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("transfer") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // Stored in the static field rather than a local so SetConnectStatus can swap its
                // label between the connect and disconnect texts.
                btnConnect_oblera = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("btnConnect_oblera", ""),
                    Id = CONNECT,
                    CommandParameter = CONNECT,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("connect") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // The licence panel takes the tab id as its title and PCAB_PANEL_ID as its Id.
                // EnableButtons leaves this panel enabled and changes only its items.
                RibbonPanelSource panelLicence = new RibbonPanelSource()
                {
                    Title = PC_TAB_ID,
                    Id = PCAB_PANEL_ID
                };

                // The item order here is the order EnableButtons walks in its first loop.
                panelLicence.Items.Add(btnActivate);
                panelLicence.Items.Add(btnConnect_oblera);
                panelLicence.Items.Add(btnObleRaTransfer);

                // Items are added per command found, so with no LISP files, or no matching
                // definitions, the panel is added with no buttons.
                RibbonPanelSource pannelLispCommands = new RibbonPanelSource()
                {
                    Title = PCResources.Resx.GetString("Lisp_Commands",""),
                    Id = ELNERIO_LISP_Commands,
                };
                // The command names come back in file order, with the LISP folder first and then
                // the two PC_Tools files. A name defined in two files gives two buttons with the
                // same Id.
                List<string> lispCommands = getLispCommands();

                foreach (string lispCommand in lispCommands)
                {

                    // Any command whose name contains the text stored under the "PC_Surface"
                    // resource key gets no button. The check is a substring test, so every name
                    // that includes that text is skipped.
                    if (!lispCommand.Contains(PCResources.Resx.GetString("PC_Surface", "")))
                    {
                        // Buttons show the name without its first three characters when it
                        // starts with "PC_". For example, "PC_CUT" is shown as "CUT".
                        string cmdShortText = lispCommand.StartsWith("PC_") ? lispCommand.Remove(0, 3) : lispCommand;
                        // CommandParameter is normally the full LISP name, so the handler receives
                        // exactly what followed "c:" in the defun.
                        string cmdName = lispCommand;
                        // Only for the command equal to the "PC_FLATTEN" resource text are the
                        // first three characters dropped from the parameter, while its Id and
                        // shown text keep their usual values.
                        if (lispCommand == PCResources.Resx.GetString("PC_FLATTEN", ""))
                        {
                            cmdName = lispCommand.Remove(0, 3);
                        }

                        // The Id is the full command name, so EnableButtons' ACTIVATE and
                        // DEACTIVATE check never matches these items, and each one is enabled or
                        // disabled with its panel.
                        RibbonButton button = new RibbonButton()
                        {

                            Text = cmdShortText,
                            Id = lispCommand,
                            CommandParameter = cmdName,
                            CommandHandler = new RibbonCommandHandler(),
                            Orientation = Orientation.Vertical,
                            Size = RibbonItemSize.Large,
                            ShowText = true,
                            ShowImage = true
                        };
                        // The icon base name comes from the resource looked up by the command
                        // name. The themed file is tried first, then the plain one; if neither
                        // exists the button is added without an image and the path is logged.
                        try
                        {
                            // GetImageWithTheme runs on the looked-up icon name, so with
                            // COLORTHEME at 0 this looks for "<icon>_darkMode.png" in LISP\Icons.
                            string iconPath = Path.Combine(DirName, "LISP\\Icons\\" + GetImageWithTheme(PCResources.Resx.GetString(lispCommand, "")) + ".png");
                            if (File.Exists(iconPath))
                            {
                                button.LargeImage = new BitmapImage(new Uri(iconPath));
                            }
                            else if (File.Exists(Path.Combine(DirName, "LISP\\Icons\\" + PCResources.Resx.GetString(lispCommand, "") + ".png")))
                            {
                                // Fallback to the unthemed file, so an icon without a dark variant
                                // still shows in both themes.
                                button.LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "LISP\\Icons\\" + PCResources.Resx.GetString(lispCommand, "") + ".png")));
                            }
                            else
                            {
                                // The logged path is the themed one that was tried first.
                                Log.WriteAsync("no icon for: " + PCResources.Resx.GetString(lispCommand, "")+" in path: "+ iconPath);
        }

                        }
                        catch (ArgumentException ex)
                        {
                            // Only ArgumentException is caught here, for example from a bad path
                            // string. The button is still added below, without an image.
                            Log.WriteAsync(ex.GetType().Name + ex.Message);
                        }
                        // The button is added whether or not an icon was found.
                        pannelLispCommands.Items.Add(button);

                    }

                }

                // The split button groups the lock and fix entries. It has its own parameter and
                // image, separate from those of its two items.
                RibbonSplitButton lockFixMode = new RibbonSplitButton()
                {
                    Text = PCResources.Resx.GetString("SplitButtonLockFixMode",""),
                    Id = "btnLockFixMode",
                    CommandParameter = "4Brics_LOCK_FIX_MODE",
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\"+ GetImageWithTheme("Marker")+".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };

                // The lock entry passes LOCK_MODE to the handler.
                RibbonButton lockMode = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("btnLockMode",""),
                    Id = "btnLockMode",
                    CommandParameter = LOCK_MODE,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("lockmode_locked") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };

                // The fix entry passes FIX_MODE to the handler.
                RibbonButton fixMode = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("btnFixMode",""),
                    Id = "btnFixMode",
                    CommandParameter = FIX_MODE,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("fix_mode") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // The lock entry is added first, then the fix entry.
                lockFixMode.Items.Add(lockMode);
                lockFixMode.Items.Add(fixMode);


                // The axis toggles set no Text, so only the image shows. Their check state drives
                // CONNECT_OBLERA through the PropertyChanged handlers rather than through the
                // command handler alone.
                RibbonToggleButton btnLockX = new RibbonToggleButton()
                {
                    Id = "LOCK_X",
                    CommandParameter = LOCK_X,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\"+ GetImageWithTheme("lockx") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // The handler is attached after construction, so setting properties in the
                // initializer does not flip the flag.
                btnLockX.PropertyChanged += btnLockX_PropertyChanged;


                // Same pattern as the X toggle, mirrored in Is_LockOrFixY.
                RibbonToggleButton btnLockY = new RibbonToggleButton()
                {
                    Id = "LOCK_Y",
                    CommandParameter = LOCK_Y,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\"+ GetImageWithTheme("locky") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // Keeps CONNECT_OBLERA.Is_LockOrFixY in step with this toggle's CheckState
                // changes.
                btnLockY.PropertyChanged += btnLockY_PropertyChanged;

                // Same pattern for Z, with its tooltip enabled.
                RibbonToggleButton btnLockZ = new RibbonToggleButton()
                {
                    Id = "LOCK_Z",
                    CommandParameter = LOCK_Z,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("lockz") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                    IsToolTipEnabled=true
                };
                // Keeps CONNECT_OBLERA.Is_LockOrFixZ in step with this toggle's CheckState
                // changes.
                btnLockZ.PropertyChanged += btnLockZ_PropertyChanged;

                // The lock panel holds the split button first, then the X, Y and Z toggles.
                RibbonPanelSource panelLocks = new RibbonPanelSource()
                {
                    Title = PCResources.Resx.GetString("Lock_fix_axes",""),
                    Id = ELNERIO_LOCK_MODE_ID
                };
                panelLocks.Items.Add(lockFixMode);
                panelLocks.Items.Add(btnLockX);
                panelLocks.Items.Add(btnLockY);
                panelLocks.Items.Add(btnLockZ);



                // The Set Z toggle reuses the "lockz" image. Turning it off also resets the stored
                // Z coordinate through its handler.
                RibbonToggleButton btnSetZ = new RibbonToggleButton()
                {
                    Text = PCResources.Resx.GetString("Set_Z",""),
                    Id = "SET_Z",
                    CommandParameter = SET_Z,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("lockz") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // See btnSetZ_PropertyChanged for the Z reset on uncheck.
                btnSetZ.PropertyChanged += btnSetZ_PropertyChanged;

                // The 2D toggle has no Text and shows only its image.
                RibbonToggleButton btn2D = new RibbonToggleButton()
                {
                    Id = "2D",
                    CommandParameter = P2D,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("2D") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // Keeps CONNECT_OBLERA.Is_2D in step with this toggle's CheckState changes.
                btn2D.PropertyChanged += btn2D_PropertyChanged;
                // The P_XY_Z toggle's check state is mirrored in CONNECT_OBLERA.P_XY_Z.
                RibbonToggleButton btnP_XY_Z = new RibbonToggleButton()
                {
                    Text = PCResources.Resx.GetString("P_XY_Z",""),
                    Id = "P_XY_Z",
                    CommandParameter = P_XY_Z,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("Punkt_xyz") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // Keeps CONNECT_OBLERA.P_XY_Z in step with this toggle's CheckState changes.
                btnP_XY_Z.PropertyChanged += btnP_XY_Z_PropertyChanged;
                // This panel's Id is what EnableButtons looks up to enable or disable the three
                // utility toggles.
                RibbonPanelSource panelSpecialCoordinates = new RibbonPanelSource()
                {
                    Title = PCResources.Resx.GetString("Utilities",""),
                    Id = ELNERIO_Special_Coordinates
                };


                // The utility toggles appear in the order Set Z, 2D, P_XY_Z.
                panelSpecialCoordinates.Items.Add(btnSetZ);
                panelSpecialCoordinates.Items.Add(btn2D);
                panelSpecialCoordinates.Items.Add(btnP_XY_Z);

                // The options button and its panel both use OPTIONS, one as parameter and one as
                // Id.
                RibbonButton btnOptions = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("btnOptions",""),
                    Id = "Options",
                    CommandParameter = OPTIONS,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("options") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // The panel title uses the same resource text as the button label.
                RibbonPanelSource otherPanel = new RibbonPanelSource()
                {
                    Title = PCResources.Resx.GetString("btnOptions",""),
                    Id = OPTIONS
                };
                // The options panel holds this single button.
                otherPanel.Items.Add(btnOptions);

                // The about button and its panel both use ABOUT, one as parameter and one as Id.
                RibbonButton btnAbout = new RibbonButton()
                {
                    Text = PCResources.Resx.GetString("RIBBON_NAME_ABOUT",""),
                    Id = "About",
                    CommandParameter = ABOUT,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("about") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                // The about panel is never looked up by EnableButtons, so it stays enabled in
                // every licence state.
                RibbonPanelSource panelAbout = new RibbonPanelSource()
                {
                    Title = PCResources.Resx.GetString("RIBBON_NAME_ABOUT",""),
                    Id = ABOUT
                };
                // The about panel holds this single button.
                panelAbout.Items.Add(btnAbout);

                // Each RibbonPanelSource is shown through a RibbonPanel whose Source points at it.
                // FindPanel later returns these wrappers, and their items are reached through
                // Source.Items.
                RibbonPanel ribbonLicence = new RibbonPanel
                {
                    Source = panelLicence
                };
                // Wraps the lock panel source.
                RibbonPanel ribbonLocks = new RibbonPanel
                {
                    Source = panelLocks
                };
                // Wraps the utilities panel source.
                RibbonPanel ribbonSpecialCoordinates = new RibbonPanel
                {
                   Source = panelSpecialCoordinates
                };
                // Wraps the options panel source.
                RibbonPanel ribbonOptions = new RibbonPanel
                {
                    Source = otherPanel
                };
                // Wraps the about panel source.
                RibbonPanel ribbonAbout = new RibbonPanel
                {
                    Source = panelAbout
                };

                // Wraps the LISP panel source.
                RibbonPanel ribbonLispCommand = new RibbonPanel
                {
                    Source = pannelLispCommands
                };
                // Adding the panels in this order sets their left-to-right order on the tab; the
                // LISP panel sits between utilities and options.
                rtab.Panels.Add(ribbonLicence);
                rtab.Panels.Add(ribbonLocks);
                rtab.Panels.Add(ribbonSpecialCoordinates);

                // The LISP command panel is added after the utilities panel.
                rtab.Panels.Add(ribbonLispCommand);
                rtab.Panels.Add(ribbonOptions);
                rtab.Panels.Add(ribbonAbout);

            }
            catch (System.Exception ex)
            {
                // Any failure while building is logged and not rethrown, so loading carries on
                // without a complete ribbon.
                Log.WriteAsync(ex.ToString());
            }

        }

        /// <summary>
        /// These handlers flip the matching CONNECT_OBLERA flag on each CheckState change. The
        /// event fires for every property, so the name check keeps other property changes from
        /// toggling the flag.
        /// </summary>
        private static void btnLockZ_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CheckState changes count. Since the flag is flipped rather than read from the
            // button, each CheckState change must arrive exactly once to keep flag and button in
            // step.
            if (e.PropertyName == "CheckState")
            {
                CONNECT_OBLERA.Is_LockOrFixZ = !CONNECT_OBLERA.Is_LockOrFixZ;
            }
        }

        /// <summary>
        /// Same flip pattern, for the Y axis flag.
        /// </summary>
        private static void btnLockY_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CheckState changes flip the Y flag.
            if (e.PropertyName == "CheckState")
            {
                // Flips CONNECT_OBLERA.Is_LockOrFixY.
                CONNECT_OBLERA.Is_LockOrFixY = !CONNECT_OBLERA.Is_LockOrFixY;
            }
        }

        /// <summary>
        /// Same flip pattern, for the X axis flag.
        /// </summary>
        private static void btnLockX_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CheckState changes flip the X flag.
            if (e.PropertyName == "CheckState")
            {
                // Flips CONNECT_OBLERA.Is_LockOrFixX.
                CONNECT_OBLERA.Is_LockOrFixX = !CONNECT_OBLERA.Is_LockOrFixX;
            }
        }

        /// <summary>
        /// Flips SetZ and, when it becomes false, also clears the stored Z value. For example, a
        /// stored Z of 12.5 becomes 0 as soon as the toggle is unchecked.
        /// </summary>
        private static void btnSetZ_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                CONNECT_OBLERA.SetZ = !CONNECT_OBLERA.SetZ;
                // The reset happens only on the transition to off; turning the toggle on keeps
                // whatever Z_Coordinate holds.
                if (!CONNECT_OBLERA.SetZ)
                {
                    CONNECT_OBLERA.Z_Coordinate = 0;
                }
            }
        }

        /// <summary>
        /// Flips CONNECT_OBLERA.Is_2D on each CheckState change.
        /// </summary>
        private static void btn2D_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                CONNECT_OBLERA.Is_2D = !CONNECT_OBLERA.Is_2D;
            }
        }
        /// <summary>
        /// Flips CONNECT_OBLERA.P_XY_Z on each CheckState change.
        /// </summary>
        private static void btnP_XY_Z_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                CONNECT_OBLERA.P_XY_Z = !CONNECT_OBLERA.P_XY_Z;
            }
        }

        /// <summary>
        /// Enables or disables the tab's feature panels and items, and turns the licence button
        /// into its activate or deactivate form. It expects the tab and panels made by
        /// CreateButtons, and it activates that tab as a side effect.
        /// </summary>
        internal static void EnableButtons(bool enabled)
        {
            // The side panel can only be hidden here, never shown. When it is visible and enabled
            // is false it is hidden; when it is already hidden it is left alone.
            if (App.PCPanel!=null && App.PCPanel.Visible)
            {
                App.PCPanel.Visible = enabled;
            }
            ZwSoft.Windows.RibbonControl ribbon = ComponentManager.Ribbon;
            RibbonTab rtab = ribbon.FindTab(PC_TAB_ID);
            // Switches the ribbon to this tab so the change is shown to the user.
            ribbon.ActiveTab = rtab;

            // The licence panel itself is not disabled, which keeps its activate button usable
            // while the rest is off.
            RibbonPanel panelLicence = rtab.FindPanel(PCAB_PANEL_ID);
            RibbonPanel panelOptions = rtab.FindPanel(OPTIONS);
            // Disabling the panel and also each item in the loop below covers both the panel and
            // its items.
            panelOptions.IsEnabled = enabled;
            RibbonPanel panelFix = rtab.FindPanel(ELNERIO_LOCK_MODE_ID);
            panelFix.IsEnabled = enabled;
            RibbonPanel panelLispCommands = rtab.FindPanel(ELNERIO_LISP_Commands);
            panelLispCommands.IsEnabled = enabled;
            RibbonPanel panelSpecialCoordinates = rtab.FindPanel(ELNERIO_Special_Coordinates);
            panelSpecialCoordinates.IsEnabled = enabled;
            // In the licence panel only the activate/deactivate button is rewritten; every other
            // item, such as connect and transfer, follows the enabled flag.
            foreach (RibbonItem btn in panelLicence.Source.Items)
            {

                // The button is matched by either Id because a previous call may have switched it
                // to DEACTIVATE.
                if (btn.Id == ACTIVATE || btn.Id == DEACTIVATE)
                {
                    var tempBtn = btn as RibbonButton;
                    // Image, layout and handler are set again so the rewritten button looks the
                    // same in both states.
                    tempBtn.LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, "Resources\\img\\" + GetImageWithTheme("power") + ".png")));
                    tempBtn.Orientation = Orientation.Vertical;
                    tempBtn.Size = RibbonItemSize.Large;
                    tempBtn.ShowText = true;
                    tempBtn.ShowImage = true;
                    tempBtn.CommandHandler = new RibbonCommandHandler();
                    // When disabled, the button offers activation. When enabled, it offers
                    // deactivation, and its Id changes so the next call still finds it.
                    if (!enabled)
                    {

                        // Label, Id and parameter move together so the handler receives the
                        // matching action.
                        tempBtn.Text = PCResources.Resx.GetString("btnActiveLicense", "");
                        tempBtn.Id = ACTIVATE;
                        tempBtn.CommandParameter = ACTIVATE;
                       
                    }
                    else
                    {
                        // Label, Id and parameter move together so the handler receives the
                        // matching action.
                        tempBtn.Text = PCResources.Resx.GetString("btnDeActiveLicense", "");
                        tempBtn.Id = DEACTIVATE;
                        tempBtn.CommandParameter = DEACTIVATE;
                    }

                }
                else
                    btn.IsEnabled = enabled;
            }

            // The licence and about panels are absent here, so their items are not touched by this
            // loop.
            RibbonPanel[] panels = new RibbonPanel[] { panelFix, panelOptions,panelSpecialCoordinates, panelLispCommands};
            foreach (RibbonPanel panel in panels)
            {
                foreach (RibbonItem btn in panel.Source.Items)
                {
                    // This skip only matters if a licence button were placed in one of these
                    // panels; CreateButtons puts it only in the licence panel.
                    if (btn.Id == ACTIVATE || btn.Id == DEACTIVATE)
                    {
                        // Licence buttons keep their own state.
                        continue;
                    }
                    else
                    {
                        // Items inside the split button are not visited; only the split button
                        // itself is switched.
                        btn.IsEnabled = enabled;
                    }
                }
            }


        }


        /// <summary>
        /// Relabels the connect button between connect and disconnect texts, leaving its Id and
        /// parameter unchanged. It requires CreateButtons to have assigned btnConnect_oblera.
        /// </summary>
        internal static void SetConnectStatus(bool connected)
        {
            // The disconnect text is shown while connected, as the next action.
            if (connected)
            {
                // While connected, the label shows the disconnect text.
                btnConnect_oblera.Text = PCResources.Resx.GetString("btnDisconnect_oblera","");
            }
            else
            {
                // While disconnected, the label shows the connect text.
                btnConnect_oblera.Text = PCResources.Resx.GetString("btnConnect_oblera", "");
            }
        }

        /// <summary>
        /// Collects command names from every file in the LISP folder, then from the PC_Tools file
        /// named by the "PC_Tools" resource, then from LoadCloud.lsp. Missing or unreadable files
        /// add nothing because each one is read inside its own try.
        /// </summary>
        public static List<string> getLispCommands() {

            List<string> cmds = new List<string>();
            // getFiles returns every file in the folder, whatever its extension, so non-LISP files
            // are also scanned line by line.
            List<string> filesInPCToolsFolder = getFiles(DirName + "\\LISP");

            // These two paths are added without checking that they exist; a missing one is logged
            // by getCommandsFromLspFile and yields no names.
            filesInPCToolsFolder.Add(DirName + "\\PC_Tools\\" + PCResources.Resx.GetString("PC_Tools","")+ ".lsp");
            filesInPCToolsFolder.Add(DirName + "\\PC_Tools\\LoadCloud.lsp");
            foreach (var item in filesInPCToolsFolder)
            {
                // Names are appended in the order the files are listed, and duplicates across
                // files are kept.
                cmds.AddRange(getCommandsFromLspFile(item));
            }
            return cmds;
        }

        /// <summary>
        /// Returns the name after "c:" for each line that starts with "(defun c:", compared without
        /// regard to case. For example, "(defun c:PC_CUT ( / a)" is split at the colon into "PC_CUT
        /// ( / a)", and the part before the first space, "PC_CUT", is kept.
        /// </summary>
        static List<string> getCommandsFromLspFile(string filePath)
        {
            List<string> commands = new List<string>();
            try
            {
                // The whole file is read at once; a read failure lands in the catch and returns an
                // empty list.
                List<string> codeLines = File.ReadAllLines(filePath).ToList();


                foreach (string line in codeLines)
                {
                    // Only definitions at the very start of a line are found, so indented defuns
                    // are not listed.
                    bool isMethodDef = line.StartsWith("(defun c:", StringComparison.InvariantCultureIgnoreCase);
                    if (isMethodDef)
                    {
                        // Index 1 is the text between the first and second colon, so only the
                        // first colon marks where the name starts.
                        string method = line.Split(new char[] { ':' })[1];
                        string methodName = method.Split(new char[] { ' ' })[0];
                        // Any name containing "JB_PC_Tools" is left out of the list.
                        if (!methodName.Contains("JB_PC_Tools"))
                            commands.Add(methodName);
                        
                    }


                }
            }
            catch (Exception ex)
            {
                // Any read or parse error is logged and the names collected so far are returned.
                Log.WriteAsync(ex.ToString());
            }

            return commands;
        }

        /// <summary>
        /// Lists only the top-level files of the folder, not subfolders. A missing or inaccessible
        /// folder is logged and gives an empty list, while other exceptions reach the caller.
        /// </summary>
        static List<string> getFiles(string filePath)
        {
            List<string> files = new List<string>();
            try
            {
                // Directory.GetFiles returns full paths, which getCommandsFromLspFile can open
                // directly.
                foreach (var item in Directory.GetFiles(filePath))
                {
                    files.Add(item);
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                // A missing LISP folder is logged and treated as having no files.
                Log.WriteAsync("Directory not found: " + ex.Message);
            }
            catch (UnauthorizedAccessException)
            {
                // An access error is logged and treated as having no files.
                Log.WriteAsync("UnAuthorizedAccessException: Unable to access file. ");
            }

            // The list returned here is the one getLispCommands appends the PC_Tools paths to.
            return files;
        }

        /// <summary>
        /// The folder of the assembly that contains this class. Every image, icon and LISP path
        /// above is built relative to it, and it is set before any method first reads it.
        /// </summary>
        static readonly string DirName = Path.GetDirectoryName(typeof(Buttons).Assembly.Location);
    }
}
