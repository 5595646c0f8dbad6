/*
 * Groups LSEElement objects under a type string in observable collections, so bound views update
 * when elements or groups are added or removed.
 */
using System;
using System.Collections.ObjectModel;

namespace TELRINEX.Common.Interface
{
    public class ObleRaItem
    {
        public string Type { get; set; }
        public ObservableCollection<LSEElement> Elements { get; set; }

        public ObleRaItem()
        {
            Elements = new ObservableCollection<LSEElement>();
        }
    }

    public class ObleRaItems : ObservableCollection<ObleRaItem>
    {
        public ObleRaItems()
        {
        }
    }
}
