/*
 * Maps an element's contrast settings, which are read entirely from attributes of one XML element.
 */
using TELRINEX.Common.Interface;
using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// intensity and color must be whole numbers and indexing must be an XML boolean such as "true"
    /// or "1"; any other text makes deserialisation fail. background is taken as a plain string.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementContrast
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int intensity { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool indexing { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string background { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int color { get; set; }
    }
}
