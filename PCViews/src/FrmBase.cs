using System.Windows.Forms;

namespace PCViews
{
    /// <summary>
    /// Base form of the FrmBase* dialogs
    /// </summary>
    public class FrmBase : Form
    {
    }
}
