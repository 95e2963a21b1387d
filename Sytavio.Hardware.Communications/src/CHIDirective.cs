/*
 * Holds one directive and packs it into a 12-byte block: the opcode byte, the Empty byte, two zero
 * bytes, then Address and then Value.
 */
using System;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
    public class CHIDirective
    {
        public uint Address
        {
            get;set;
        }

        public byte Empty
        {
            get;set;
        }

        public CHIOpcode Opcode
        {
            get;set;
        }

        public uint Value
        {
            get;set;
        }

        public byte[] ToByteArray()
        {
            // BitConverter writes Address and Value in the byte order of the host machine.
            return new byte[] {(byte)Opcode, Empty, 0, 0}.Concat(BitConverter.GetBytes(Address)).Concat(BitConverter.GetBytes(Value)).ToArray();
        }            
    }
}
