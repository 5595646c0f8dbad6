/*
 * Maps an element's export options: attributes for format flags, unit, separator, filter, octree
 * size and downsampling, plus optional custom and PDF child elements.
 */
using TELRINEX.Common.Interface;
using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// Each XmlIgnore xxxSpecified flag follows the XmlSerializer convention. Deserialisation sets
    /// it to true only when the matching attribute is present, and serialisation writes that
    /// attribute only when the flag is true. So a missing dxf reads as false with dxfSpecified
    /// false, which differs from dxf="false". custom and PDF have no attribute and map to child
    /// elements of those names. The string attributes have no flag and are written only when
    /// non-null.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementExport
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string extension { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool dxf { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dxfSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unit { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string extra { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool dwg { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dwgSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool dae { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool daeSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool intensity { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool intensitySpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string separator { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string filter { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal octreesize { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool octreesizeSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool color { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool colorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int downsample { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool downsampleSpecified { get; set; }

        /// <remarks/>
        public LSEElementExportCustom custom { get; set; }

        /// <remarks/>
        public LSEElementExportPDF PDF { get; set; }
    }

}
