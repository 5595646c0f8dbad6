/*
 * Runs an interactive model-line tool. While the form is open it listens for point picks from
 * InterfaceListener and collects each picked point string in linePoints. Pairs or triples of these
 * points go to the overridable CreateModelLine or CreateModelLineBy3Point, and the outcome is
 * reported in the command log. The chain flag and the line type choice are saved as two text lines
 * to ~data6.dat whenever either changes, and are restored on load. Subclasses supply
 * LoadLineTypes, SetLineType and the two builders; the base versions do nothing or return false.
 */
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static PCResources.Resx;

namespace PCViews
{
    public partial class FrmBaseModelLinesCreation : FrmBase
    {
        /// <summary>
        /// Callers set this before the form is shown. ThreePoint makes each three picks define a
        /// plane; any other value builds lines straight from the picked points.
        /// </summary>
        public FrmBasePlaneSelection.PlaneMode PlaneMode;
        private string datFilePath = string.Empty;
        /// <summary>
        /// Holds the points picked since the last finished line or plane. It is cleared after each
        /// non-chain two-point line and each three-point plane, on a chain toggle, and on close.
        /// </summary>
        private List<string> linePoints = new List<string>();

        public FrmBaseModelLinesCreation()
        {
            InitializeComponent();
        }

        private void ModelLines_Load(object sender, EventArgs e)
        {
            // Returning in design mode keeps the designer from subscribing to the listener and
            // from reading files next to the assembly.
            if (DesignMode) { return; }

            //포인트 픽업 서비스 등록
            InterfaceListener.OnPointPicked += ObleRaListener_OnPointPicked;
            InterfaceListener.SynchronizingObject = this;

            //언어 설정
            Text = GetString("MODELLINES.TEXT");
            gbPreview.Text = GetString("PREVIEW");
            gbOptions.Text = GetString("MODELLINES.OPTIONS");
            gbLineType.Text = GetString("MODELLINES.LINETYPE");
            cbxChain.Text = GetString("MODELLINES.CHAIN");
            btnFinish.Text = GetString("FINISH");
            btnHelp.Text = GetString("HELP");

            //이미지 로드
            pbPreview.Image = Image.FromFile(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Resources", "img", "Modelline.png"));

            //데이타 로드
            datFilePath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Resources\\~data6.dat");

            //Line Type Source initializing
            LoadLineTypes(cbLineType);

            // datFilePath must already be set here, because setting cbxChain.Checked or the combo
            // selection fires the change handlers, and those rewrite the file through
            // WriteIniFileData.
            try
            {
                //처음 실행한 후 ~data6.dat 파일 생성하기
                if (!File.Exists(datFilePath))
                {
                    cbxChain.Checked = false;
                    if (cbLineType.Items.Count > 0) { cbLineType.SelectedIndex = 0; }
                }
                else
                {
                    // The whole file is read into memory first, so a rewrite triggered by setting
                    // Checked does not lose the saved line type. The code expects at least two
                    // lines, with the first in a form bool.Parse accepts, such as "True". A short
                    // file or a bad flag throws into the catch below.
                    string[] options = File.ReadAllLines(datFilePath);
                    //체인 옵션
                    cbxChain.Checked = bool.Parse(options[0]);
                    //라인 설정
                    if (cbLineType.Items.Contains(options[1])) { cbLineType.Text = options[1]; }
                }
            }
            catch (SystemException ex)
            {
                // On a load error the form stays open with whatever options were applied before
                // the failure.
                DlgPopup.ShowPopup(DlgPopup.ICON_ERROR, GetString("DATALOADINGERROR") + "\n" + ex.Message, General.CLOSE_TIMER_TICK);
            }
        }

        /// <summary>
        /// Subclasses fill the combo here. It runs before saved options are restored, so the saved
        /// text can be matched against the items; an empty list leaves no selection.
        /// </summary>
        protected virtual void LoadLineTypes(ComboBox cboLineTypes)
        {

        }

        /// <summary>
        /// In chain mode each pick after the first draws from the previous pick to this one, so
        /// picks A, B, C give A-B and then B-C, and the list keeps growing. Without chain, every
        /// two picks make one line and the list is then cleared.
        /// </summary>
        private void ObleRaListener_OnPointPicked(string sPoint, LSEElement element)
        {
            linePoints.Add(sPoint);
            General.PlaySound(General.SOUND_SUCCESS_FILE);

            if (PlaneMode == FrmBasePlaneSelection.PlaneMode.ThreePoint)
            {
                // In three-point mode only every third pick creates lines, and it passes those three
                // points. The list is then cleared, so the next pick starts a new plane.
                if (linePoints.Count == 1)
                {
                    rtbCommands.Text = "(1) " + GetString("SUCCESS_PICKPOINT") + "\n";
                    tbCommandString.Text = GetString("MODELLINES.PLANE_SECOND_POINT");
                }
                if (linePoints.Count == 2)
                {
                    rtbCommands.Text += "(2) " + GetString("SUCCESS_PICKPOINT") + "\n";
                    tbCommandString.Text = GetString("MODELLINES.PLANE_THIRD_POINT");
                }

                if (linePoints.Count == 3)
                {
                    rtbCommands.Text += "(3) " + GetString("SUCCESS_PICKPOINT") + "\n";
                    if (cbxChain.Checked)
                    {
                        tbCommandString.Text = GetString("MODELLINES.LINE_POINT");
                    }
                    else
                    {
                        tbCommandString.Text = GetString("MODELLINES.FIRST_POINT");
                    }
                    // 모델라인 생성
                    ModelLineCreatetion(linePoints);
                    gbOptions.Enabled = true;
                    linePoints.Clear();
                }
                // Placing the caret at the end scrolls the log to the newest entry.
                rtbCommands.Select(rtbCommands.Text.Length - 1, 0);
                rtbCommands.ScrollToCaret();
            }
            else
            {
                if (cbxChain.Checked)
                {
                    rtbCommands.Text = GetString("SUCCESS_PICKPOINT") + "\n";
                    rtbCommands.Select(rtbCommands.Text.Length - 1, 0);
                    rtbCommands.ScrollToCaret();

                    // With exactly two points the whole list is passed. From the third pick on,
                    // only the last two are passed, because chain mode never clears the list.
                    if (linePoints.Count == 2)
                    {
                        // 모델라인 생성
                        ModelLineCreatetion(linePoints);
                    }
                    else if (linePoints.Count > 2)
                    {
                        // 모델라인 생성
                        ModelLineCreatetion(new List<string>() { linePoints[linePoints.Count - 2], sPoint });
                    }
                    else
                    {
                        // A single pick only logs success and waits for a second point.
                        return;
                    }
                }
                else
                {
                    if (linePoints.Count == 1)
                    {
                        rtbCommands.Text = "(1) " + GetString("SUCCESS_PICKPOINT") + "\n";
                        rtbCommands.Select(rtbCommands.Text.Length - 1, 0);
                        rtbCommands.ScrollToCaret();
                        tbCommandString.Text = GetString("MODELLINES.SECOND_POINT");
                    }
                    if (linePoints.Count == 2)
                    {
                        rtbCommands.Text += "(2) " + GetString("SUCCESS_PICKPOINT") + "\n";

                        tbCommandString.Text = GetString("MODELLINES.FIRST_POINT");

                        // 모델라인 생성
                        ModelLineCreatetion(linePoints);
                        rtbCommands.Select(rtbCommands.Text.Length - 1, 0);
                        rtbCommands.ScrollToCaret();
                        linePoints.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the builder by PlaneMode and appends a localized success or failure line to the
        /// log. Because the base builders return false, every attempt logs failure unless a
        /// subclass overrides them.
        /// </summary>
        private void ModelLineCreatetion(List<string> lines)
        {
            var isSuccess = false;
            if (PlaneMode == FrmBasePlaneSelection.PlaneMode.ThreePoint)
            {
                // 모델라인 생성
                isSuccess = CreateModelLineBy3Point(lines);
            }
            else
            {
                // 모델라인 생성
                isSuccess = CreateModelLine(lines);
            }

            if (isSuccess)
            {
                rtbCommands.Text += GetString("MODELLINES.CREATE_SUCCESS") + "\n";
            }
            else
            {
                rtbCommands.Text += GetString("MODELLINES.CREATE_FAIL") + "\n";
            }
        }

        /// <summary>
        /// Receives two point strings, the ends of one line; overrides return whether creation
        /// succeeded.
        /// </summary>
        protected virtual bool CreateModelLine(List<string> lstPoints)
        {
            return false;
        }

        /// <summary>
        /// Receives the three picked point strings that define a plane.
        /// </summary>
        protected virtual bool CreateModelLineBy3Point(List<string> lstPoints)
        {
            return false;
        }

        /// <summary>
        /// Unsubscribing here stops later picks from reaching a closed form.
        /// </summary>
        private void ModelLines_FormClosing(object sender, FormClosingEventArgs e)
        {
            InterfaceListener.OnPointPicked -= ObleRaListener_OnPointPicked;

            linePoints.Clear();
        }

        /// <summary>
        /// Writes the chain flag as True or False text on the first line and the line type text on
        /// the second, in the order the load expects.
        /// </summary>
        private void WriteIniFileData()
        {
            //옵션1:체인, 옵션2:라인 타입
            var option1 = cbxChain.Checked;
            var option2 = cbLineType.Text;

            File.WriteAllLines(datFilePath, new string[] { $"{option1}", $"{option2}" });
        }

        /// <summary>
        /// Toggling chain mode drops any pending picks so a fresh sequence starts, and updates the
        /// prompt to match the new mode.
        /// </summary>
        private void cbxChain_CheckedChanged(object sender, EventArgs e)
        {
            WriteIniFileData();

            if (cbxChain.Checked)
            {
                tbCommandString.Text = GetString("MODELLINES.LINE_POINT");
            }
            else
            {
                tbCommandString.Text = GetString("MODELLINES.FIRST_POINT");
            }
            linePoints.Clear();
        }

        /// <summary>
        /// Each selection change is saved at once, so the next opening restores it.
        /// </summary>
        private void cbLineType_SelectedIndexChanged(object sender, EventArgs e)
        {
            WriteIniFileData();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            General.HelpBrowser();
        }

        private void btnLineType_Click(object sender, EventArgs e)
        {
            SetLineType();
        }

        /// <summary>
        /// Subclasses act on the Set line type button here; the base does nothing.
        /// </summary>
        protected virtual void SetLineType()
        {

        }
    }
}
