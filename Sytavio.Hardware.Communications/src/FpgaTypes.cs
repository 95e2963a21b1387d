/*
 * Assigns numeric codes to FPGA types, grouped by value range: 0x10 to 0x12, 0x20, 0x30 to 0x52,
 * 0x60 to 0x6a, 0x80 to 0x92, 0xB0, and from 0x1060 upward. Several names share one value, so
 * turning such a value back into a name with Enum.ToString or Enum.GetName may give either name.
 * Compare members by value, not by name.
 */
namespace Sytavio.Hardware.Communications
{
    public enum FpgaTypes
    {
        Unknown = 0x00,

        None = 0x01,

        NotUsed = 0x02,

        Cyclone_II_Analyse = 0x10,

        Cyclone_II_RBS = 0x11,

        Cyclone_II_FR_Extention = 0x12,

        FlexCard_PMCII_2ERAY_SELFSYNC_4MCAN = 0x20,

        FlexDevice_M_EEPROM = 0x30,

        FlexDevice_M_0N01_EEPROM = 0x31,

        FlexDevice_M_0N02_EEPROM = 0x32,

        FlexDevice_M_0M01_EEPROM = 0x33,


        FlexDevice_M_EEPROM_PROVETECH = 0x40,

        FlexDevice_M_0N01_EEPROM_PROVETECH = 0x41,

        o0N02_EEPROM_PROVETECH = 0x42,

        FlexDevice_M_0M01_EEPROM_PROVETECH = 0x43,

        FlexDevice_M_EEPROM_0N02_0M01_ERAYS = 0x50,

        FlexDevice_M_0N01_EEPROM_ERAYS = 0x51,

        FlexDevice_M_0N02_0M01_EEPROM_ERAYS = 0x52,


        /// <summary>
        /// This member shares 0x60 with the next one, so both names parse to the same value and a
        /// switch cannot have a case label for each.
        /// </summary>
        FlexDevice_L_0C01_4ERAYS_2DCAN = 0x60,

        FlexDevice_L_0C01_2ERAYS_2ERAYS_2DCAN = 0x60,

        /// <summary>
        /// Like 0x60 above, 0x61 has two names, so the same caution applies to it.
        /// </summary>
        FlexDevice_L_0C01_3ERAY_2MCAN_TS = 0x61,
        FlexDevice_L_0C01_2ERAY_1ERAY_2MCAN_TS = 0x61,


        FlexDevice_L_0C01_1ETH_8MCAN_TS = 0x62,

        FlexDevice_L_0C01_1ETH_2MCAN_TS = 0x63,

        FlexDevice_L_0C01_10MCAN_TS = 0x64,

        FlexDevice_L_0C01_2ERAYS_1ERAY_1ERAY_2DCAN = 0x65,

        FlexDevice_L_0C01_2ERAY_1ERAY_2MCAN_0PCETH_TS = 0x66,

        FlexDevice_L_0C01_2ERAY_5MCAN_1DCAN = 0x68,

        FlexDevice_L_0C01_7ETH_MUX = 0x69,

        FlexDevice_L_0C01_2ERAY_2MCAN_5ETH_MUX_TS = 0x6a,

        // FlexDevice L7 FibreGW
        FlexDevice_L_0C02_4ERAYS_2DCAN = (2 * 0x800) + 0x60, //4192

        /// <summary>
        /// Each 0C02 member is the 0C01 code with the same suffix plus 2 * 0x800 = 0x1000. For
        /// example, 0x1000 + 0x60 = 4192, a value this member shares with
        /// FlexDevice_L_0C02_4ERAYS_2DCAN.
        /// </summary>
        FlexDevice_L_0C02_2ERAYS_2ERAYS_2DCAN = (2 * 0x800) + 0x60, //4192

        FlexDevice_L_0C02_3ERAY_2MCAN_TS = (2 * 0x800) + 0x61, //4193

        FlexDevice_L_0C02_2ERAY_1ERAY_2MCAN_TS = (2 * 0x800) + 0x61,//4193

        FlexDevice_L_0C02_1ETH_8MCAN_TS = (2 * 0x800) + 0x62, //4194

        FlexDevice_L_0C02_1ETH_2MCAN_TS = (2 * 0x800) + 0x63, //4195

        FlexDevice_L_0C02_10MCAN_TS = (2 * 0x800) + 0x64, // 4196

        FlexDevice_L_0C02_2ERAYS_1ERAY_1ERAY_2DCAN = (2 * 0x800) + 0x65, //4197

        FlexDevice_L_0C02_2ERAY_1ERAY_2MCAN_0PCETH_TS = (2 * 0x800) + 0x66, //4198

        FlexDevice_L_0C02_2ERAY_5MCAN_1DCAN = (2 * 0x800) + 0x68, //4200

        FlexDevice_L_0C02_7ETH_MUX = (2 * 0x800) + 0x69, //4201

        FlexDevice_L_0C02_2ERAY_2MCAN_5ETH_MUX_TS = (2 * 0x800) + 0x6a, //4202

        FlexDevice_L_2SOC_2ERAYA_2ERAYA_TS = 0x80,

        FlexDevice_L_2SOC_2ERAY_TS = 0x81,

        FlexDevice_L_2SOC_2ERAY_4MCAN_TS = 0x90,

        FlexDevice_L_2SOC_6MCAN_TS = 0x91,

        FlexDevice_L_2SOC_2ERAY_2ERAYA_8MCAN_4LIN_2SENT_TS = 0x92,

        /// <summary>
        /// The 2ND_GEN codes are the matching 2SOC codes plus 0x1000, so 0x80 becomes 0x1080. The
        /// values 0x1082, 0x1083, 0x1093 and 0x1094 have no first-generation counterpart here.
        /// </summary>
        FlexDevice_L_2SOC_2ND_GEN_2ERAYA_2ERAYA_TS = 0x1080,

        FlexDevice_L_2SOC_2ND_GEN_2ERAY_TS = 0x1081,

        FlexDevice_L_2SOC_2ND_GEN_2ERAY_2ERAY_TS = 0x1082,

        FlexDevice_L_2SOC_2ND_GEN_1ERAY_1ERAY_3ETH_MUX_TS = 0x1083,

        FlexDevice_L_2SOC_2ND_GEN_2ERAY_4MCAN_TS = 0x1090,

        FlexDevice_L_2SOC_2ND_GEN_6MCAN_TS = 0x1091,

        FlexDevice_L_2SOC_2ND_GEN_2ERAY_2ERAYA_8MCAN_4LIN_2SENT_TS = 0x1092,

        FlexDevice_L_2SOC_2ND_GEN_2ERAYAB_4MCAN_TS = 0x1093,

        FlexDevice_L_2SOC_2ND_GEN_8MCAN_TS = 0x1094,

        //FlexDevice Special S
        FlexDevice_S_2ERAY_1ERAY_2MCAN_1LIN_TS = 0xB0,
    }
}
