/*
 * LIN frame filter on frame ID, the Extended flag, checksum type, RX direction and length; IsEqual
 * returns true only when the other filter is a BusSpecificFilterLIN and all five properties are
 * equal.
 */
namespace Sytavio.Hardware.Communications
{
    public class BusSpecificFilterLIN : IBusSpecificFilter
    {
        public byte FrameID { get; set; }
        public bool Extended { get; set; }
        public LINChecksumType Checksum { get; set; }
        public bool RX { get; set; }
        public byte Length { get; set; }

        public bool IsEqual(IBusSpecificFilter other)
        {
            return other is BusSpecificFilterLIN lin && 
                lin.FrameID == FrameID && 
                lin.Extended == Extended &&
                lin.Length == Length && 
                lin.RX == RX &&
                lin.Checksum == Checksum;
        }
    }
}
