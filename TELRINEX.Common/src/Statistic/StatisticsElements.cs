/*
 * Holds one usage counter object for each tracked kind of model item, thirteen in all, and sits in
 * a statistics record as its Elements element. Each property only stores and returns its field.
 * StatisticsHelper creates all thirteen counters for a new month and writes each one's count value
 * out by hand.
 */
using System;

namespace TELRINEX.Common.Statistic
{
/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticsElements {
    
    /// <summary>
    /// A new StatisticsElements leaves every counter null; InitDefault in StatisticsHelper fills
    /// them all, and GetXml reads count on each, so an instance built any other way needs all
    /// thirteen set before it is saved, or Save throws and only logs the error.
    /// </summary>
    private StatisticsElementsLevels levelsField;
    
    private StatisticsElementsLayout layoutField;
    
    private StatisticsElementsSection sectionField;
    
    private StatisticsElementsCloudExport cloudExportField;
    
    private StatisticsElementsBeam beamField;
    
    private StatisticsElementsDoor doorField;
    
    /// <summary>
    /// The property name is also the XML element name, both for the deserializer and in the text
    /// GetXml writes, so renaming this or any other property changes the file format, and saved
    /// files would no longer fill that counter.
    /// </summary>
    private StatisticsElementsWall_Openning wall_OpenningField;
    
    private StatisticsElementsMarker markerField;
    
    private StatisticsElementsWall wallField;
    
    private StatisticsElementsWindow windowField;
    
    private StatisticsElementsSquare_column square_columnField;
    
    private StatisticsElementsRound_column round_columnField;

    /// <summary>
    /// Adding a counter takes a field and property here, an allocation in InitDefault and a line in
    /// GetXml; without all three it is missing from new files or never saved.
    /// </summary>
    private StatisticsElementsModelLine modelLineField;

    /// <remarks/>
    public StatisticsElementsLevels Levels {
        get {
            return this.levelsField;
        }
        set {
            this.levelsField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsLayout Layout {
        get {
            return this.layoutField;
        }
        set {
            this.layoutField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsSection Section {
        get {
            return this.sectionField;
        }
        set {
            this.sectionField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsCloudExport CloudExport {
        get {
            return this.cloudExportField;
        }
        set {
            this.cloudExportField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsBeam Beam {
        get {
            return this.beamField;
        }
        set {
            this.beamField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsDoor Door {
        get {
            return this.doorField;
        }
        set {
            this.doorField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsWall_Openning Wall_Openning {
        get {
            return this.wall_OpenningField;
        }
        set {
            this.wall_OpenningField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsMarker Marker {
        get {
            return this.markerField;
        }
        set {
            this.markerField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsWall Wall {
        get {
            return this.wallField;
        }
        set {
            this.wallField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsWindow Window {
        get {
            return this.windowField;
        }
        set {
            this.windowField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsSquare_column Square_column {
        get {
            return this.square_columnField;
        }
        set {
            this.square_columnField = value;
        }
    }
    
    /// <remarks/>
    public StatisticsElementsRound_column Round_column {
        get {
            return this.round_columnField;
        }
        set {
            this.round_columnField = value;
        }
    }

    /// <remarks/>
    public StatisticsElementsModelLine ModelLine
    {
        // A loaded file with no ModelLine element leaves this null, which makes a later Save of
        // that object fail in GetXml.
        get
        {
            return this.modelLineField;
        }
        set
        {
            this.modelLineField = value;
        }
    }
}
}
