using PCResources;
using System;
using System.Windows.Forms;

namespace PCViews
{
    /// <summary>
    /// Dialog to type a level name; FrmBaseLevelCreation opens it with itself as Owner
    /// </summary>
    public partial class DlgText : Form
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DlgText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inizialization of the form
        /// </summary>
        private void DlgText_Load(object sender, EventArgs e)
        {
            // Set all the language specific texts
            Text = Resx.GetString("LEVEL.NAME");
            btnOK.Text = Resx.GetString("OK");
            btnCancel.Text = Resx.GetString("CANCEL");
        }

        /// <summary>
        /// Button OK: adds the typed name to the owner's level list
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty name adds nothing
            if (!String.IsNullOrWhiteSpace(tbName.Text))
            {
                ListBox lbLevels = (ListBox)Owner.Controls.Find("lbLevels", true)[0];
                lbLevels.Items.Add(tbName.Text);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Button Cancel: closes without adding
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
