namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Extended stream header of a replay message.
    /// </summary>
    public struct ReplayExtendedStreamHeader
    {
        public uint SequenceNumber;
        public uint SetElementLengthID;
        public uint NewElementLength;
        public uint PreElementID;
        public uint PostElementID;
    }
}
