/*
 * FlexRay channel configuration carrying a list of CHI directives, which CreatePackets splits into
 * packets of at most 102 directives. Each packet encodes as a 4-byte header (count, CF, CS,
 * padding) followed by each directive's bytes in insertion order. CF is set on every packet except
 * the last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ChannelConfigurationFlexRay : ChannelConfiguration
    {
        public const int MaxNumberOfCHIDirectivesPerPacket = 102;

        private readonly List<CHIDirective> chiDirectives = new List<CHIDirective>();

        public bool CF { get; set; }
        public bool CS { get; set; }

        public IEnumerable<CHIDirective> ChiDirectives => chiDirectives;
        /// <summary>
        /// Convert.ToByte throws OverflowException above 255 directives. AddCHIDirective sets no
        /// limit, so packets built by hand must stay at or below that.
        /// </summary>
        public byte Count => Convert.ToByte(chiDirectives.Count);

        public static IEnumerable<ChannelConfigurationFlexRay> CreatePackets(IEnumerable<CHIDirective> chiDirectives, byte channelId, bool ColdStart)
        {
            var packets = new List<ChannelConfigurationFlexRay>();
            var i = 0;
            foreach (var chiDirective in chiDirectives)
            {
                // A new packet starts at each multiple of 102, and the previous packet first gets
                // CF = true. Example: 250 directives give packets of 102, 102 and 46 with CF true,
                // true, false. Empty input gives no packets.
                if (i % MaxNumberOfCHIDirectivesPerPacket == 0)
                {
                    if (packets.Any())
                    {
                        packets.Last().CF = true;
                    }

                    packets.Add(
                        new ChannelConfigurationFlexRay
                        {
                            BusType = BusTypes.FlexRay,
                            ChannelId = channelId,
                            CS = ColdStart
                        });
                }
                packets.Last().AddCHIDirective(chiDirective);
                i++;
            }
            return packets;
        }

        public void AddCHIDirective(CHIDirective chiDirective)
        {
            chiDirectives.Add(chiDirective);
        }

        public override byte[] ToByteArray()
        {
            // BitConverter writes each bool as one byte (1 or 0), and new byte[1] adds one zero
            // byte, giving a 4-byte header before the directives.
            var bytes = new byte[] { Count }.Concat(BitConverter.GetBytes(CF)).Concat(BitConverter.GetBytes(CS)).Concat(new byte[1]).ToArray();
            return chiDirectives.Aggregate(bytes, (current, chiDirective) => current.Concat(chiDirective.ToByteArray()).ToArray());
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder(base.ToString());
            stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "Count: {0} CF: {1}", Count, CF));
            var counter = 0;
            foreach (var chiDirective in chiDirectives)
            {
                stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "[{0}] Opcode: {1} Address: {2} Value: {3}", counter, chiDirective.Opcode, chiDirective.Address, chiDirective.Value));
                counter++;
            }

            return stringBuilder.ToString();
        }
    }
}
