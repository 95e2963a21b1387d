using System.Runtime.InteropServices;

namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// Structure with information about activeManipulations
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct ActiveManipulationsInfo
    {
        /// <summary>
        /// Type of manipulation 0=frame, 1=signal, 2=controlbit
        /// </summary>
        public uint ManipulationTarget;

        /// <summary>
        /// Number of active manipulation
        /// </summary>
        public byte SequenceNumber;

        /// <summary>
        /// Free Value
        /// </summary>
        public byte EmptyU08;

        /// <summary>
        /// Free Value
        /// </summary>
        public ulong EmptyU64;
    };
}
