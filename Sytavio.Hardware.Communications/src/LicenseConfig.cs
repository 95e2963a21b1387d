using System;
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
    public class LicenseConfig
    {
        #region Membervariables
        readonly Boolean flexRay = false;
        readonly Boolean can = false;
        readonly Boolean os = false;
        readonly Boolean log = false;
        readonly Boolean rbs = false;
        readonly Boolean gw = false;
        readonly Boolean ana = false;
        readonly Boolean ctrl = false;
        readonly Boolean flt = false;
        readonly Boolean fwd = false;
        readonly Boolean wd = false;
        readonly Boolean xd = false;
        readonly Boolean ld = false;
        readonly Boolean mcpu = false;
        readonly Boolean xcp = false;
        readonly Boolean ethi = false;
        readonly Boolean cfdi = false;
        readonly Boolean fri = false;
        readonly Int32 numberFlexRay = 0;
        readonly Int32 numberCAN = 0;
        readonly DateTime? fcStdLic;
        readonly DateTime? fcExtLic; 
        #endregion Membervariables

        #region Construktor & Destructor
        internal LicenseConfig(NativeDatatypes.COM_LicenseConfig com_LicenseConfig)
        {
            ana = com_LicenseConfig.ANA > 0;
            can = com_LicenseConfig.CAN > 0;
            numberCAN = com_LicenseConfig.CAN;
            flexRay = com_LicenseConfig.FlexRay > 0;
            numberFlexRay = com_LicenseConfig.FlexRay;
            fwd = com_LicenseConfig.FWD > 0;
            gw = com_LicenseConfig.GW > 0;
            ld = com_LicenseConfig.LD > 0;
            log = com_LicenseConfig.LOG > 0;
            os = com_LicenseConfig.OS > 0;
            rbs = com_LicenseConfig.RBS > 0;
            wd = com_LicenseConfig.WD > 0;
            xd = com_LicenseConfig.XD > 0;
            ctrl = com_LicenseConfig.CTRL > 0;
            flt = com_LicenseConfig.FLT > 0;
            mcpu = com_LicenseConfig.MCPU > 0;
            xcp = com_LicenseConfig.XCP > 0;
            ethi = com_LicenseConfig.ETHI > 0;
            cfdi = com_LicenseConfig.CFDI > 0;
            fri = com_LicenseConfig.FRI > 0;
            DateTime date = DateTime.Parse("1.1.2022", CultureInfo.InvariantCulture, DateTimeStyles.None);
            if (com_LicenseConfig.FCSTD > 0)
                fcStdLic = date.AddDays(com_LicenseConfig.FCSTDDATE);
            if (com_LicenseConfig.FCEXT > 0)
                fcExtLic = date.AddDays(com_LicenseConfig.FCEXTDATE);
        }
        #endregion Construktor & Destructor

        #region Properties
        /// <summary>
        /// Gets the number FlexRay channels.
        /// </summary>
        /// <value>The number flex ray.</value>
        public Int32 NumberFlexRay{ get { return numberFlexRay;}}
        /// <summary>
        /// Gets the number of CAN channels.
        /// </summary>
        /// <value>The number CAN.</value>
        public Int32 NumberCAN { get { return numberCAN; } }
        /// <summary>
        /// Gets a value indicating whether FlexRay communication is supported or not.
        /// </summary>
        /// <value><c>true</c> if this instance flex ray; otherwise, <c>false</c>.</value>
        public Boolean FlexRay { get { return flexRay; } }
        /// <summary>
        /// Gets a value indicating whether CAN communication is supported or not.
        /// </summary>
        /// <value><c>true</c> if this instance can; otherwise, <c>false</c>.</value>
        public Boolean CAN { get { return can; } }
        /// <summary>
        /// Gets a value indicating whether Automation functionality is supported.
        /// </summary>
        public Boolean OS { get { return os; } }
        /// <summary>
        /// Gets a value indicating whether Logging functionality is supported.
        /// </summary>
        public Boolean LOG { get { return log; } }
        /// <summary>
        /// Gets a value indicating whether remote bus simulation functionality is supported.
        /// </summary>
        public Boolean RBS { get { return rbs; } }
        /// <summary>
        /// Gets a value indicating whether gateway functionality is supported or not.
        /// </summary>
        public Boolean GW { get { return gw; } }
        /// <summary>
        /// Gets a value indicating whether analyer functionality is supported or not.
        /// </summary>
        public Boolean ANA { get { return ana; } }
        /// <summary>
        /// Gets a value indicating whether controling functionality is supported or not.
        /// </summary>
        /// <value><c>true</c> if this instance is CTRL; otherwise, <c>false</c>.</value>
        public Boolean CTRL { get { return ctrl; } }
        public Boolean FLT { get { return flt; } }
        /// <summary>
        /// Gets a value indicating whether forwarding functionality is supported or not.
        /// </summary>
        /// <value><c>true</c> if this instance is FWD; otherwise, <c>false</c>.</value>
        public Boolean FWD { get { return fwd; } }
        /// <summary>
        /// Gets a value indicating whether watch dog functionality is supported or not.
        /// </summary>
        /// <value><c>true</c> if this instance is WD; otherwise, <c>false</c>.</value>
        public Boolean WD { get { return wd; } }
        /// <summary>
        /// Gets a value indicating whether down loading functionality is supported or not.
        /// </summary>
        public Boolean XD { get { return xd; } }
        /// <summary>
        /// Gets a value indicating whether Last&#160;Data&#160;transmission functionality is supported or not.
        /// </summary>
        public Boolean LD { get { return ld; } }
        /// <summary>
        /// Gets a value indicating whether MCPU functionality is supported or not.
        /// </summary>
        public Boolean MCPU { get { return mcpu; } }
        /// <summary>
        /// Gets a value indicating whether XCP functionality is supported or not.
        /// </summary>
        public Boolean XCP { get { return xcp; } }
        /// <summary>
        /// Gets a value indicating whether Ethernet Breakout functionality is supported or not (ETH-Tiny).
        /// </summary>
        public Boolean ETHI { get { return ethi; } }
        /// <summary>
        /// Gets a value indicating whether CAN-FD Breakout functionality is supported or not (CFDI-Tiny).
        /// </summary>
        public Boolean CFDI { get { return cfdi; } }
        /// <summary>
        /// Gets a value indicating whether FlexRay Breakout functionality is supported or not (FRI-Tiny).
        /// </summary>
        public Boolean FRI { get { return fri; } }
        /// <summary>
        /// Gets the license information for FlexRay Controller.
        /// </summary>
        public DateTime? FcStdLic{ get { return fcStdLic; } }
        /// <summary>
        /// Gets the license information for FlexRay Extension Controller.
        /// </summary>
        public DateTime? FcExtLic{ get { return fcExtLic; } }
        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="LicenseConfig"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="LicenseConfig"/>.</returns>
        public override string ToString()
        {
            return "FlexRay {" + NumberFlexRay.ToString() + "} CAN {" + NumberCAN.ToString() + "} OS {" + OS.ToString() + "} LOG {" + LOG.ToString() + "} RBS {"+ RBS.ToString() + "} GW {" + GW.ToString() + "} ANA {" + ANA.ToString() + "} CTRL {"+  CTRL.ToString() + "} FLT {"+  FLT.ToString() +
                   "} FWD {" + FWD.ToString() + "} WD {" + WD.ToString() + "} XD {" + XD.ToString() + "} LD {" + LD.ToString() + "} MCPU {" + MCPU.ToString() + "} XCP {" + XCP.ToString() + "} ETHI {" + ETHI.ToString() +
                    "} CFDI {" + CFDI.ToString() + "} FRI {" + FRI.ToString()+
                    "} Std Lic {"+ GetLicInfo(fcStdLic) +"} Ext Lic {" + GetLicInfo(fcExtLic) + "} ";
        }

        private static String GetLicInfo(DateTime? dt)
        {

            return dt.HasValue ? dt.Value.ToShortDateString() : "false";
        }
        #endregion Public Methods
    }
}
