/*
 * Describes the XML layout of a statistics file for XmlSerializer. Statistics is the root: it
 * holds the Elements and System children and the version and app attributes. StatisticsSystem
 * carries the licence serial, the languages and the counters for opened and created projects. Each
 * class with a single count field maps an element whose only content is an integer count
 * attribute, one per counted kind such as wall, door, window or section. The classes hold no
 * logic: a serializer fills them when reading and writes them back in the same shape, and for the
 * properties shown here the element names come from the property names.
 */
using System;

namespace TELRINEX.Common.Statistic
{
/// <summary>
/// Root of a monthly statistics file; version and app are attributes of the Statistics element.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class Statistics {
    
    /// <summary>
    /// Null when the file has no Elements child. XmlSerializer leaves it unset when reading and
    /// omits the element when writing, so callers must check it before reading any count.
    /// </summary>
    private StatisticsElements elementsField;
    
    /// <summary>
    /// Follows the same null rule as Elements: a file without a System child leaves this null.
    /// </summary>
    private StatisticsSystem systemField;
    
    /// <summary>
    /// Kept as text, so a value such as "3.4" is written back exactly as it was read, with no
    /// number parsing or culture involved.
    /// </summary>
    private string versionField;
    
    /// <summary>
    /// Null when the attribute is missing, and a null string attribute is left out on writing.
    /// </summary>
    private string appField;
    
    /// <remarks/>
    public StatisticsElements Elements {
        get {
            return this.elementsField;
        }
        set {
            this.elementsField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsSystem System {
        // Inside this class the simple name System resolves to this property in expressions, so
        // code added here that needs the System namespace must write global::System. The attribute
        // lines still compile because attribute names look up only types and namespaces.
        get {
            return this.systemField;
        }
        set {
            this.systemField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string app {
        get {
            return this.appField;
        }
        set {
            this.appField = value;
        }
    }
}

/// <summary>
/// Licence serial and languages are text elements; the two project counters carry count.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsSystem {
    
    /// <summary>
    /// Read from a plain text element. It is null when the element is absent and is then not
    /// written.
    /// </summary>
    private string licenseSerialField;
    
    private string languagesField;
    
    /// <summary>
    /// Null if ProjectsOpened is missing. Its number comes from the child's count attribute, not
    /// from the element's text.
    /// </summary>
    private StatisticsSystemProjectsOpened projectsOpenedField;
    
    private StatisticsSystemProjectsCreated projectsCreatedField;
    
    /// <remarks/>
    public string LicenseSerial {
        get {
            return this.licenseSerialField;
        }
        set {
            this.licenseSerialField = value;
        }
    }
    
    /// <remarks/>
    public string Languages {
        get {
            return this.languagesField;
        }
        set {
            this.languagesField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsSystemProjectsOpened ProjectsOpened {
        get {
            return this.projectsOpenedField;
        }
        set {
            this.projectsOpenedField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsSystemProjectsCreated ProjectsCreated {
        get {
            return this.projectsCreatedField;
        }
        set {
            this.projectsCreatedField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsSystemProjectsOpened {
    
    /// <summary>
    /// XmlSerializer writes this attribute on every output, count="0" included, and a file without
    /// the attribute reads back as 0, so a missing counter and a zero counter look the same.
    /// </summary>
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsSystemProjectsCreated {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsLevels {
    
    /// <summary>
    /// A count outside the int range, or any text that is not an integer, makes XmlSerializer throw
    /// while reading the whole file rather than skipping this one counter.
    /// </summary>
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsLayout {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsSection {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsCloudExport {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsBeam {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsDoor {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsWall_Openning {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsMarker {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsWall {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsWindow {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsSquare_column {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsRound_column {
    
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElementsModelLine {
    
    /// <summary>
    /// Like the other counters, this is a plain int with no range check, so a negative value in the
    /// file is accepted as it is.
    /// </summary>
    private int countField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
        }
    }
}
}
