/*
 * XML round-trip helpers built on XmlSerializer. Deserialize swallows and logs any failure and
 * returns null. Serialize writes indented XML with no xsi/xsd namespace declarations through a
 * Utf8StringWriter.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using TELRINEX.Common.Logs;

namespace TELRINEX.Common.Clss
{
    public static class Serializer
    {
        public static T Deserialize<T>(string input) where T : class
        {
            try
            {
                // Any exception, including malformed XML, a root element that does not fit T, or a
                // null input rejected by StringReader, ends in the catch. Callers must therefore
                // handle a null result.
                XmlSerializer ser = new XmlSerializer(typeof(T));
                using (StringReader sr = new StringReader(input))
                {
                    return (T)ser.Deserialize(sr);
                }
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex);
                return null;
            }
        }

        public static string Serialize<T>(T ObjectToSerialize, bool omitXmlDeclare = false)
        {
            var xmlWriterSettings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = omitXmlDeclare
            };
            // Uses the runtime type rather than T, so a derived object keeps its own members. A
            // null argument throws here, and Serialize has no catch.
            var xmlSerializer = new XmlSerializer(ObjectToSerialize.GetType());
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding the
            // xmlns:xsi and xmlns:xsd attributes to the root.
            ns.Add("", "");
            using (var textWriter = new Utf8StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(textWriter, xmlWriterSettings))
                {
                    xmlSerializer.Serialize(xmlWriter, ObjectToSerialize, ns);
                    return textWriter.ToString();
                }
            }
        }
    }
}
