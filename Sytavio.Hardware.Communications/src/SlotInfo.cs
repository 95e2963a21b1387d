namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Information about one slot.
    /// </summary>
    public struct SlotInfo
    {
        public byte SlotIndex;
        public short DeviceType;
        public byte Reserved;
        public byte ProjectCompatibility;
    }
}
