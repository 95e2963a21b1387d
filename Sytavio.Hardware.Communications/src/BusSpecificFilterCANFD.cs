/*
 * Adds the FD flag to the CAN filter; IsEqual requires the other filter to be a
 * BusSpecificFilterCANFD with matching FD, ID and Ex.
 */
namespace Sytavio.Hardware.Communications
{
    public class BusSpecificFilterCANFD : BusSpecificFilterCAN
    {
        public bool FD { get; set; }

        public override bool IsEqual(IBusSpecificFilter other)
        {
            return other is BusSpecificFilterCANFD fd &&
                fd.FD == FD &&
                base.IsEqual(fd);
        }
    }
}
