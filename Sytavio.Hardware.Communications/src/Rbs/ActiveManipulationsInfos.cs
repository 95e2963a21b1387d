/*
 * Holds a count and a fixed block of 255 active-manipulation entries, and converts them to and
 * from COM_GetRbsActiveManipulations. Both directions copy only the first Count entries, so
 * anything past Count is neither sent nor read back; ToString formats those same entries for
 * display.
 */
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications.Rbs
{
    public class ActiveManipulationsInfos
    {
        public ActiveManipulationsInfos()
        {
            this.Count = 0;
            this.ReservedU08 = 0;
            this.ReservedU16 = 0;
            // Count is a byte, so its largest value 255 indexes at most entry 254, which keeps
            // every loop below within this 255-entry array.
            this.ManipulationsInfo = new ActiveManipulationsInfo[255];
        }

        public byte Count { get; set; }

        public byte ReservedU08 { get; set; }

        public short ReservedU16 { get; set; }

        public ActiveManipulationsInfo[] ManipulationsInfo { get; set; }

        internal COM_GetRbsActiveManipulations ToComSetSlotInfos()
        {
            var comActiveManipulations = new COM_GetRbsActiveManipulations
            {
                Count = this.Count,
                ReservedU08 = this.ReservedU08,
                ReservedU16 = this.ReservedU16,
            };

            // Each COM entry is built fresh from the matching public entry, and ManipulationsInfo
            // is indexed directly, so it must hold at least Count entries.
            for (int i = 0; i < comActiveManipulations.Count; i++)
            {
                comActiveManipulations.ManipulationInfo[i] = new COM_GetRbsActiveManipulations.COM_ActiveManipulationsInfo
                {
                    ManipulationTarget = this.ManipulationsInfo[i].ManipulationTarget,
                    SequenceNumber     = this.ManipulationsInfo[i].SequenceNumber,
                    EmptyU08           = this.ManipulationsInfo[i].EmptyU08,
                    EmptyU64           = this.ManipulationsInfo[i].EmptyU64
                };
            }

            return comActiveManipulations;
        }

        internal ActiveManipulationsInfos(COM_GetRbsActiveManipulations activeManipulations)
        {
            // A new 255-entry array is allocated before copying, so the result does not share its
            // array with the incoming message.
            this.ManipulationsInfo = new ActiveManipulationsInfo[255];

            this.Count      = activeManipulations.Count;
            this.ReservedU08 = activeManipulations.ReservedU08;
            this.ReservedU16 = activeManipulations.ReservedU16;

            for (int i = 0; i < activeManipulations.Count; i++)
            {
                this.ManipulationsInfo[i].ManipulationTarget = activeManipulations.ManipulationInfo[i].ManipulationTarget;
                this.ManipulationsInfo[i].SequenceNumber     = activeManipulations.ManipulationInfo[i].SequenceNumber;
                this.ManipulationsInfo[i].EmptyU08           = activeManipulations.ManipulationInfo[i].EmptyU08;
                this.ManipulationsInfo[i].EmptyU64           = activeManipulations.ManipulationInfo[i].EmptyU64;
            }
        }

        public override string ToString()
        {
            // Returns "-" when the array is null or Count is 0; otherwise one tab-prefixed line
            // per entry, joined by newlines with none after the last, e.g. Count 2 gives two lines
            // and one "\n".
            if (this.ManipulationsInfo != null && this.Count > 0)
            {
                string result = "";
                for (int i = 0; i < this.Count; i++)
                {
                    result += "\t[Active Manipulation Target(" + i.ToString() + ")] - [" + this.ManipulationsInfo[i].ManipulationTarget.ToString() + "]";
                    result += "\t[Manipulation Sequence Number] - [" + this.ManipulationsInfo[i].SequenceNumber.ToString() + "]";
                    if (i + 1 < this.Count)
                        result += "\n";
                }
                return result;
            }
            else
                return "-";
        }
    }
}
