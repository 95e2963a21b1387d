using System.Runtime.InteropServices;

namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// Status of an manipulation.
    /// </summary>
    public enum ManipulationStatus
    {
        /// <summary>
        /// The manipulation is currently not active.
        /// </summary>
        NotActive = 0,

        /// <summary>
        /// The manipulation is active.
        /// </summary>
        Active = 1,

        /// <summary>
        /// The manipulation as well as the complete manipulation sequence is invalid. 
        /// A manual delete the manipulation sequence is necessary!
        /// </summary>
        Invalid = 2
    }

    /// <summary>
    /// Structure of active manipulation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct ManipulationStatusInfo64Res
    {
        public ulong UID;

        public ManipulationStatus Status;
    };

    /// <summary>
    /// Structure with information about each manipulation
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct ManipulationStatusInfoRes
    {
        /// <summary>
        /// Type of manipulation 0=frame, 1=PDU/signal/ControlBit
        /// </summary>
        public uint ManipulationTarget;

        /// <summary>
        /// Number of actice manipulation 
        /// </summary>
        public byte SequenceNumber;

        /// <summary>
        ///  Status of manipulation 0=not active, 1=active, 2=invalid manipulation, 3=processed, 4=pending, 5=transmit, 6=invalid job,  
        /// </summary>
        public byte Status;

        /// <summary>
        /// Free value
        /// </summary>
        public ulong Empty;
    };
}
