// The ZWCAD stand-in: the ribbon. Its WPF-typed members keep their values in object fields, so the classes load under Mono.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace ZwSoft.Windows
{
    public enum RibbonItemSize { Standard = 0, Large = 1 }

    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; internal set; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public RibbonTab ActiveTab { get; set; }
        public RibbonTab FindTab(string id) => Tabs.FirstOrDefault(t => t.Id == id);
    }

    public class RibbonTab
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
        public RibbonPanel FindPanel(string id) => Panels.FirstOrDefault(p => p.Source?.Id == id);
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonItem : INotifyPropertyChanged
    {
        object orientation, largeImage;
        string text;
        public event PropertyChangedEventHandler PropertyChanged;
        public string Id { get; set; }
        /// <summary>
        /// Only Text raises PropertyChanged in this stub; the library's ribbon items raise it when
        /// their other properties change as well.
        /// </summary>
        public string Text { get => text; set { text = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text))); } }
        public bool IsEnabled { get; set; } = true;
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public bool IsToolTipEnabled { get; set; }
        public RibbonItemSize Size { get; set; }
        public System.Windows.Controls.Orientation Orientation { get => (System.Windows.Controls.Orientation)orientation; set => orientation = value; }
        public System.Windows.Media.ImageSource LargeImage { get => (System.Windows.Media.ImageSource)largeImage; set => largeImage = value; }
    }

    public class RibbonButton : RibbonItem
    {
        public object CommandParameter { get; set; }
        object commandHandler;
        public ICommand CommandHandler { get => (ICommand)commandHandler; set => commandHandler = value; }
    }

    public class RibbonToggleButton : RibbonButton { }

    public class RibbonSplitButton : RibbonButton
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }
}
