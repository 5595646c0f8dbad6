// The ZWCAD stand-in: the drawing window and palette sets. WPF types stay out of the fields so the classes load under Mono.
using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ZwSoft.ZwCAD.Windows
{
    public enum DockSides { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8 }
    public enum PaletteSetTitleBarLocation { Left = 0, Right = 1 }

    [Flags]
    public enum PaletteSetStyles { ShowPropertiesMenu = 2, ShowAutoHideButton = 4, ShowCloseButton = 8, NameEditable = 16, Snappable = 32 }

    public class Window
    {
        readonly Document document;
        internal Window(Document document) { this.document = document; }

        /// <summary>Gives this drawing's view the focus: its document becomes the active one.</summary>
        public void Focus() => Application.DocumentManager.MdiActiveDocument = document;
    }

    public class PaletteSet
    {
        readonly List<object> visuals = new List<object>();
        readonly string name;
        readonly Guid id;
        public bool Visible { get; set; }
        public DockSides Dock { get; set; }
        public PaletteSetTitleBarLocation TitleBarLocation { get; set; }
        public PaletteSetStyles Style { get; set; }
        public string Text { get; set; }
        public PaletteSet(string name, Guid id) { this.name = name; this.id = id; }
        public void AddVisual(string name, System.Windows.Media.Visual control) => visuals.Add(control);
    }
}
