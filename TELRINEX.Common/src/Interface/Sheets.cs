using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// Sheets of a file from version 3.4 on; each Sheet holds its tiles as repeated Tile elements,
    /// in the same form as a Layer's tiles.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Sheets
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Sheet")]
        public SheetsSheet[] Sheet { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SheetsSheet
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Tile")]
        public LSELayerTile[] Tile { get; set; }
    }
}
