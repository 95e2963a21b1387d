/*
 * Decodes a received stream packet into a CAN message view. The base StreamPacket takes the common
 * packet fields. The constructor then converts the payload to COM_CanMessage and keeps its
 * identifier, flags, DLC and data in read-only fields exposed through getters.
 */
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class CanStreamPacket : StreamPacket
    {
        public uint ID { get { return id; } }
        public bool ExtendedId { get { return extendedId; } }
        public byte DLC { get { return dlc; } }
        public bool ErrorFrame { get { return errorFrame; } }
        public byte[] Data { get { return data; } }

        readonly uint id;
        readonly bool extendedId;
        readonly byte dlc;
        readonly bool errorFrame;
        readonly byte[] data;

        internal CanStreamPacket(COM_StreamPacket comStreamPacket) : base(comStreamPacket)
        {
            var message = ConvertToMessage<COM_CanMessage>(comStreamPacket);

            id = message.ID;
            // Native flags arrive as numbers, and any nonzero value counts as true.
            extendedId = message.ExtendedId > 0;
            dlc = message.DLC;
            errorFrame = message.ErrorFrame > 0;
            // The array reference is stored as is, so readonly prevents reassignment but not
            // changes to the elements through Data.
            data = message.Data;
        }

        public override string ToString()
        {
            return base.ToString() + " ID: { " + ID.ToString() + "} ExtendedId: { " + ExtendedId.ToString() + "} DLC: { " + DLC.ToString() + "} ErrorFrame: { " + ErrorFrame.ToString() + "} DataLengt: { " + Data.Length.ToString() + "}";
        }
    }
}
