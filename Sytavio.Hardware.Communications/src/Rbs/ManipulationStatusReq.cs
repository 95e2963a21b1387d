/*
 * Builds the request listing which manipulations to query, as a Count plus a 255-entry block, and
 * converts it to and from COM_GetRbsManipulationStatusReq. Each direction copies only the first
 * Count entries, and the rest stay at their default.
 */
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications.Rbs
{
    public class ManipulationStatusReq
    {
        /// <summary>
        /// A struct, so the array holds the values themselves and the loops below can set each
        /// field of an element in place without allocating.
        /// </summary>
        public struct ManipulationStatusInfoReq
        {
            public uint ManipulationTarget;
            public byte SequenceNumber;
            public byte EmptyU08;
            public ulong EmptyU64;
        }

        public ManipulationStatusReq()
        {
            this.Count = 0;
            this.ReservedU08 = 0;
            this.ReservedU16 = 0;
            // 255 entries match the largest byte Count, so indexes up to Count - 1 always fit.
            this.ManipulationInfo = new ManipulationStatusInfoReq[255];
        }

        public byte Count { get; set; }

        public byte ReservedU08 { get; set; }

        public short ReservedU16 { get; set; }

        public ManipulationStatusInfoReq[] ManipulationInfo { get; set; }

        internal COM_GetRbsManipulationStatusReq ToComGetRbsManipulationStatusReq()
        {
            var comManipulationStatusReq = new COM_GetRbsManipulationStatusReq
            {
                Count = this.Count,
                ReservedU08 = this.ReservedU08,
                ReservedU16 = this.ReservedU16,
                ManipulationInfo = new COM_GetRbsManipulationStatusReq.COM_ManipulationStatusReq[255]
            };

            for (int i = 0; i < comManipulationStatusReq.Count; i++)
            {
                comManipulationStatusReq.ManipulationInfo[i].ManipulationTarget = this.ManipulationInfo[i].ManipulationTarget;
                comManipulationStatusReq.ManipulationInfo[i].SequenceNumber = this.ManipulationInfo[i].SequenceNumber;
                comManipulationStatusReq.ManipulationInfo[i].EmptyU08 = this.ManipulationInfo[i].EmptyU08;
                comManipulationStatusReq.ManipulationInfo[i].EmptyU64 = this.ManipulationInfo[i].EmptyU64;
            }

            return comManipulationStatusReq;
        }

        /// <summary>
        /// Rebuilds the public form from a message; the message's ManipulationInfo is read only at
        /// indexes below its Count.
        /// </summary>
        internal ManipulationStatusReq(COM_GetRbsManipulationStatusReq manipulationStatusReq)
        {
            this.Count = manipulationStatusReq.Count;
            this.ReservedU08 = manipulationStatusReq.ReservedU08;
            this.ReservedU16 = manipulationStatusReq.ReservedU16;
            this.ManipulationInfo = new ManipulationStatusInfoReq[255];

            for (int i = 0; i < this.Count; i++)
            {
                this.ManipulationInfo[i].ManipulationTarget = manipulationStatusReq.ManipulationInfo[i].ManipulationTarget;
                this.ManipulationInfo[i].SequenceNumber = manipulationStatusReq.ManipulationInfo[i].SequenceNumber;
                this.ManipulationInfo[i].EmptyU08 = manipulationStatusReq.ManipulationInfo[i].EmptyU08;
                this.ManipulationInfo[i].EmptyU64 = manipulationStatusReq.ManipulationInfo[i].EmptyU64;
            }
        }
    }
}
