/*
 * Root of UpdateInfo.xml: a package Version element, plus the Updates list that every per-device
 * lookup searches in order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel
{
    [XmlType("UpdateInfo")]
    public class UpdateInfo
    {
        [XmlElement("Version")]
        public string Version { get; set; }

        [XmlArray("Updates")]
        public List<Update> Updates = new List<Update>();
    }
}
