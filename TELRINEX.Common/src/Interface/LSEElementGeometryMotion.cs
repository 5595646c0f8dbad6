/*
 * Maps a geometry motion element: type, rows and cols attributes, with the motion data as element
 * text.
 */
using TELRINEX.Common.Interface;
using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// rows and cols are bytes, so a value outside 0 to 255 in the XML makes deserialisation fail.
    /// The text body is kept unparsed in Value.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementGeometryMotion
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte rows { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte cols { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
