namespace Sytavio.Hardware.Communications
{
    /// <summary>
    ///     Configuration of the softwares sleep level.
    /// </summary>
    public class SoftwareSleepConfig
    {
        /// <summary>
        ///     Gets a value indicating whether [software sleep information].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [software sleep information]; otherwise, <c>false</c>.
        /// </value>
        public ConfigState SoftwareSleepInfo { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SoftwareSleepConfig" /> class.
        /// </summary>
        /// <param name="swSleepConfigState">State of the sw sleep configuration.</param>
        public SoftwareSleepConfig(ConfigState swSleepConfigState)
        {
            this.SoftwareSleepInfo = swSleepConfigState;
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "Software Sleep Info: " + this.SoftwareSleepInfo;
        }
    }
}
