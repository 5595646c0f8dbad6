using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// One element of the exchange file. type, name, uuid, time, flags and cadlayer are attributes;
    /// Point3d (the point as "x y z" text, used before version 3.4), Geometry, Process and Export are
    /// child elements and stay null when the file omits them.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElement
    {
        /// <remarks/>
        public string Point3d { get; set; }

        /// <remarks/>
        public LSEElementGeometry Geometry { get; set; }

        /// <remarks/>
        public LSEElementProcess Process { get; set; }

        /// <remarks/>
        public LSEElementExport Export { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uuid { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string time { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string flags { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cadlayer { get; set; }
    }

    /// <summary>
    /// Processing state of an element; only a status of "done" lets the element through. Up to
    /// version 3.3 the result file is FilePath, from 3.4 on the first FilePath of References.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementProcess
    {
        /// <remarks/>
        public LSEProjectFilePath FilePath { get; set; }

        /// <remarks/>
        public LSEElementProcessReferences References { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string status { get; set; }
    }

    /// <summary>
    /// Files an element refers to, as repeated FilePath elements inside References.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementProcessReferences
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FilePath")]
        public LSEProjectFilePath[] FilePath { get; set; }
    }
}
