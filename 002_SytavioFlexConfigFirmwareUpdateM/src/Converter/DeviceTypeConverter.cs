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
                case Types.Unknown:
                    return "Unknown";

                case Types.LeonardoSingleS:
                    return "FL3X Device-S";

                case Types.LeonardoM:
                case Types.LeonardoM_Apex:
                case Types.LeonardoM_Expert:
                    return "FlexDevice-M";

                case Types.LeonardoL_NGT_1:
                    return "FL3X Device-L";

                // LeonardoL_NGT_2/4 and the three NGT_5_TEST types all give this name, and only
                // their revisions (0S01-01, 0S02-01, 0S03-01) differ; the superscript is a literal
                // character that any compared text must also contain.
                case Types.LeonardoL_NGT_2:
                case Types.LeonardoL_NGT_4:
                    return "FL3X Device-L²";

                // These two share the NGT_1 name and differ only by revision: NGT_1 gives 0A01-01,
                // NGT_5 gives 0A02-01 and NGT_5_LFE gives 0A03-01.
                case Types.LeonardoL_NGT_5: 
                case Types.LeonardoL_NGT_5_LFE:
                    return "FL3X Device-L";

                case Types.LeonardoL_NGT_5_TEST:
                case Types.LeonardoL_NGT_5_TEST_2:
                    return "FL3X Device-L²";

                case Types.LeonardoL_NGT_5_TEST_3:
                    return "FL3X Device-L²";

                case Types.LeonardoL_NGT_5_XS:
                    return "FL3X System-XS";

                case Types.LeonardoL_NGT_5_XS_2:
                    return "FL3X System-XS²";

                case Types.LeonardoL_NGT_5_XS_3:
                    return "FL3X System-XS³";

                case Types.LeonardoL_NGT_6:
                    return "FL3X System-M";

                case Types.LeonardoL_PMC:
                    return "FL3X Device-PXIe";

                case Types.LeonardoL_PCIe:
                    return "FL3X Device-PCIe";

                // DeviceRevisionConverter has no case for the types from here on, so for them it
                // returns their enum names as revision strings.
                case Types.FlexXCon_Expert:
                    return "FlexXCon expert";

                case Types.FlexXCon_Compact:
                    return "FlexXCon compact";

                case Types.FlexCardApex:
                    return "FlexCard APEX";

                case Types.FlexCard1104mm:
                case Types.FlexCardIO:      // same as FlexCard1104mm
                case Types.FlexCardAIO:     // same as FlexCard1104mm
                    return "FlexCard";

                case Types.FlexCardUSB:
                    return "FlexCard USB";

                case Types.FlexCardPXI:
                    return "FlexCard PXI";

                case Types.FlexCardPmc:
                case Types.FlexCardPmcIO:   // same as FlexCardPmc
                    return "FlexCard PMC";

                // A defined member with no case returns its enum name; an undefined numeric value
                // returns "Unknown", the same as Types.Unknown.
                default:
                    if (Enum.IsDefined(typeof(Types), hwType))
                        return hwType.ToString();
                    return "Unknown";
            }
        }
    }
}
