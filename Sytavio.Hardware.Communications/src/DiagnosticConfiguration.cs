namespace Sytavio.Hardware.Communications
{
    using Native = NativeDatatypes;

    /// <summary>
    /// Diagnostic configuration.
    /// </summary>
    public class DiagnosticConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticConfiguration"/> class.
        /// </summary>
        public DiagnosticConfiguration()
        {
            this.Channel = 0;
            this.ChannelType = BusTypes.Unknown;
            this.FlagCyclicSend = true;
            this.FlagSubFunc = true;
            this.CycleTime = 2000;
            this.TimeOut = 5000;
            this.SrcLogicalAddr = 0x0ef8;
            this.DestLogicalAddr = 0x1087;
            this.ServiceId = 0x3e;
            this.SubFuncByte = 0x80;
            this.Parameter = 0x00;
        }

        /// <summary>
        /// Gets or sets zero-based channel index.
        /// </summary>
        public byte Channel { get; set; }

        /// <summary>
        /// Gets or sets channel type CAN, CANFD, UDS(on ETHER), UDS MTCP (on TCP), DOIP (on ETHER).
        /// </summary>
        public BusTypes ChannelType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether cyclic message sending is done or not.
        /// </summary>
        public bool FlagCyclicSend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubFuncByte field is valid or not.
        /// </summary>
        public bool FlagSubFunc { get; set; }

        /// <summary>
        /// Gets or sets cycle time(in milliseconds) for cyclic sending (if enabled).
        /// </summary>
        public ushort CycleTime { get; set; }

        /// <summary>
        /// Gets or sets receiption value(in milliseconds) of response.
        /// </summary>
        public ushort TimeOut { get; set; }

        /// <summary>
        /// Gets or sets sender diagnostic address.
        /// </summary>
        public ushort SrcLogicalAddr { get; set; }

        /// <summary>
        /// Gets or sets receiver diagnostic address.
        /// </summary>
        public ushort DestLogicalAddr { get; set; }

        /// <summary>
        /// Gets or sets Diagnostic service identifer.
        /// </summary>
        public byte ServiceId { get; set; }

        /// <summary>
        /// Gets or sets sub function that belongs with the service id.
        /// </summary>
        public byte SubFuncByte { get; set; }

        /// <summary>
        /// Gets or sets further parameter of the message.
        /// </summary>
        public byte Parameter { get; set; }

        /// <summary>
        /// Converts configuration to native datatype.
        /// </summary>
        /// <returns><see cref="Native.COM_AnalyzerDiagnosticConfig"/></returns>
        internal Native.COM_AnalyzerDiagnosticConfig ToComDiagnosticConfig()
        {
            var config = default(Native.COM_AnalyzerDiagnosticConfig);

            config.Channel = this.Channel;
            config.ChannelType = this.ChannelType;
            config.CycleTime = this.CycleTime;
            config.Timeout = this.TimeOut;

            config.ServiceId = this.ServiceId;
            config.SubFuncByte = this.SubFuncByte;

            config.Parameter = this.Parameter;
            config.reserved = 0x00;

            config.SrcLogicalAddr = this.SrcLogicalAddr;
            config.DestLogicalAddr = this.DestLogicalAddr;

            config.reserved2 = 0x00;

            config.Flags = 0;
            if (this.FlagCyclicSend)
            {
                config.Flags |= 0x01;
            }

            if (this.FlagSubFunc)
            {
                config.Flags |= 0x02;
            }

            return config;
        }
    }
}
