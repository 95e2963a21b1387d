/*
 * Turns a 64-bit manipulation status response into a list of UID and status pairs and formats it
 * for display. The parameterless constructor yields an empty list, which ToString reports as "No
 * manipulation status".
 */
using static Sytavio.Hardware.Communications.NativeDatatypes;
using System.Collections.Generic;
using System.Linq;

namespace Sytavio.Hardware.Communications.Rbs
{
    public class ManipulationStatus64
    {
        public ManipulationStatus64()
        {
            this.ManipulationStatusInfo = new List<ManipulationStatusInfo64Res>();
        }
        internal ManipulationStatus64(COM_GetRbsManipulationStatus64Res manipulationStatusRes)
        {
            // Only the first Count entries are mapped; ToList runs the mapping once, so repeated
            // enumeration of the property reuses the same objects instead of mapping again.
            this.ManipulationStatusInfo = manipulationStatusRes.ManipulationStatusInfo.Take((int)manipulationStatusRes.Count)
                                    .Select(s =>
                                            {
                                                var status = ManipulationStatus.Invalid;

                                                // Raw 0 maps to NotActive and 1 to Active; any other
                                                // number stays Invalid rather than being cast
                                                // through.
                                                switch (s.Status)
                                                {
                                                    case 0:
                                                        status = ManipulationStatus.NotActive;
                                                        break;
                                                    case 1:
                                                        status = ManipulationStatus.Active;
                                                        break;
                                                    default:
                                                        break;
                                                }

                                                return new ManipulationStatusInfo64Res { UID = s.UID, Status = status };
                                            })
                                    .ToList();
        }

        public IEnumerable<ManipulationStatusInfo64Res> ManipulationStatusInfo { get; }

        public override string ToString()
        {
            if (!this.ManipulationStatusInfo.Any())
            {
                return "No manipulation status";
            }

            // One tab-prefixed line per entry with UID and status name, joined by newlines with
            // none after the last.
            return string.Join("\n", this.ManipulationStatusInfo.Select(status =>
            {
                var result = "\t[Manipulation UID: " + status.UID.ToString() + "]";

                result += "\t[Manipulation Status: " + status.Status.ToString() + "]";

                return result;
            }));
        }
    }
}
