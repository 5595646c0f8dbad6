/*
 * Defines XmlSerializer mappings for a named geometry group in an LSE annotation. The group holds
 * repeated Line and Curve children, each identified by a uuid attribute. Lines carry the two uint
 * attributes pref1 and pref2, while curves carry curvetype and controls attributes plus their data
 * as element text.
 */
using TELRINEX.Common.Interface;
using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// XmlElement on the arrays maps them to repeated Line and Curve elements placed directly
    /// inside the group, with no wrapper element around them.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEAnnotationElementGeometryGroup
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Line")]
        public LSEAnnotationElementGeometryGroupLine[] Line { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Curve")]
        public LSEAnnotationElementGeometryGroupCurve[] Curve { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }

    /// <summary>
    /// pref1 and pref2 are uint, so a negative or non-numeric value in the XML makes
    /// deserialisation fail.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEAnnotationElementGeometryGroupLine
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint pref1 { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uuid { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint pref2 { get; set; }


    }

    /// <summary>
    /// Value takes the element's text content through XmlText, while curvetype, uuid and controls
    /// come from attributes.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEAnnotationElementGeometryGroupCurve
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string curvetype { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uuid { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string controls { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
