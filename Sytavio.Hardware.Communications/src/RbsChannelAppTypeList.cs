/*
 * Keeps an ordered list of channel application type changes, filled either from a native change
 * record or through AddAppChange. It converts the list back into the native record using a fixed
 * 255-slot array. ToString prints the count followed by one separated block per entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class RbsChannelAppTypeList
    {
        private readonly List<RbsChannelAppType> appList;

        /// <summary>
        /// Reads exactly ChangeCount entries and casts each raw byte to AppType without checking
        /// that it names a defined value.
        /// </summary>
        internal RbsChannelAppTypeList(COM_ChannelAppTypes changes)
        {
            appList = new List<RbsChannelAppType>(changes.ChangeCount);
            for (int i = 0; i < changes.ChangeCount; i++)
            {
                appList.Add(new RbsChannelAppType()
                {
                    ChannelNr = changes.ChannelAppTypes[i].ChannelNr,
                    AppType = (AppType)changes.ChannelAppTypes[i].AppType,
                });
            }
        }

        public RbsChannelAppTypeList()
        {
            appList = new List<RbsChannelAppType>();
        }

        /// <summary>
        /// Returns the internal list itself, so changes made through it show up in the native
        /// conversion.
        /// </summary>
        public List<RbsChannelAppType> RbsChannelAppTypes
        {
            get { return appList; }
        }

        public void AddAppChange(byte channelNr, byte appType)
        {
            appList.Add(new RbsChannelAppType() { ChannelNr = channelNr, AppType = (AppType)appType });
        }
        internal COM_ChannelAppTypes ToComChannelAppTypes()
        {
            var configuration = new COM_ChannelAppTypes();
            // The count is cast to byte, so a list of 300 entries reports 44 and only those first
            // 44 are copied. Up to 255 entries fit the fixed array.
            configuration.ChangeCount = (byte)appList.Count;
            configuration.ChannelAppTypes = new COM_ChannelAppTypes.ChannelAppType[255];
            for (int i = 0; i < configuration.ChangeCount; i++)
            {
                configuration.ChannelAppTypes[i].ChannelNr = appList[i].ChannelNr;
                configuration.ChannelAppTypes[i].AppType = (byte)appList[i].AppType;
            }
            return configuration;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture,
                "Number of Channel Application Changes: {0}", this.appList.Count));
            foreach (var item in this.appList)
            {
                sb.AppendLine("-----------------------------------------------------------");
                sb.AppendLine(item.ToString());
            }
            return sb.ToString();
        }
    }
}
