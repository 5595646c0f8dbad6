using System;
namespace TELRINEX.Common.Interface
{
    /// <summary>
    /// Custom export options; none of its content is read here.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LSEElementExportCustom
    {
    }
}
