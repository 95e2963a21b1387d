/*
 * Pairs a channel number with the application type assigned to it, forming one entry of a channel
 * application change list, and prints it as a single line.
 */
using System;
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
    public class RbsChannelAppType
    {
        public byte ChannelNr { get; set; }
        public AppType AppType { get; set; }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture,
                "Channel Number: {0}; App Type: {1}", ChannelNr, this.AppType);
        }
    }
}
