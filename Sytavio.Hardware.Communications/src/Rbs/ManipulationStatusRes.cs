/*
 * Holds a status response as a Count plus 255 entries of target, sequence number and raw status.
 * It converts to and from COM_GetRbsManipulationStatusRes and renders the first Count entries as
 * text. Both conversions copy only the first Count entries.
 */
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications.Rbs
{
    public class ManipulationStatusRes
    {
        public ManipulationStatusRes()
        {
            this.Count = 0;
            this.ReservedU08 = 0;
            this.ReservedU16 = 0;
            // Count is a byte, so 255 entries cover every index the loops can reach.
            this.ManipulationStatus = new ManipulationStatusInfoRes[255];
        }

        public byte Count { get; set; }

        public byte ReservedU08 { get; set; }

        public short ReservedU16 { get; set; }

        public ManipulationStatusInfoRes[] ManipulationStatus { get; set; }

        internal COM_GetRbsManipulationStatusRes ToComGetRbsManipulationStatusRes()
        {
            var activeManipulations = new COM_GetRbsManipulationStatusRes
            {
                Count = this.Count,
                ReservedU08 = this.ReservedU08,
                ReservedU16 = this.ReservedU16,
            };

            // Writes each field of the message's existing ManipulationStatus entries; only indexes
            // below Count are touched.
            for (int i = 0; i < this.Count; i++)
            {
                activeManipulations.ManipulationStatus[i].ManipulationTarget = this.ManipulationStatus[i].ManipulationTarget;
                activeManipulations.ManipulationStatus[i].SequenceNumber = this.ManipulationStatus[i].SequenceNumber;
                activeManipulations.ManipulationStatus[i].Status = this.ManipulationStatus[i].Status;
                activeManipulations.ManipulationStatus[i].Empty = this.ManipulationStatus[i].Empty;
            }

            return activeManipulations;
        }

        internal ManipulationStatusRes(COM_GetRbsManipulationStatusRes manipulationStatusRes)
        {
            this.Count = manipulationStatusRes.Count;
            this.ReservedU08 = manipulationStatusRes.ReservedU08;
            this.ReservedU16 = manipulationStatusRes.ReservedU16;
            // Allocated fresh, so this object gets its own array rather than the message's.
            this.ManipulationStatus = new ManipulationStatusInfoRes[255];

            for (int i = 0; i < this.Count; i++)
            {
                this.ManipulationStatus[i].ManipulationTarget = manipulationStatusRes.ManipulationStatus[i].ManipulationTarget;
                this.ManipulationStatus[i].SequenceNumber = manipulationStatusRes.ManipulationStatus[i].SequenceNumber;
                this.ManipulationStatus[i].Status = manipulationStatusRes.ManipulationStatus[i].Status;
                this.ManipulationStatus[i].Empty = manipulationStatusRes.ManipulationStatus[i].Empty;
            }
        }

        public override string ToString()
        {
            if (this.ManipulationStatus != null && this.Count > 0)
            {
                string result = "";

                for (int i = 0; i < this.Count; i++)
                {
                    var manipulation = this.ManipulationStatus[i];
                    // The raw status is cast to ManipulationStatus for its name; a number with no
                    // matching member prints as the number itself.
                    int status = manipulation.Status;

                    // Each entry becomes one tab-separated line of target, sequence number and
                    // status; lines are joined by "\n" with none after the last, and "-" is
                    // returned when the array is null or Count is 0.
                    result += "\t[Manipulation Target: " + manipulation.ManipulationTarget.ToString() + "]\t[Manipulation Sequence Number: " + manipulation.SequenceNumber.ToString() + "]\t[Manipulation Status: " + ((ManipulationStatus)status).ToString() + "]";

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
