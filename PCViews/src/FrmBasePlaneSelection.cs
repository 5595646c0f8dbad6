/*
 * Modal dialog that asks whether a plane is given by area or by three points. The radio handlers
 * keep mode in step with the checked button, and callers read it through GetSelectedMode after OK.
 * The close box is removed and Escape cancels.
 */
using System;
using System.Windows.Forms;
using static PCResources.Resx;

namespace PCViews
{
    public partial class FrmBasePlaneSelection : FrmBase
    {
        public enum PlaneMode : byte { Area = 0, ThreePoint }
        /// <summary>
        /// Area matches rbtnSelection being checked at design time.
        /// </summary>
        private PlaneMode mode = PlaneMode.Area;

        public FrmBasePlaneSelection()
        {
            InitializeComponent();
        }

        private void PlaneSelection_Load(object sender, EventArgs e)
        {
            if (DesignMode) { return; }
            //언어 설정
            Text = GetString("PLANE.TEXT");
            rbtnSelection.Text = GetString("PLANE.AREA");
            rbtn3Points.Text = GetString("PLANE.DEFINE_AREA");
            btnOK.Text = GetString("OK");
            btnCancel.Text = GetString("CANCEL");
        }

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnSelection.Checked)
            {
                mode = PlaneMode.Area;
            }
            if (rbtn3Points.Checked)
            {
                mode = PlaneMode.ThreePoint;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // On a modal dialog, setting DialogResult closes it, so no Close call is needed.
            DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// Added to the window class style, this disables the caption close button, leaving OK,
        /// Cancel and Escape as the ways out.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;
        protected override CreateParams CreateParams
        {
            get
            {
                var myCp = base.CreateParams;
                myCp.ClassStyle |= CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Escape is consumed here and cancels instead of reaching other controls.
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public PlaneMode GetSelectedMode()
        {
            return mode;
        }
    }
}
