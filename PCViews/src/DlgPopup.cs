using System;
using System.Drawing;
using System.Windows.Forms;

namespace PCViews
{
    /// <summary>
    /// Small message window with an icon that closes itself after a given time
    /// </summary>
    public partial class DlgPopup : Form
    {
        /// <summary>
        /// Warning icon
        /// </summary>
        public const int ICON_WARNING = 0;
        /// <summary>
        /// Error icon
        /// </summary>
        public const int ICON_ERROR = 1;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DlgPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the popup without waiting for it; it closes itself after milliseconds.
        /// </summary>
        /// <param name="icon">ICON_WARNING or ICON_ERROR</param>
        /// <param name="message">text of the popup</param>
        /// <param name="milliseconds">time until the popup closes</param>
        public static void ShowPopup(int icon, string message, int milliseconds)
        {
            DlgPopup d = new DlgPopup();
            d.pbIcon.Image = (icon == ICON_ERROR ? SystemIcons.Error : SystemIcons.Warning).ToBitmap();
            d.lbMessage.Text = message;
            d.closeTimer.Interval = milliseconds;
            d.closeTimer.Start();
            // Show, not ShowDialog, so the caller goes on at once
            d.Show();
        }

        /// <summary>
        /// Time is up: close the popup
        /// </summary>
        private void closeTimer_Tick(object sender, EventArgs e)
        {
            closeTimer.Stop();
            Close();
        }
    }
}
