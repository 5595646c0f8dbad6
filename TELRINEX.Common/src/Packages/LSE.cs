using System;
using System.ComponentModel;

namespace TELRINEX.Common.Packages
{
/// <summary>
/// Root of the update server's packages file: one Packages element per application, directly
/// under the LSE root with no wrapper.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[DesignerCategory("code")]
public class LSE {
    
    private LSEPackages[] packagesField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Packages")]
    public LSEPackages[] Packages {
        get {
            return this.packagesField;
        }
        set {
            this.packagesField = value;
        }
    }
}

/// <summary>
/// The newest release of one application: version is "major.minor" and revision its build.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[DesignerCategory("code")]
public class LSEPackages {
    
    private string applicationField;
    
    private decimal versionField;
    
    private int revisionField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string application {
        get {
            return this.applicationField;
        }
        set {
            this.applicationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int revision {
        get {
            return this.revisionField;
        }
        set {
            this.revisionField = value;
        }
    }
}
}
