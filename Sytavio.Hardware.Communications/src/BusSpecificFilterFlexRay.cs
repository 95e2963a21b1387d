/*
 * FlexRay frame filter keyed on frame ID, the NF flag, cycle offset and cycle repetition; IsEqual
 * is true only when the other filter is also FlexRay and all four values match.
 */
namespace Sytavio.Hardware.Communications
{
    public class BusSpecificFilterFlexRay : IBusSpecificFilter
    {
        public byte CycleOffset { get; set; }
        public byte CycleRepetition { get; set; }
        public ushort FID { get; set; }
        public bool NF { get; set; }

        public bool IsEqual(IBusSpecificFilter other)
        {
            return other is BusSpecificFilterFlexRay fr &&
                fr.FID == FID &&
                fr.NF == NF &&
                fr.CycleOffset == CycleOffset &&
                fr.CycleRepetition == CycleRepetition;
        }
    }
}
