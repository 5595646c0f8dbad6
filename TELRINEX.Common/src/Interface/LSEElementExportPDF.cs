/*
 * Maps PDF export options: the scaler, grid and background attributes plus a FilePath child
 * element.
 */
using TELRINEX.Common.Interface;
using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// scaler must be an XML boolean. FilePath has no XML attribute, so it maps to a child element
    /// named FilePath and stays null when that element is absent.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementExportPDF
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool scaler { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string grid { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string background { get; set; }

        /// <remarks/>
        public LSEProjectFilePath FilePath { get; set; }
    }
}
