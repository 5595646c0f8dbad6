namespace ELNERIO.Views
{
    /// <summary>
    /// The base dialog holds the whole plane choice; the plug-in only names it.
    /// </summary>
    public class PlaneSelection : PCViews.FrmBasePlaneSelection
    {
    }
}
