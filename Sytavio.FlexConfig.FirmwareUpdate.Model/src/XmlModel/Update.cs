/*
 * Holds one manifest Update: the devices it applies to, their image files and their external
 * notices. The lists start empty, so a section missing from the XML leaves an empty list rather
 * than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel
{
    [XmlType("Update")]
    public class Update
    {
        [XmlArray("SupportedDevices")] 
        public List<SupportedDevice> SupportedDevices = new List<SupportedDevice>();

        [XmlArray("UpdateFiles")]
        public List<UpdateFile> UpdateFiles = new List<UpdateFile>();
        
        [XmlArray("ExternalUpdates")]
        public List<ExternalUpdate> ExternalUpdates = new List<ExternalUpdate>();
    }
}
