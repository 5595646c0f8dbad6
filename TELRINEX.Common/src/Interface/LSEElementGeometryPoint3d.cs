using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// One point of a geometry: the point itself is the text "x y z"; id (referenced by pref1 and
    /// pref2 of a group line), u and v are attributes.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementGeometryPoint3d
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint id { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string u { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string v { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <summary>
    /// Outline of an element as repeated Point3d elements; a picked point is its first Point3d.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementGeometryShape
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Point3d")]
        public LSEElementGeometryPoint3d[] Point3d { get; set; }
    }

    /// <summary>
    /// Control points of a section or layout as repeated Point3d elements.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementGeometryControls
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Point3d")]
        public LSEElementGeometryPoint3d[] Point3d { get; set; }
    }
}
