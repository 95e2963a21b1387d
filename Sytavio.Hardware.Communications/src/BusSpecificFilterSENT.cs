/*
 * SENT message filter on message ID, format and an IgnoreMessageID flag; IsEqual compares all
 * three, including MessageID even when IgnoreMessageID is set.
 */
namespace Sytavio.Hardware.Communications
{
    public class BusSpecificFilterSENT : IBusSpecificFilter
    {
        public byte MessageID { get; set; }
        public SENTFilterFormatTypes Format { get; set; }
        public bool IgnoreMessageID { get; set; }

        public bool IsEqual(IBusSpecificFilter other)
        {
            return other is BusSpecificFilterSENT sent && 
                sent.MessageID == MessageID && 
                sent.Format == Format && 
                sent.IgnoreMessageID == IgnoreMessageID;
        }
    }
}
