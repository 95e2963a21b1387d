/*
 * Collects channel descriptions in insertion order. It prints them as a count followed by one
 * separated block per channel, using each ChannelInfo's own ToString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class RbsChannelConfig
    {
        private readonly IList<ChannelInfo> channelInfos = new List<ChannelInfo>();
        /// <summary>
        /// The list is exposed as an IEnumerable view of the same list, so the public surface
        /// offers no way to add entries other than AddChannelInfo with its null check.
        /// </summary>
        public IEnumerable<ChannelInfo> ChannelInfos { get { return channelInfos; } }

        public void AddChannelInfo(ChannelInfo channelInfo)
        {
            if (channelInfo == null)
            {
                throw new ArgumentNullException("ChannelInfo");
            }
            this.channelInfos.Add(channelInfo);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture,
                "Number of Channel configurations: {0}", this.channelInfos.Count));
            foreach (var item in this.channelInfos)
            {
                sb.AppendLine("-----------------------------------------------------------");
                sb.AppendLine(item.ToString());
            }
            return sb.ToString();
        }
    }
}
