/*
 * Wraps one FlexRay frame taken from a native stream packet. The constructor lets the base class
 * handle the common packet part, reinterprets the packet as a FlexRay message, and copies its
 * header fields and payload words. ToString appends the FlexRay fields and a hex dump of the
 * payload to the base description.
 */
using System;
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
    public class FlexRayStreamPacket : StreamPacket
    {
        #region Constructor

        internal FlexRayStreamPacket(NativeDatatypes.COM_StreamPacket comStreamPacket) : base(comStreamPacket)
        {
            var m = NativeDatatypes.ConvertToMessage<NativeDatatypes.COM_FlexRayMessage>(comStreamPacket);
            Id = m.ID;
            CycleCount = m.CycleCount;
            Status = m.Status;
            PayloadLength = m.PayloadLength;
            // Data holds PayloadLength 16-bit words, so only that many entries of the native array
            // are copied and any beyond them are ignored.
            Data = new UInt16[m.PayloadLength];
            for (int i = 0; i < m.PayloadLength; i++)
            {
                Data[i] = m.Data[i];
            }
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{1}{0}ID: {2} CycleCount: {3} Status: {4} PayloadLength: {5}{0}Data Hex: {6}",
                System.Environment.NewLine,
                base.ToString(),
                Id,
                CycleCount,
                Status,
                PayloadLength,
                ToX4());
        }

        /// <summary>
        /// Each word becomes four uppercase hex digits and a space, so 0x1A gives "001A ". An empty
        /// payload yields an empty string.
        /// </summary>
        string ToX4()
        {
            var ret = new System.Text.StringBuilder();
            foreach (var item in Data)
            {
                ret.Append(item.ToString("X4")+" ");
            }
            return ret.ToString();
        }


        #endregion


        #region Parameter

        public byte CycleCount { get; private set; }

        public UInt16[] Data { get; private set; }

        public UInt16 Id { get; private set; }

        public byte PayloadLength { get; private set; }

        public UInt16 Status { get; private set; }

        #endregion


    }
}
