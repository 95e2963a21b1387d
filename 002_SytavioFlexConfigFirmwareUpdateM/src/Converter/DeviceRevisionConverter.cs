/*
 * Maps a hardware Types value to a revision code string, and several types share one code. A
 * defined member with no case falls back to its enum name, and a value that is not a defined
 * member gives "Unknown".
 */
using System;
using System.Linq;
using Sytavio.Hardware.Communications;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model.Converter
{
    public static class DeviceRevisionConverter
    {
        // Makes a device revision string from a hardware type
        public static string ConvertToDeviceProperty(Types hwType)
        {
            switch (hwType)
            {
                case Types.Unknown:
                    return "Unknown";
                // LeonardoSingleS, LeonardoL_NGT_1, LeonardoL_PMC, LeonardoL_PCIe,
                // LeonardoL_NGT_5_XS and LeonardoL_NGT_6 all give 0A01-01, so the revision by
                // itself does not identify the type.
                case Types.LeonardoSingleS:
                    return "0A01-01";
                case Types.LeonardoM:
                case Types.LeonardoM_Apex:
                case Types.LeonardoM_Expert:
                    return "0N02-01";
                case Types.LeonardoL_NGT_1:
                    return "0A01-01";
                case Types.LeonardoL_NGT_4:
                case Types.LeonardoL_NGT_2:
                    return "0S01-01";
                case Types.LeonardoL_NGT_5:
                    return "0A02-01";
                case Types.LeonardoL_NGT_5_LFE:
                    return "0A03-01";
                case Types.LeonardoL_NGT_5_TEST:
                case Types.LeonardoL_NGT_5_TEST_2:
                    return "0S02-01";
                case Types.LeonardoL_NGT_5_TEST_3:
                    return "0S03-01";
                case Types.LeonardoL_PMC:
                case Types.LeonardoL_PCIe:
                    return "0A01-01";
                case Types.LeonardoL_NGT_5_XS:
                    return "0A01-01";
                case Types.LeonardoL_NGT_5_XS_2:
                    return "0C01-01";
                case Types.LeonardoL_NGT_5_XS_3:
                    return "0D01-01";
                case Types.LeonardoL_NGT_6:
                    return "0A01-01";

                // The FlexCard and FlexXCon members have no case here and reach this branch, so
                // Types.FlexCardUSB gives "FlexCardUSB"; an integer cast outside the enum gives
                // "Unknown".
                default:
                    if (Enum.IsDefined(typeof(Types), hwType))
                        return hwType.ToString();
                    return "Unknown";
            }
        }
    }
}
