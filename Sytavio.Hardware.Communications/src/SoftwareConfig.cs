namespace Sytavio.Hardware.Communications
{
    /// <summary>
    ///     Querying and configuring the software components to be used.
    /// </summary>
    public class SoftwareConfig
    {
        private readonly bool os;

        private readonly bool rbs;

        private readonly bool gw;

        private readonly bool log;

        private readonly bool ana;

        private readonly bool tst;

        private readonly bool str;

        private readonly ulong softwareId;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SoftwareConfig" /> class.
        /// </summary>
        /// <param name="com_swConfig">The COM_ SW config.</param>
        internal SoftwareConfig(NativeDatatypes.COM_SwConfig com_swConfig)
        {
            this.ana = com_swConfig.ANA > 0;
            this.gw = com_swConfig.GW > 0;
            this.log = com_swConfig.LOG > 0;
            this.os = com_swConfig.OS > 0;
            this.rbs = com_swConfig.RBS > 0;
            this.str = com_swConfig.STR > 0;
            this.tst = com_swConfig.TST > 0;
            this.softwareId = ((ulong)com_swConfig.SWID_HIGH << 32) + (ulong)com_swConfig.SWID_LOW;
        }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="SoftwareConfig" /> is os.
        /// </summary>
        /// <value>
        ///     <c>true</c> if os; otherwise, <c>false</c>.
        /// </value>
        public bool OS
        {
            get
            {
                return this.os;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="SoftwareConfig" /> is RBS.
        /// </summary>
        /// <value>
        ///     <c>true</c> if RBS; otherwise, <c>false</c>.
        /// </value>
        public bool RBS
        {
            get
            {
                return this.rbs;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="SoftwareConfig" /> is gw.
        /// </summary>
        /// <value>
        ///     <c>true</c> if gw; otherwise, <c>false</c>.
        /// </value>
        public bool GW
        {
            get
            {
                return this.gw;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="SoftwareConfig" /> is log.
        /// </summary>
        /// <value>
        ///     <c>true</c> if log; otherwise, <c>false</c>.
        /// </value>
        public bool LOG
        {
            get
            {
                return this.log;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="SoftwareConfig" /> is ana.
        /// </summary>
        /// <value>
        ///     <c>true</c> if ana; otherwise, <c>false</c>.
        /// </value>
        public bool ANA
        {
            get
            {
                return this.ana;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="SoftwareConfig" /> is TST.
        /// </summary>
        /// <value>
        ///     <c>true</c> if TST; otherwise, <c>false</c>.
        /// </value>
        public bool TST
        {
            get
            {
                return this.tst;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="SoftwareConfig" /> is STR.
        /// </summary>
        /// <value>
        ///     <c>true</c> if STR; otherwise, <c>false</c>.
        /// </value>
        public bool STR
        {
            get
            {
                return this.str;
            }
        }

        /// <summary>
        ///     Gets the software identifier.
        /// </summary>
        /// <value>
        ///     The software identifier.
        /// </value>
        public ulong SoftwareId
        {
            get
            {
                return this.softwareId;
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
            return "Software ID: " + this.SoftwareId + " OS {" + this.OS + "} RBS {" + this.RBS + "} GW {" + this.GW + "} LOG {" + this.LOG + "} ANA {" + this.ANA
                   + "} TST {" + this.TST + "} STR {" + this.STR + "} ";
        }
    }
}
