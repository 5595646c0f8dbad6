using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Statistic;
using PCResources;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace PCViews
{
    /// <summary>
    /// Class to create level in the member perimeter
    /// </summary>
    public partial class FrmBaseLevelCreation : FrmBase
    {
        #region Properties

        /// <summary>
        /// path of the dat file with saved values for this form
        /// </summary>
        private string datFilePath = String.Empty;

        #endregion Properties

        #region Constructor(s)

        /// <summary>
        /// Default constructor
        /// </summary>
        public FrmBaseLevelCreation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inizialization of the form
        /// </summary> 
        private void WndLevelCreation_Load(object sender, EventArgs e)
        {
            // When the form is hosted in the designer, stop before subscribing to picks or reading
            // files beside the assembly.
            if (DesignMode) return;

            //---- Interfaces ------------------------------- 
            // Declare/Define the interface listener event to occur when the point is 
            // picked on the PowerCADD drawing/design.
            InterfaceListener.OnPointPicked += ObleRaListener_OnPointPicked;
            // Allows the form to access/communicate with the plugin class
            InterfaceListener.SynchronizingObject = this;

            //---- Initializing UI ------------------------------- 
            // Set all the language specific texts                
            Text = Resx.GetString("LEVEL.TEXT");

            gbPreview.Text = Resx.GetString("PREVIEW");
            // The image is read from Resources\img beside the add-in assembly; a missing file
            // makes Image.FromFile throw and ends Load here.
            pbPreview.Image = System.Drawing.Image.FromFile(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location),"Resources","img","Levels.png")); // Show preview image

            gbLevelNames.Text = Resx.GetString("LEVEL.LEVELNAMES");
            btnAddLevel.Text = "+";
            btnRemoveLevel.Text = "-";
            btnFinish.Text = Resx.GetString("FINISH");
            btnHelp.Text = Resx.GetString("HELP");
            tbCommandString.Text = Resx.GetString("LEVEL.PC_SELECT_POINT"); // Instructions to execute/continue

            datFilePath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location),"Resources\\","~data11.dat");            
        }

        #endregion Constructor(s)

        #region Event Handlers

        /// <summary>
        ///  Method to run when point is picked
        /// </summary>
        private void ObleRaListener_OnPointPicked(String sPoint, LSEElement element)
        {
            // The list works as a queue, and each pick spends the first name. With no names,
            // nothing is created and only the error popup is shown.
            if (lbLevels.Items.Count != 0)
            {
                General.PlaySound(General.SOUND_SUCCESS_FILE);
                rtbCommands.Text = Resx.GetString("SUCCESS_PICKPOINT") + "\n";

                // Only the first name is used, so levels are created in list order, one per picked
                // point.
                if (CreateLevels(sPoint, lbLevels.Items[0].ToString()))
                {
                    rtbCommands.Text += lbLevels.Items[0].ToString() + " " + Resx.GetString("LEVEL.SUCCESS") + "\n";
                    if (lbLevels.Items.Count != 0)
                        lbLevels.Items.RemoveAt(0);

                    // Statistics
                    var st = StatisticsHelper.Statistics();
                    // Counted only after a level was created, one per level.
                    st.Elements.Levels.count += 1;
                    StatisticsHelper.Save(st);
                }
                else
                {
                    // On failure the name stays first, so the next pick retries the same name.
                    rtbCommands.Text += lbLevels.Items[0].ToString() + " " + Resx.GetString("LEVEL.FAIL");
                }

                // The form closes itself once the last name is used, and FormClosing then
                // unsubscribes from picks.
                if (lbLevels.Items.Count == 0)
                {
                    Close();
                }
                else
                {
                    tbCommandString.Text = Resx.GetString("LEVEL.PC_SELECT_POINT") + " " + lbLevels.Items[0].ToString();
                }
            }
            else
            {
                General.PlaySound(General.SOUND_FAILED_FILE);
                DlgPopup.ShowPopup(DlgPopup.ICON_ERROR, Resx.GetString("LEVEL.INPUT_ERROR"), General.CLOSE_TIMER_TICK);
            }
        }

        private void WndLevelCreation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On closing the form whether by "Close" button or closing by X 
            // Unregister from the event so you don't waste time lazily responding.
            InterfaceListener.OnPointPicked -= ObleRaListener_OnPointPicked;
        }
        #endregion Event Handlers

        /// <summary>
        /// Button to add level
        /// </summary>
        private void btnAddLevel_Click(object sender, EventArgs e)
        {
            DlgText d = new DlgText();
            d.Owner = this;
            d.ShowDialog();

            // The prompt always names the first entry, since the next pick uses that one.
            if (lbLevels.Items.Count >= 1) // Must focus first item for proper command
                tbCommandString.Text = Resx.GetString("LEVEL.PC_SELECT_POINT") + " " + lbLevels.Items[0].ToString();
        }

        /// <summary>
        /// Button to remove level
        /// </summary>
        private void btnRemoveLevel_Click(object sender, EventArgs e)
        {
            if (lbLevels.SelectedIndex != -1)
            {
                lbLevels.Items.RemoveAt(lbLevels.SelectedIndex);

                // With the list empty the prompt drops the name, and a pick now only shows the
                // error popup.
                if (lbLevels.Items.Count == 0)
                    tbCommandString.Text = Resx.GetString("LEVEL.PC_SELECT_POINT");

                if (lbLevels.Items.Count >= 1) // Must focus first item for proper command
                    tbCommandString.Text = Resx.GetString("LEVEL.PC_SELECT_POINT") + " " + lbLevels.Items[0].ToString();
            }
        }

        /// <summary>
        /// Button to close form
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            Close();
        }

        //----------------------------------------------------------
        // METHODS
        //----------------------------------------------------------
        /// <summary>
        /// see implementation of this method
        /// </summary>
        protected virtual bool CreateLevels(String point, String name)
        {
                       
            // Override to create the level at the picked point. True removes the name and counts
            // it, while false keeps it for a retry. This base creates nothing and returns true.
            return true;
        }

        /// <summary>
        /// Button to start help file
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            General.HelpBrowser();
        }
    }
}
