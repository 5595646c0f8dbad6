using System.IO;
using System.Text;

namespace TELRINEX.Common.Clss
{
    /// <summary>
    /// StringWriter that reports UTF-8, so an XmlWriter over it declares encoding="utf-8".
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }
    }
}
