namespace Sytavio.Hardware.Communications
{
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Base class for all filter configurations.
    /// </summary>
    public abstract class FilterConfiguration : IFilterConfiguration, IBusTypeChannelId
    {
        /// <summary>
        /// List containing all defined filters.
        /// </summary>
        protected readonly List<IBusSpecificFilter> busSpecificFilters = new List<IBusSpecificFilter>();

        /// <inheritdoc/>
        public BusTypes BusType { get; set; }

        /// <inheritdoc/>
        public byte ChannelId { get; set; }

        /// <inheritdoc/>
        public byte Count => System.Convert.ToByte(this.busSpecificFilters.Count);

        /// <summary>
        /// Gets or sets a value indicating whether filter configuration should replace the current filter configuration in hardware.
        /// </summary>
        public bool SF { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether filter configuration should become effective if the application disconnects from hardware.
        /// </summary>
        public bool AA { get; set; }

        /// <inheritdoc/>
        public bool AddFilter(IBusSpecificFilter busSpecificFilter)
        {
            this.busSpecificFilters.Add(busSpecificFilter);
            return this.busSpecificFilters.Count <= 32;
        }

        /// <inheritdoc/>
        public bool AddFilters(IEnumerable<IBusSpecificFilter> busSpecificFilterList)
        {
            this.busSpecificFilters.AddRange(busSpecificFilterList);
            return this.busSpecificFilters.Count <= 32;
        }

        /// <inheritdoc/>
        public virtual byte[] ToByteArray()
        {
            return new byte[]
                {
                    this.ChannelId,
                    System.Convert.ToByte(this.BusType),
                    System.Convert.ToByte(this.SF),
                    System.Convert.ToByte(this.AA),
                    this.Count,
                    0x00
                };
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "BusType: {0} ChannelId: {1} SF: {2} AA: {3}", this.BusType, this.ChannelId, this.SF, this.AA);
        }
    }
}
