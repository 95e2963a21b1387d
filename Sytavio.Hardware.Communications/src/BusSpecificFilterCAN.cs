/*
 * CAN frame filter that matches on the identifier and the Ex flag; IsEqual accepts any
 * BusSpecificFilterCAN, including the CANFD subclass, and compares only ID and Ex.
 */
namespace Sytavio.Hardware.Communications
{
    public class BusSpecificFilterCAN : IBusSpecificFilter
    {
        public bool Ex { get; set; }
        public uint ID { get; set; }

        public virtual bool IsEqual(IBusSpecificFilter other)
        {
            return other is BusSpecificFilterCAN can &&
                can.ID == ID &&
                can.Ex == Ex;
        }
    }
}
