/*
 * Maps a SupportedDevice manifest element; its Type and Revision text must equal the query strings
 * exactly for the device to match.
 */
using System.Xml.Serialization;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel
{
    [XmlType("SupportedDevice")]
    public class SupportedDevice
    {
        [XmlElement("Type")]
        public string Type { get; set;}
        
        [XmlElement("Revision")]
        public string Revision { get; set;}
    }
}
