namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Configuring the bus wake-up and sleep handling.
    /// </summary>
    public class WakeupSleepConfig
    {
        /// <summary>
        ///     The WUP sleep infos.
        /// </summary>
        private readonly IList<WUPSleepInfo> wupSleepInfos = new List<WUPSleepInfo>();

        /// <summary>
        ///     Gets the WUP sleep infos.
        /// </summary>
        /// <value>
        ///     The WUP sleep infos.
        /// </value>
        public IEnumerable<WUPSleepInfo> WUPSleepInfos
        {
            get
            {
                return this.wupSleepInfos;
            }
        }

        /// <summary>
        ///     Adds the WUP sleep information.
        /// </summary>
        /// <param name="wupSleepInfo">The WUP sleep information.</param>
        public void AddWUPSleepInfo(WUPSleepInfo wupSleepInfo)
        {
            if (wupSleepInfo == null)
            {
                throw new ArgumentNullException("wupSleepInfo");
            }

            this.wupSleepInfos.Add(wupSleepInfo);
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Number of WUPSleepInfos: {0}", this.wupSleepInfos.Count));

            foreach (WUPSleepInfo wupSleepInfo in this.wupSleepInfos)
            {
                sb.AppendLine(wupSleepInfo.ToString());
            }

            return sb.ToString();
        }
    }
}
