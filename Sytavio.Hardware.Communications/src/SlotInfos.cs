namespace Sytavio.Hardware.Communications
{
    using System;

    /// <summary>
    ///     Sequence of bytes, with information on the slots in the target device.
    /// </summary>
    public class SlotInfos
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SlotInfos" /> class.
        /// </summary>
        public SlotInfos()
        {
            this.Count = 0;
            this.Empty = 0;
            this.SlotInfo = new SlotInfo[16];
        }

        /// <summary>
        ///     Gets or sets the count of occupied information sets
        /// </summary>
        /// <value> The value can be 0 - 10. </value>
        /// <remarks>
        ///     <para>Count: = Number of occupied information sets.</para>
        ///     <para>
        ///         Thus indicating how many are empty and how many not are empty is for the followers.
        ///     </para>
        /// </remarks>
        public byte Count { get; set; }

        /// <summary>
        ///     Gets or sets the number of empty slots.
        /// </summary>
        /// <value>
        ///     The value can be 0 to 10. If all ten slots are filled, count = 10, empty = 0;
        ///     If exactly one slot is used, count = 1, empty = 9.
        ///     If no slot is used, count = 0, empty = 10.
        /// </value>
        public byte Empty { get; set; }

        /// <summary>
        ///     Gets or sets SlotInfo.
        /// </summary>
        /// <value> </value>
        public SlotInfo[] SlotInfo { get; set; }

        /// <summary>
        ///     Converts to com set slot infos.
        /// </summary>
        /// <returns></returns>
        internal NativeDatatypes.COM_SlotsInfos ToComSetSlotInfos()
        {
            NativeDatatypes.COM_SlotsInfos slotInfos = new NativeDatatypes.COM_SlotsInfos();
            slotInfos.Count = this.Count;
            slotInfos.Empty = this.Empty;

            for (int i = 0; i < this.SlotInfo.Length; i++)
            {
                slotInfos.SlotInfo[i] = new NativeDatatypes.COM_SlotsInfos.COM_SlotInfo
                   {
                       SlotIndex = this.SlotInfo[i].SlotIndex,
                       DeviceType = this.SlotInfo[i].DeviceType,
                       Reserved2 = this.SlotInfo[i].Reserved,
                       ProjectCompatibility = this.SlotInfo[i].ProjectCompatibility
                   };
            }

            return slotInfos;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SlotInfos" /> class.
        /// </summary>
        /// <param name="slotInfos">The slot infos.</param>
        internal SlotInfos(NativeDatatypes.COM_SlotsInfos slotInfos)
        {
            this.SlotInfo = new SlotInfo[16];
            this.Count = slotInfos.Count;
            this.Empty = slotInfos.Empty;

            // Only Slotinfos of occupied slots are required
            for (int i = 0; i < slotInfos.Count; i++)
            {
                this.SlotInfo[i].SlotIndex = slotInfos.SlotInfo[i].SlotIndex;
                this.SlotInfo[i].DeviceType = slotInfos.SlotInfo[i].DeviceType;
                this.SlotInfo[i].Reserved = slotInfos.SlotInfo[i].Reserved2;
                this.SlotInfo[i].ProjectCompatibility = slotInfos.SlotInfo[i].ProjectCompatibility;
            }
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            string[] typeNames = Array.ConvertAll((Types[])Enum.GetValues(typeof(Types)), delegate (Types type) { return type.ToString(); });
            if (this.SlotInfo == null || this.Count <= 0)
            {
                return "-";
            }

            string s = string.Empty;

            for (int i = 0; i < this.Count; i++)
            {
                // In the user manual there is no device type 9 that is the reason for this
                int deviceType = this.SlotInfo[i].DeviceType;
                if (deviceType >= 9)
                {
                    deviceType++;
                }

                s += "\t[" + this.SlotInfo[i].SlotIndex + "] - [" + typeNames[deviceType] + "]";
                if (i + 1 < this.Count)
                {
                    s += "\n";
                }
            }

            return s;
        }
    }
}
