namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Header of the first fragment of a replay message.
    /// </summary>
    public struct ReplayStreamFirstFragment
    {
        public uint TotalFrameLength;
        public uint SetElementID;
        public uint TxEventID;
        public ulong TimeStamp;
    }
}
