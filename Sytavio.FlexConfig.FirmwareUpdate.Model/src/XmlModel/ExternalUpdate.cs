/*
 * Holds one external update notice from the manifest: the message and URL come from child
 * elements, and the version from an attribute.
 */
using System.Xml.Serialization;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel
{
    public class ExternalUpdate
    {
        [XmlElement("Message")]
        public string Message { get; set; }
        
        [XmlElement("Url")]
        public string Url { get; set; }

        [XmlAttribute("Version")]
        public string Version;
    }
}
