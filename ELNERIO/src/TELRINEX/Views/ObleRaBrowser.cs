/*
 * Shows elements received from the interface listener in a tree grouped by type, with details of
 * the selected element and context actions to insert, delete or reveal its file. Incoming elements
 * are merged on the control's thread. A new type gets a new group, and an element whose uuid is
 * already known replaces its earlier entry. Every instance binds the same static list, so all
 * panels show the same groups and a delete in one panel removes the element from all of them.
 * Insert and delete both pass the element to ObleRaCommandProcessor.
 */
using ELNERIO.Clss._4CAD;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TELRINEX.Views
{
    /// <summary>
    /// Lógica de interacción para ObleRaBrowser.xaml
    /// </summary>
    public partial class ObleRaBrowser : UserControl
    {
        /// <summary>
        /// Created on the first construction and reused by later instances, so the list outlives
        /// any single panel.
        /// </summary>
        private static ObleRaItems obleRaItems = null;
        internal static readonly Guid guid = new Guid("{FA0C04E6-F9E7-413A-9D33-CFE32622E7B8}");
        public ObleRaBrowser()
        {
            this.InitializeComponent();
            obleRaItems = obleRaItems ?? new ObleRaItems();
            // One shared list backs every instance of this panel; a new instance shows it too.
            this.tvPoinCab.ItemsSource = obleRaItems;

            // Each constructed instance subscribes again, so with several panels the merge runs
            // once per panel against the same list; the uuid check below keeps these runs from
            // adding duplicates.
            InterfaceListener.OnNewElement += InterfaceListener_OnNewElement;
        }

        void InterfaceListener_OnNewElement(LSEElement obj)
        {
            // Elements arriving while the license is invalid are dropped, not queued.
            if (!TELRINEX.LicenseValidator.IsValid)
                return;

            // Invoke runs the merge on this control's thread, which owns the bound list, and
            // blocks the caller until it finishes.
            Dispatcher.Invoke(() =>
            {
                Console.Beep(500, 500);

                // Groups match by type ignoring case, so "Pipe" and "pipe" share one group;
                // because a group is added only when none matches, SingleOrDefault finds the one
                // group or null.
                var Item = obleRaItems.Where(item => item.Type.Equals(obj.type, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();
                if (Item is null)
                {
                    Item = new ObleRaItem() { Type = obj.type };
                    obleRaItems.Add(Item);
                }

                bool found = false;
                // Replacing by index keeps the entry's position in the tree; an element with a new
                // uuid is appended at the end.
                for (int i = 0; i < Item.Elements.Count; i++)
                {
                    if (Item.Elements[i].uuid == obj.uuid)
                    {
                        Item.Elements[i] = obj;
                        found = true; break;
                    }
                }

                if (!found) Item.Elements.Add(obj);

            });
        }

        private void DelMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show(
                "Are you sure you want to delete this element?",
                "ObleRa " + PluginInfo.plugin,
                MessageBoxButton.YesNo);

            if (result == MessageBoxResult.No)
                return;

            LSEElement _LseElement;
            if (e.Source is MenuItem)
            {
                // The command parameter carries the element from either a context menu item or an
                // inline button.
                _LseElement = ((e.Source as MenuItem).CommandParameter as LSEElement);
            }
            else
            {
                _LseElement = ((e.Source as Button).CommandParameter as LSEElement);
            }

            // Finds the element's group using the same case-insensitive type rule that was used
            // when it was added.
            var Item = obleRaItems.Where(item => item.Type.Equals(_LseElement.type, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();
            Item.Elements.Remove(_LseElement);
            // Empty groups are removed so the tree shows no childless type nodes.
            if (Item.Elements.Count == 0) obleRaItems.Remove(Item);
            // The element leaves the list before it is handed on for deletion.
            ObleRaCommandProcessor.Delete(_LseElement);
        }

        private void InsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            LSEElement LseElement;
            if (e.Source is MenuItem)
            {
                LseElement = ((e.Source as MenuItem).CommandParameter as LSEElement);
            }
            else
            {
                LseElement = ((e.Source as Button).CommandParameter as LSEElement);
            }
            ObleRaCommandProcessor.Insert(LseElement);
        }

        private void TvPoinCab_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.lbInfo.Items.Clear();

            // Only element nodes show details; selecting a type group leaves the info list empty
            // after the clear above.
            if (e.NewValue is LSEElement elem)
            {

                this.lbInfo.Items.Add($"type: {elem.type}");
                this.lbInfo.Items.Add($"uuid: {elem.uuid}");
                this.lbInfo.Items.Add($"time: {elem.time.ToString()}");
                this.lbInfo.Items.Add($"flags: {elem.flags}");
                this.lbInfo.Items.Add($"cadlayer: {elem.cadlayer}");

            }
        }

        private void ShowFolder_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = e.Source as MenuItem;
            LSEElement LseElement = menuItem.CommandParameter as LSEElement;
            string filePath;
            // Interface versions above 3.3 give the path as the first process reference, while
            // older ones give it directly on the process. For example, version 3.4 reads
            // FilePath[0], and exactly 3.3 uses the older field.
            filePath = InterfaceListener.LSE_VERSION > 3.3m ? LseElement.Process.References.FilePath[0].Value : LseElement.Process.FilePath.Value;
            filePath = Path.GetFullPath(filePath);
            // With /select, explorer opens the containing folder with the file highlighted. The
            // quotes keep a path with spaces together, and the using disposes the returned process
            // object.
            using (Process.Start("explorer.exe", $"/select, \"{filePath}\"")) { }
        }

    }
}
