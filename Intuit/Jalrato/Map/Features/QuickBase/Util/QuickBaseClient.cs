using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Intuit.Jalrato.Map.Features.QuickBase.Util
{
    /// <summary>
    /// The conversions the request classes share.
    /// </summary>
    public sealed class QuickBaseClient
    {
        private QuickBaseClient()
        {
        }

        /// <summary>
        /// Null stays null, so no element text is written; a flag is sent as "1" or "0"; anything
        /// else is its invariant-culture string.
        /// </summary>
        public static string ConvertDotNetObjectToQuickBaseString(object value)
        {
            if (value == null)
                return null;

            if (value is bool)
                return ((bool)value) ? "1" : "0";

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }   // end ConvertDotNetObjectToQuickBaseString(object)

        /// <summary>
        /// Serializes a request under its qdbapi root, without the xsi and xsd namespace
        /// declarations; omitDeclaration leaves out the xml declaration.
        /// </summary>
        public static string ConvertObjectToXml(object request, bool omitDeclaration)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = omitDeclaration;

            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings);
            new XmlSerializer(request.GetType()).Serialize(xmlWriter, request, namespaces);
            xmlWriter.Close();

            return stringWriter.ToString();
        }   // end ConvertObjectToXml(object, bool)
    }   // end QuickBaseClient
}
