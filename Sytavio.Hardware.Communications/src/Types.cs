/*
 * Numbers the hardware interface types in one unbroken run from 0 to 47, with NotSpecified = 0 as
 * the default value and Reserved1 and Reserved2 holding 1 and 2. Since one value carries two
 * names, converting a value back to a name is not unique for that value.
 */
namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Hardware interface types
    /// </summary>
    public enum Types
    {
        /// <summary>
        /// Not specified
        /// </summary>
        NotSpecified = 0,

        Reserved1 = 1,
        Reserved2 = 2,
        FlexCard_APEX = 3,
        FlexCard_cyclone = 4,
        FlexCard_cycloneII = 5,
        FlexCard_PXI = 6,
        FlexCard_PMC = 7,
        FlexCard_cycloneIISE = 8,
        FlexCard_PMCII = 9,
        /// <summary>
        /// FL3XInterface_PMCII reuses 9 from FlexCard_PMCII, so Enum.ToString on 9 may return
        /// either name, and the two cannot both appear as switch cases.
        /// </summary>
        FL3XInterface_PMCII = 9,
        FlexDevice_M_0N01 = 10,
        FlexDevice_M_0N02 = 11,
        FlexDevice_M_0M01 = 12,
        FlexXCon_expert = 13,
        FlexCard_USB = 14,
        FlexXCon_compact = 15,
        PCIeNGP = 16,
        FlexDevice_L_0A01_01 = 17,
        FlexDevice_L_2SOC_0S01_01 = 18,
        FlexDevice_L_2SOC_HDSUB_AS_0S01_01 = 19,
        FlexDevice_L_0A02_01 = 20,
        FlexDevice_L_2SOC_0S02_01 = 21,
        FlexDevice_L_2SOC_HDSUB_AS_0S02_01 = 22,
        FlexDevice_S_0A01_01 = 23,
        FlexCard_PXIe3_0A01 = 24,
        FlexCard_PCIe3_0A01 = 25,
        FlexDevice_L_0A03_01 = 26,
        FlexDevice_L_2SOC_0S03_01 = 27,
        FlexSystem_XS_0A01_01 = 28,
        FlexSystem_XS_Squared_0C01_01 = 29,
        FlexSystem_XS_Cubed_0D01_01 = 30,
        FlexSystem_M_0A01_01 = 31,
        FL3XInterface_S_2A01 = 32,
        FL3XInterface_L_2A01 = 33,
        FL3XInterface_L_2SOC_2B01 = 34,
        FL3XInterface_PXIe_2A01 = 35,
        FL3XInterface_PCIe_2A01 = 36,
        MiniPCIe_SFP_Single_DeLOCK_95267 = 37,
        PCIe_SFP_Quad_LREC9714HF_4SFP = 38,
        CMI_10G_Dual_Port_10GBASE_T_CMI_10GLAN03 = 39,
        CMI_8DI_8DO_CMI_DIO02_UB1018 = 40,
        /// <summary>
        /// Values 41 to 46 form two runs of three TAP types, the T1 run first and then T1_PLUS,
        /// each ordered 10G, 1000, 100.
        /// </summary>
        FL3X_TAP_10GBASE_T1 = 41,
        FL3X_TAP_1000BASE_T1 = 42,
        FL3X_TAP_100BASE_T1 = 43,
        FL3X_TAP_10GBASE_T1_PLUS = 44,
        FL3X_TAP_1000BASE_T1_PLUS = 45,
        FL3X_TAP_100BASE_T1_PLUS = 46,
        PCIe_SFP_Plus_10G_Dual_LREC9812BF = 47
    }
}
