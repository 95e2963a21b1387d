/*
 * Maps a hardware Types value to a product name string, and types that share a name are grouped.
 * Unhandled values use the same fallback as the revision converter.
 */
using System;
using Sytavio.Hardware.Communications;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model.Converter
{
    public static class DeviceTypeConverter
    {
        public static string ConvertToDeviceProperty(Types hwType)
        {
            switch (hwType)
            {
                case Types.NotSpecified:
                    return "Unknown";

                case Types.FlexDevice_S_0A01_01:
                    return "FL3X Device-S";

                case Types.FlexDevice_M_0N01:
                case Types.FlexDevice_M_0N02:
                case Types.FlexDevice_M_0M01:
                    return "FlexDevice-M";

                case Types.FlexDevice_L_0A01_01:
                    return "FL3X Device-L";

                // The 2SOC types of revisions 0S01, 0S02 and 0S03 all give this name, and only
                // their revisions (0S01-01, 0S02-01, 0S03-01) differ; the superscript is a literal
                // character that any compared text must also contain.
                case Types.FlexDevice_L_2SOC_0S01_01:
                case Types.FlexDevice_L_2SOC_HDSUB_AS_0S01_01:
                    return "FL3X Device-L²";

                // These two share the FlexDevice_L_0A01_01 name and differ only by revision: it
                // gives 0A01-01, FlexDevice_L_0A02_01 gives 0A02-01 and FlexDevice_L_0A03_01 gives
                // 0A03-01.
                case Types.FlexDevice_L_0A02_01: 
                case Types.FlexDevice_L_0A03_01:
                    return "FL3X Device-L";

                case Types.FlexDevice_L_2SOC_0S02_01:
                case Types.FlexDevice_L_2SOC_HDSUB_AS_0S02_01:
                    return "FL3X Device-L²";

                case Types.FlexDevice_L_2SOC_0S03_01:
                    return "FL3X Device-L²";

                case Types.FlexSystem_XS_0A01_01:
                    return "FL3X System-XS";

                case Types.FlexSystem_XS_Squared_0C01_01:
                    return "FL3X System-XS²";

                case Types.FlexSystem_XS_Cubed_0D01_01:
                    return "FL3X System-XS³";

                case Types.FlexSystem_M_0A01_01:
                    return "FL3X System-M";

                case Types.FlexCard_PXIe3_0A01:
                    return "FL3X Device-PXIe";

                case Types.FlexCard_PCIe3_0A01:
                    return "FL3X Device-PCIe";

                // DeviceRevisionConverter has no case for the types from here on, so for them it
                // returns their enum names as revision strings.
                case Types.FlexXCon_expert:
                    return "FlexXCon expert";

                case Types.FlexXCon_compact:
                    return "FlexXCon compact";

                case Types.FlexCard_APEX:
                    return "FlexCard APEX";

                case Types.FlexCard_cyclone:
                case Types.FlexCard_cycloneII:      // same as FlexCard_cyclone
                case Types.FlexCard_cycloneIISE:     // same as FlexCard_cyclone
                    return "FlexCard";

                case Types.FlexCard_USB:
                    return "FlexCard USB";

                case Types.FlexCard_PXI:
                    return "FlexCard PXI";

                case Types.FlexCard_PMC:
                case Types.FlexCard_PMCII:   // same as FlexCard_PMC
                    return "FlexCard PMC";

                // A defined member with no case returns its enum name; an undefined numeric value
                // returns "Unknown", the same as Types.NotSpecified.
                default:
                    if (Enum.IsDefined(typeof(Types), hwType))
                        return hwType.ToString();
                    return "Unknown";
            }
        }
    }
}
