using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using PCResources;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PCViews
{
    /// <summary>
    /// Class to create a marker in the Member perimeter
    /// </summary>
    public partial class FrmBaseMarkerCreation : FrmBase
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
        public FrmBaseMarkerCreation()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Inizialization of the form
        /// </summary>            
        private void WndMarkersCreation_Load(object sender, EventArgs e)
        {
            // When the form is hosted in the designer, stop before subscribing to picks or
            // touching the dat file.
            if (DesignMode) return;

            //---- Interfaces ------------------------------- 
            // Declare/Define the interface listener event to occur when the point is 
            // picked on the PowerCADD drawing/design.
            InterfaceListener.OnPointPicked += ObleRaListener_OnPointPicked;
            // Allows the form to access/communicate with the plugin class
            InterfaceListener.SynchronizingObject = this;
            
            //---- Initializing UI ------------------------------- 
            // Setting up the look of the markers - text and tab size
            tbTextSize.Text = "5";
            // These defaults stay only until saved values from the dat file replace them below.
            tbTabSize.Text = "5";
            
            // Set all the language specific texts   
            Text = Resx.GetString("MARKER.TEXT");                               
            gbPreview.Text = Resx.GetString("PREVIEW");
            lbMarkerName.Text = Resx.GetString("MARKER.NAME");
            lbMarkerComment.Text = Resx.GetString("MARKER.COMMENT");
            lbTextSize.Text = Resx.GetString("MARKER.TEXT_SIZE");
            lbTabSize.Text = Resx.GetString("MARKER.TAB_SIZE");
            btnFinish.Text = Resx.GetString("FINISH");
            btnHelp.Text = Resx.GetString("HELP");
            pbPreview.Image = Image.FromFile(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location),"Resources","img","MarkerPoint.png")); // Show preview image
         
            // The path must be set before the saved values are assigned, because each assignment
            // raises TextChanged, which writes to this path.
            datFilePath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Resources\\", "~data5.dat");                        
            tbCommandString.Text = Resx.GetString("MARKER.POINT"); // Instructions to execute/continue
                        
            if (File.Exists(datFilePath))
            {
                // Line one holds the text size and line two the tab size. A file with fewer than
                // two lines throws here. After the first assignment the file holds the new text
                // size and the current tab size, and after the second it holds both saved values.
                String[] prop = File.ReadAllLines(datFilePath);
                tbTextSize.Text = prop[0];
                tbTabSize.Text = prop[1];
            }            
        }

        /// <summary>
        ///  Method to run when point is picked
        /// </summary>
        private void ObleRaListener_OnPointPicked(String sPoint, LSEElement element)
        {
            // The sound and the pick message follow every pick; only the second line depends on
            // CreateMarker.
            General.PlaySound(General.SOUND_SUCCESS_FILE);
            rtbCommands.Text = Resx.GetString("SUCCESS_PICKPOINT") + "\n";

            if (CreateMarker(sPoint))
            {
                rtbCommands.Text += Resx.GetString("MARKER.CREATE_SUCCES") + "\n";
            }            
        }

        /// <summary>
        /// see implementation of this method
        /// </summary>
        protected virtual bool CreateMarker(string sPoint)
        {            
            // Override to create the marker at the picked point, where true adds the success line.
            // This base creates nothing and returns false.
            return false;
        }
        private void WndMarkersCreation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On closing the form whether by "Close" button or closing by X 
            // Unregister from the event so you don't waste time lazily responding.
            InterfaceListener.OnPointPicked -= ObleRaListener_OnPointPicked;
        }
        #endregion Event Handlers
               
        /// <summary>
        /// Allow only digits and control keys
        /// </summary>
        private void tbTextSize_KeyPress(object sender, KeyPressEventArgs e)
        {           
            // Setting Handled drops the key, so only digits and control keys such as Backspace
            // reach the box.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);            
        }

        /// <summary>
        /// when change text in textBox
        /// </summary> 
        private void tbTextSize_TextChanged(object sender, EventArgs e)
        {
            // Both boxes share this handler, and each change rewrites the whole file in the order
            // Load reads it. Typing "12" writes it twice.
            File.WriteAllLines(datFilePath, new String[] { tbTextSize.Text, tbTabSize.Text });
        }

        /// <summary>
        /// Button to close form
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            Close();
        }

        //----------------------------------------------------------
        // Event methods
        //----------------------------------------------------------

        /// <summary>
        /// Button to start help file
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            General.HelpBrowser();
        }

        /// <summary>
        /// Button to set marker style
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMarkerStyle_Click(object sender, EventArgs e)
        {
            SetMarkerStyle();
        }

        /// <summary>
        /// Override to set the marker style. This base does nothing.
        /// </summary>
        protected virtual void SetMarkerStyle()
        {
             
        }
    }
}
