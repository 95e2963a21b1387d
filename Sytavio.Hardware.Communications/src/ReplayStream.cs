/*
 * Describes one fragment of a replay stream and serialises it either to a raw byte array or to the
 * native stream record. A Counter of 0 marks the first fragment. The first fragment carries a
 * 20-byte first-fragment header (total frame length, set element ID, transmit event ID and an
 * 8-byte timestamp), plus extended header fields when Flags bit 0x02 is set. Later fragments carry
 * only the 6-byte stream header and the payload. Payload is a 1024-byte buffer, from which
 * FragmentLength bytes are taken, or 20 fewer for a first fragment.
 */
using System;
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class ReplayStream
    {
        /// <summary>
        /// ExtendedStreamHeader is not assigned here, so it keeps its type's default until set.
        /// Both conversions read it for a first fragment.
        /// </summary>
        public ReplayStream()
        {
            ChannelID = 0;
            Flags = 0;
            Counter = 0;
            Indicator = 0;
            FragmentLength = 0;
            FirstFragment = new ReplayStreamFirstFragment
            {
                TotalFrameLength = 0,
                SetElementID = 0,
                TxEventID = 0,
                TimeStamp = 0
            };
            Payload = new byte[1024];
        }
        public byte ChannelID { get; set; }
        public byte Flags { get; set; }
        public byte Counter { get; set; }
        public byte Indicator { get; set; }
        public UInt16 FragmentLength { get; set; }
        public ReplayExtendedStreamHeader ExtendedStreamHeader { get; set; }
        public Sytavio.Hardware.Communications.ReplayStreamFirstFragment FirstFragment { get; set; }
        public byte[] Payload { get; set; }

        /// <summary>
        /// All multi-byte fields are written with BitConverter in the platform's byte order. For a
        /// first fragment, FragmentLength counts the 20-byte first-fragment header plus the
        /// payload. For later fragments it counts only the payload.
        /// </summary>
        public virtual byte[] ToByteArray()
        {
            // Stream Header Content
            UInt16 streamHeaderLength       = 6;    //6 byte

            // Extended Stream Header
            UInt16 extStreamHeaderLength    = 36;   //36 byte

            // Frame Header Content - Subsequent Frame
            UInt16 frameHeaderSubLength     = 20;   //20 byte

            // On a first fragment, a FragmentLength below 20 makes the unsigned subtraction wrap
            // (10 becomes 65526), and copying that many bytes from the 1024-byte Payload throws.
            UInt16 payloadLength            = FragmentLength;

            // First Frame
            if (Counter == 0)
            {
                // subtract subsequent frame header length
                payloadLength               = (UInt16)(payloadLength - frameHeaderSubLength);

                // The array is always sized for the 36-byte extended header, whether or not that
                // header is written. For example, FragmentLength 100 gives a 142-byte array and an
                // 80-byte payload. With bit 0x02 set, the payload ends exactly at the last byte.
                // Without it, bytes 106-141 stay 0.
                byte[] comStream            = new byte [streamHeaderLength + extStreamHeaderLength + FragmentLength];
                byte[] channelID            = { ChannelID };
                byte[] flags                = { Flags };
                byte[] counter              = { Counter };
                byte[] indicator            = { Indicator };
                byte[] fragmentLength       = BitConverter.GetBytes(FragmentLength);

                byte[] seqNr                = BitConverter.GetBytes(ExtendedStreamHeader.SequenceNumber);
                byte[] setElmLengthID       = BitConverter.GetBytes(ExtendedStreamHeader.SetElementLengthID);
                byte[] newElmLength         = BitConverter.GetBytes(ExtendedStreamHeader.NewElementLength);
                byte[] preElmID             = BitConverter.GetBytes(ExtendedStreamHeader.PreElementID);
                byte[] postElmID            = BitConverter.GetBytes(ExtendedStreamHeader.PostElementID);

                byte[] totalFrameLength     = BitConverter.GetBytes(FirstFragment.TotalFrameLength);
                byte[] setElmIDFirst        = BitConverter.GetBytes(FirstFragment.SetElementID);
                byte[] txEventID            = BitConverter.GetBytes(FirstFragment.TxEventID);
                byte[] timeStamp            = BitConverter.GetBytes(FirstFragment.TimeStamp);

                byte[] payload              = new byte[payloadLength];

                Array.Copy(Payload,             0, payload,         0, payloadLength);  //caution: order is crucial!

                Array.Copy(channelID,           0, comStream,       0, 1);
                Array.Copy(flags,               0, comStream,       1, 1);
                Array.Copy(counter,             0, comStream,       2, 1);
                Array.Copy(indicator,           0, comStream,       3, 1);
                Array.Copy(fragmentLength,      0, comStream,       4, 2);
                
                // index tracks where the first-fragment header begins: 6, directly after the
                // stream header, or 42 once the 36-byte extended header is included.
                int index                   = 6;

                // copy extended header 
                if ((Flags & 0x02) != 0)
                {
                    // The extended fields go to offsets 6, 12, 16, 20 and 24, four bytes each.
                    // Bytes 10-11 and 28-41 are not written and stay 0.
                    Array.Copy(seqNr,           0, comStream,       6, 4);
                    Array.Copy(setElmLengthID,  0, comStream,       12, 4);
                    Array.Copy(newElmLength,    0, comStream,       16, 4);
                    Array.Copy(preElmID,        0, comStream,       20, 4);
                    Array.Copy(postElmID,       0, comStream,       24, 4);

                    index += extStreamHeaderLength;
                }

                // The first-fragment header places the total frame length at +0, the set element
                // ID at +4, the transmit event ID at +8 and the 8-byte timestamp at +12. The
                // payload follows at +20.
                Array.Copy(totalFrameLength,    0, comStream,   index + 0, 4);
                Array.Copy(setElmIDFirst,       0, comStream,   index + 4, 4);
                Array.Copy(txEventID,           0, comStream,   index + 8, 4);
                Array.Copy(timeStamp,           0, comStream,   index + 12, 8);
                Array.Copy(payload,             0, comStream,   index + frameHeaderSubLength, payloadLength);

                return comStream;
            }
            // subsequent frames
            else
            {
                payloadLength               = FragmentLength;
                // A later fragment is the 6-byte header followed by FragmentLength payload bytes,
                // so FragmentLength 50 gives 56 bytes. A FragmentLength larger than Payload makes
                // the copy throw.
                byte[] comStream            = new byte[streamHeaderLength + FragmentLength];
                byte[] channelID            = { ChannelID };
                byte[] flags                = { Flags };
                byte[] counter              = { Counter };
                byte[] indicator            = { Indicator };
                byte[] fragmentLength       = BitConverter.GetBytes(FragmentLength);
                byte[] payload              = new byte[payloadLength];

                Array.Copy(Payload, 0, payload, 0, payloadLength);

                Array.Copy(channelID,           0, comStream,   0, 1);
                Array.Copy(flags,               0, comStream,   1, 1);
                Array.Copy(counter,             0, comStream,   2, 1);
                Array.Copy(indicator,           0, comStream,   3, 1);
                Array.Copy(fragmentLength,      0, comStream,   4, 2);
                Array.Copy(payload,             0, comStream,   6, payloadLength);

                return comStream;
            }
        }
        /// <summary>
        /// The native record always receives a fresh 1024-byte payload buffer holding a copy of
        /// Payload, with zeros after it. A Payload longer than 1024 bytes makes CopyTo throw.
        /// Unlike ToByteArray, this method copies the extended header fields for a first fragment
        /// regardless of Flags.
        /// </summary>
        internal COM_ReplayStream ToComReplayStream()
        {
            var stream = new COM_ReplayStream();
            var payload = new byte[1024];
            
            if (Counter == 0)
            {
                stream.ChannelID                        = ChannelID;
                stream.Flags                            = Flags;
                stream.Counter                          = Counter;
                stream.Indicator                        = Indicator;
                stream.FragmentLength                   = FragmentLength;
                stream.ExtendedHeader.SequenceNumber    = ExtendedStreamHeader.SequenceNumber;
                stream.ExtendedHeader.SetElementLengthID = ExtendedStreamHeader.SetElementLengthID;
                stream.ExtendedHeader.NewElementLength  = ExtendedStreamHeader.NewElementLength;
                stream.ExtendedHeader.PreElementID      = ExtendedStreamHeader.PreElementID;
                stream.ExtendedHeader.PostElementID     = ExtendedStreamHeader.PostElementID;
                stream.FirstFragment.TotalFrameLength   = FirstFragment.TotalFrameLength;
                stream.FirstFragment.SetElementID       = FirstFragment.SetElementID;
                stream.FirstFragment.TxEventID          = FirstFragment.TxEventID;
                stream.FirstFragment.TimeStamp          = FirstFragment.TimeStamp;
                Payload.CopyTo(payload, 0);
                stream.Payload = payload;
                return stream;
            }
            else
            {
                // Later fragments zero the first-fragment fields and leave the native extended
                // header untouched.
                stream.ChannelID                        = ChannelID;
                stream.Flags                            = Flags;
                stream.Counter                          = Counter;
                stream.Indicator                        = Indicator;
                stream.FragmentLength                   = FragmentLength;
                stream.FirstFragment.TotalFrameLength   = 0;
                stream.FirstFragment.SetElementID       = 0;
                stream.FirstFragment.TxEventID          = 0;
                stream.FirstFragment.TimeStamp          = 0;
                Payload.CopyTo(payload, 0);
                stream.Payload = payload;
                return stream;
            }
        }
    }
}
