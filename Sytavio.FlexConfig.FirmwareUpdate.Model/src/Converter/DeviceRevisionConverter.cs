/*
 * Maps a hardware Types value to a revision code string, and several types share one code. A
 * defined member with no case falls back to its enum name, and a value that is not a defined
 * member gives "Unknown".
 */
using System;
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
                case Types.NotSpecified:
                    return "Unknown";
                // FlexDevice_S_0A01_01, FlexDevice_L_0A01_01, FlexCard_PXIe3_0A01,
                // FlexCard_PCIe3_0A01, FlexSystem_XS_0A01_01 and FlexSystem_M_0A01_01 all give
                // 0A01-01, so the revision by itself does not identify the type.
                case Types.FlexDevice_S_0A01_01:
                    return "0A01-01";
                case Types.FlexDevice_M_0N01:
                case Types.FlexDevice_M_0N02:
                case Types.FlexDevice_M_0M01:
                    return "0N02-01";
                case Types.FlexDevice_L_0A01_01:
                    return "0A01-01";
                case Types.FlexDevice_L_2SOC_HDSUB_AS_0S01_01:
                case Types.FlexDevice_L_2SOC_0S01_01:
                    return "0S01-01";
                case Types.FlexDevice_L_0A02_01:
                    return "0A02-01";
                case Types.FlexDevice_L_0A03_01:
                    return "0A03-01";
                case Types.FlexDevice_L_2SOC_0S02_01:
                case Types.FlexDevice_L_2SOC_HDSUB_AS_0S02_01:
                    return "0S02-01";
                case Types.FlexDevice_L_2SOC_0S03_01:
                    return "0S03-01";
                case Types.FlexCard_PXIe3_0A01:
                case Types.FlexCard_PCIe3_0A01:
                    return "0A01-01";
                case Types.FlexSystem_XS_0A01_01:
                    return "0A01-01";
                case Types.FlexSystem_XS_Squared_0C01_01:
                    return "0C01-01";
                case Types.FlexSystem_XS_Cubed_0D01_01:
                    return "0D01-01";
                case Types.FlexSystem_M_0A01_01:
                    return "0A01-01";

                // The FlexCard and FlexXCon members have no case here and reach this branch, so
                // Types.FlexCard_USB gives "FlexCard_USB"; an integer cast outside the enum gives
                // "Unknown".
                default:
                    if (Enum.IsDefined(typeof(Types), hwType))
                        return hwType.ToString();
                    return "Unknown";
            }
        }
    }
}
