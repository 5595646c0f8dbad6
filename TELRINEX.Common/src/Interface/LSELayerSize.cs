using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// Size of a layer; none of its content is read here.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSELayerSize
    {
    }

    /// <summary>
    /// Projection matrix of a layer; none of its content is read here.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSELayerProjectionMatrix
    {
    }

    /// <summary>
    /// Projection matrix of additional tiles; none of its content is read here.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSELayerAdditionalTileProjectionMatrix
    {
    }
}
