/*
 * Describes, as plain classes, an XML document read and written with XmlSerializer: an LSE root
 * holding a project, a run of layers, annotation and element lists, sheets and a version
 * attribute. Each layer carries its size, two projection matrices, tile and scan geometry, and a
 * run of tiles that each name a file and four corners. Element geometry gathers points, a group,
 * controls and several optional numeric attributes whose companion Specified flags decide whether
 * they are written. Every property only stores and returns its field, so the XML shape comes
 * entirely from the serialization attributes, and nothing checks ranges or relations between
 * values.
 */
using System;
using System.ComponentModel;

namespace TELRINEX.Common.Interface
{
/// <summary>
/// Serializable allows field-based copying of the object. XmlRoot with an empty namespace makes an
/// LSE instance the document element, named after the class and written without an xmlns
/// declaration. AnonymousType keeps the type out of any schema as a named type. DesignerCategory
/// set to code makes design tools open the class as source instead of in a visual designer.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[DesignerCategory("code")]
public class LSE {
    
    /// <summary>
    /// Written as a Project child element; when the document has none it stays null, so readers of
    /// Project have to allow for that.
    /// </summary>
    private LSEProject projectField;
    
    /// <summary>
    /// Layer uses XmlElement rather than XmlArray, so there is no wrapping list element: each array
    /// entry becomes its own Layer element directly under the root, and two layers appear as two
    /// sibling Layer elements. Null entries are skipped on write because IsNullable is false.
    /// </summary>
    private LSELayer[] layerField;
    
    /// <summary>
    /// Annotation and Elements share the LSEElement type but are kept apart by their wrapper
    /// elements: each is written as a wrapper named after the property, holding one Element child
    /// per entry, with null entries left out.
    /// </summary>
    private LSEElement[] annotationField;
    
    private Sheets sheetsField;
    
    /// <summary>
    /// A wrapper present with no Element children reads back as an empty array, while a missing
    /// wrapper leaves the array null, so code walking this list has to handle both.
    /// </summary>
    private LSEElement[] elementsField;
    
    /// <summary>
    /// decimal holds the version in base ten, so a value such as 1.1 is kept exactly rather than as
    /// a binary approximation; it is written as the version attribute of the root.
    /// </summary>
    private decimal versionField;
    
    /// <remarks/>
    public LSEProject Project {
        get {
            return this.projectField;
        }
        set {
            this.projectField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Layer", IsNullable=false)]
    public LSELayer[] Layer {
        get {
            return this.layerField;
        }
        set {
            this.layerField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("Element", IsNullable=false)]
    public LSEElement[] Annotation {
        get {
            return this.annotationField;
        }
        set {
            this.annotationField = value;
        }
    }
    
    /// <remarks/>
    public Sheets Sheets {
        get {
            return this.sheetsField;
        }
        set {
            this.sheetsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("Element", IsNullable=false)]
    public LSEElement[] Elements {
        get {
            return this.elementsField;
        }
        set {
            this.elementsField = value;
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
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[DesignerCategory("code")]
public class LSELayer {
    
    /// <summary>
    /// The six fields from sizeField to tileField map to child elements of a Layer, and the eight
    /// after them map to attributes, following which properties carry XmlAttribute.
    /// </summary>
    private LSELayerSize sizeField;
    
    private LSELayerProjectionMatrix projectionMatrixField;
    
    /// <summary>
    /// A second, separate projection matrix element next to ProjectionMatrix; nothing in these
    /// classes combines the two or requires either to be present.
    /// </summary>
    private LSELayerAdditionalTileProjectionMatrix additionalTileProjectionMatrixField;
    
    private LSELayerTileGeometry tileGeometryField;
    
    private LSELayerScanGeometry scanGeometryField;
    
    /// <summary>
    /// Like layers under the root, tiles are written as repeated Tile elements directly inside
    /// their Layer with no wrapper, and null entries are dropped on write.
    /// </summary>
    private LSELayerTile[] tileField;
    
    /// <summary>
    /// String attributes such as unit, projection, type, model and background are omitted from the
    /// output when null and come back null when absent.
    /// </summary>
    private string unitField;
    
    private string projectionField;
    
    private string typeField;
    
    /// <summary>
    /// id, amplifying and mix are value types without a Specified flag, so they are always written,
    /// even when zero, and a Layer lacking them reads back with 0.
    /// </summary>
    private int idField;
    
    private double amplifyingField;
    
    private double mixField;
    
    private string modelField;
    
    private string backgroundField;

    /// <remarks/>
    public LSELayerSize Size
    {
        get
        {
            return this.sizeField;
        }
        set
        {
            this.sizeField = value;
        }
    }

    /// <remarks/>
    public LSELayerProjectionMatrix ProjectionMatrix
    {
        get
        {
            return this.projectionMatrixField;
        }
        set
        {
            this.projectionMatrixField = value;
        }
    }

    /// <remarks/>
    public LSELayerAdditionalTileProjectionMatrix AdditionalTileProjectionMatrix
    {
        get
        {
            return this.additionalTileProjectionMatrixField;
        }
        set
        {
            this.additionalTileProjectionMatrixField = value;
        }
    }
    
    /// <remarks/>
    public LSELayerTileGeometry TileGeometry {
        get {
            return this.tileGeometryField;
        }
        set {
            this.tileGeometryField = value;
        }
    }
    
    /// <remarks/>
    public LSELayerScanGeometry ScanGeometry {
        get {
            return this.scanGeometryField;
        }
        set {
            this.scanGeometryField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Tile", IsNullable=false)]
    public LSELayerTile[] Tile {
        get {
            return this.tileField;
        }
        set {
            this.tileField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string unit {
        get {
            return this.unitField;
        }
        set {
            this.unitField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string projection {
        get {
            return this.projectionField;
        }
        set {
            this.projectionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double amplifying {
        get {
            return this.amplifyingField;
        }
        set {
            this.amplifyingField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double mix {
        get {
            return this.mixField;
        }
        set {
            this.mixField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string model {
        get {
            return this.modelField;
        }
        set {
            this.modelField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string background {
        get {
            return this.backgroundField;
        }
        set {
            this.backgroundField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[DesignerCategory("code")]
public class LSELayerTileGeometry {
    
    /// <summary>
    /// The four tile geometry values are plain double attributes stored as given; nothing checks
    /// that minvalue is below maxvalue or that resolution and width are positive.
    /// </summary>
    private double resolutionField;
    
    private double maxvalueField;
    
    private double widthField;
    
    private double minvalueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double resolution {
        get {
            return this.resolutionField;
        }
        set {
            this.resolutionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double maxvalue {
        get {
            return this.maxvalueField;
        }
        set {
            this.maxvalueField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double width {
        get {
            return this.widthField;
        }
        set {
            this.widthField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double minvalue {
        get {
            return this.minvalueField;
        }
        set {
            this.minvalueField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[DesignerCategory("code")]
public class LSELayerScanGeometry {
    
    /// <summary>
    /// high, range and low are independent attributes: range is stored, not derived, so high 10,
    /// low 2 and range 5 are kept exactly as written.
    /// </summary>
    private double highField;
    
    private double rangeField;
    
    private double lowField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double high {
        get {
            return this.highField;
        }
        set {
            this.highField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double range {
        get {
            return this.rangeField;
        }
        set {
            this.rangeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double low {
        get {
            return this.lowField;
        }
        set {
            this.lowField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[DesignerCategory("code")]
public class LSELayerTile {
    
    /// <summary>
    /// FilePath and the four corner fields are child elements while id is an attribute; the corners
    /// are kept as text, so turning them into coordinates happens outside these classes.
    /// </summary>
    private string filePathField;
    
    private string cornerLeftUpperField;
    
    private string cornerLeftBottomField;
    
    private string cornerRightUpperField;
    
    private string cornerRightBottomField;
    
    /// <summary>
    /// Always written, since an int has no absent state here; a Tile without an id attribute reads
    /// back as 0, the same as a tile numbered 0.
    /// </summary>
    private int idField;

    /// <remarks/>
    public string FilePath
    {
        get
        {
            return this.filePathField;
        }
        set
        {
            this.filePathField = value;
        }
    }

    /// <remarks/>
    public string CornerLeftUpper
    {
        get
        {
            return this.cornerLeftUpperField;
        }
        set
        {
            this.cornerLeftUpperField = value;
        }
    }

    /// <remarks/>
    public string CornerLeftBottom
    {
        get
        {
            return this.cornerLeftBottomField;
        }
        set
        {
            this.cornerLeftBottomField = value;
        }
    }

    /// <remarks/>
    public string CornerRightUpper
    {
        get
        {
            return this.cornerRightUpperField;
        }
        set
        {
            this.cornerRightUpperField = value;
        }
    }

    /// <remarks/>
    public string CornerRightBottom
    {
        get
        {
            return this.cornerRightBottomField;
        }
        set
        {
            this.cornerRightBottomField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int id
    {
        get
        {
            return this.idField;
        }
        set
        {
            this.idField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[DesignerCategory("code")]
public class LSEElementGeometry {
    
    /// <summary>
    /// Each Point3d entry is written as its own Point3d element directly inside the geometry, in
    /// array order, with no wrapper.
    /// </summary>
    private LSEElementGeometryPoint3d[] point3dField;
    
    private LSEAnnotationElementGeometryGroup groupField;
    
    private LSEElementGeometryControls controlsField;
    
    private LSEElementGeometryPX pXField;
    
    private LSEElementGeometryNX nXField;
    
    private LSEElementGeometryPY pYField;
    
    private LSEElementGeometryNY nYField;
    
    private LSEElementGeometryPZ pZField;
    
    private LSEElementGeometryNZ nZField;
    
    private LSEElementGeometryMotion motionField;
    
    private LSEElementGeometryShape shapeField;
    
    /// <summary>
    /// Origin3d is a child element holding text rather than numeric attributes, so its format is
    /// fixed by the code that fills it.
    /// </summary>
    private string origin3dField;
    
    /// <summary>
    /// scale, shift, range, resolution, lower and upper each pair a value with a Specified flag, a
    /// pattern XmlSerializer recognizes: the attribute is written only when the flag is true, and
    /// reading sets the flag to true when the attribute is present. For example, setting scale to
    /// 2.5 without setting scaleSpecified writes no scale attribute, and reading that output gives
    /// scale 0 with scaleSpecified false.
    /// </summary>
    private double scaleField;
    
    private bool scaleFieldSpecified;
    
    /// <summary>
    /// With shiftSpecified true a false shift is still written, so the flag, not the value, tells
    /// an absent shift from a false one.
    /// </summary>
    private bool shiftField;
    
    private bool shiftFieldSpecified;
    
    private int rangeField;
    
    private bool rangeFieldSpecified;
    
    /// <summary>
    /// elevationmodel has no flag: as a string, null already means the attribute is left out.
    /// </summary>
    private string elevationmodelField;
    
    /// <summary>
    /// resolution, lower and upper are decimal here, while the layer tile geometry uses double, so
    /// values copied between them need an explicit conversion either way.
    /// </summary>
    private decimal resolutionField;
    
    private bool resolutionFieldSpecified;
    
    /// <summary>
    /// lower and upper have separate flags, so one bound can be written without the other, and
    /// nothing compares them.
    /// </summary>
    private decimal lowerField;
    
    private bool lowerFieldSpecified;
    
    private decimal upperField;
    
    private bool upperFieldSpecified;
    
    private string numberField;
    
    private string interpolationField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Point3d")]
    public LSEElementGeometryPoint3d[] Point3d
    {
        get
        {
            return this.point3dField;
        }
        set
        {
            this.point3dField = value;
        }
    }

    /// <remarks/>
    public LSEAnnotationElementGeometryGroup Group
    {
        get
        {
            return this.groupField;
        }
        set
        {
            this.groupField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryControls Controls
    {
        get
        {
            return this.controlsField;
        }
        set
        {
            this.controlsField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryPX PX
    {
        get
        {
            return this.pXField;
        }
        set
        {
            this.pXField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryNX NX
    {
        get
        {
            return this.nXField;
        }
        set
        {
            this.nXField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryPY PY
    {
        get
        {
            return this.pYField;
        }
        set
        {
            this.pYField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryNY NY
    {
        get
        {
            return this.nYField;
        }
        set
        {
            this.nYField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryPZ PZ
    {
        get
        {
            return this.pZField;
        }
        set
        {
            this.pZField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryNZ NZ
    {
        get
        {
            return this.nZField;
        }
        set
        {
            this.nZField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryMotion Motion
    {
        get
        {
            return this.motionField;
        }
        set
        {
            this.motionField = value;
        }
    }

    /// <remarks/>
    public LSEElementGeometryShape Shape
    {
        get
        {
            return this.shapeField;
        }
        set
        {
            this.shapeField = value;
        }
    }

    /// <remarks/>
    public string Origin3d
    {
        get
        {
            return this.origin3dField;
        }
        set
        {
            this.origin3dField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double scale
    {
        get
        {
            return this.scaleField;
        }
        set
        {
            this.scaleField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool scaleSpecified
    {
        // XmlIgnore keeps the flag itself out of the XML; it only steers whether scale is emitted.
        get
        {
            return this.scaleFieldSpecified;
        }
        set
        {
            this.scaleFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool shift
    {
        get
        {
            return this.shiftField;
        }
        set
        {
            this.shiftField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool shiftSpecified
    {
        get
        {
            return this.shiftFieldSpecified;
        }
        set
        {
            this.shiftFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int range
    {
        get
        {
            return this.rangeField;
        }
        set
        {
            this.rangeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool rangeSpecified
    {
        get
        {
            return this.rangeFieldSpecified;
        }
        set
        {
            this.rangeFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string elevationmodel
    {
        get
        {
            return this.elevationmodelField;
        }
        set
        {
            this.elevationmodelField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal resolution
    {
        get
        {
            return this.resolutionField;
        }
        set
        {
            this.resolutionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool resolutionSpecified
    {
        get
        {
            return this.resolutionFieldSpecified;
        }
        set
        {
            this.resolutionFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal lower
    {
        get
        {
            return this.lowerField;
        }
        set
        {
            this.lowerField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool lowerSpecified
    {
        get
        {
            return this.lowerFieldSpecified;
        }
        set
        {
            this.lowerFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal upper
    {
        get
        {
            return this.upperField;
        }
        set
        {
            this.upperField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool upperSpecified
    {
        get
        {
            return this.upperFieldSpecified;
        }
        set
        {
            this.upperFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public string number
    {
        // number and the interpolation property below carry XmlIgnore, so they are never read from
        // or written to the XML; they hold only what code assigns, and a serialize and deserialize
        // round trip leaves them null.
        get
        {
            return this.numberField;
        }
        set
        {
            this.numberField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public string interpolation
    {
        get
        {
            return this.interpolationField;
        }
        set
        {
            this.interpolationField = value;
        }
    }
}
}
