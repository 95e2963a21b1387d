/*
 * Describes one image: the Cmd attribute selects the image kind, the element text is its path
 * inside the archive, and the Version attribute must parse as System.Version.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel
{
    public class UpdateFile
    {
        [XmlAttribute("Cmd")]
        public string Command { get; set; }

        [XmlText]
        public string FilePath { get; set; }

        [XmlAttribute("Version")]
        public string Version { get; set; }
    }
}
