/*
 * Identifies one simulated service by channel, protocol, VLAN, service and instance IDs, and major
 * and minor version. It turns that identity into either a native control record or a native state
 * request.
 */
using System;
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class RBSServiceControl
    {
        /// <summary>
        /// These defaults match those of RbsServiceStateInfo, so a fresh control and a fresh state
        /// info address the same service.
        /// </summary>
        public RBSServiceControl()
        {
            Channel = 1;
            Protocol = 0x02;
            VLAN = 0;
            ServiceID = 0;
            InstanceID = 1;
            MajorVersion = 1;
            MinorVersion = 1;
        }
        public byte Channel { get; set; }
        public byte Protocol { get; set; }
        public UInt16 VLAN { get; set; }
        public UInt16 ServiceID { get; set; }
        public UInt16 InstanceID { get; set; }
        public byte MajorVersion { get; set; }
        public uint MinorVersion { get; set; }
        internal COM_RbsServiceControl ToComRbsServiceControl()
        {
            var instance = new COM_RbsServiceControl()
            {
                Channel = Channel,
                Protocol = Protocol,
                VLAN = VLAN,
                ServiceID = ServiceID,
                InstanceID = InstanceID,
                MajorVersion = MajorVersion,
                MinorVersion = MinorVersion
            };
            return instance;
        }
        /// <summary>
        /// Carries the same seven identifying fields as ToComRbsServiceControl, plus an Empty field
        /// set to 0.
        /// </summary>
        internal COM_RbsServiceStateReq ToComRbsServiceStateReq()
        {
            var request = new COM_RbsServiceStateReq
            {
                Channel = Channel,
                Protocol = Protocol,
                VLAN = VLAN,
                ServiceID = ServiceID,
                InstanceID = InstanceID,
                MajorVersion = MajorVersion,
                MinorVersion = MinorVersion,
                Empty = 0
            };
            return request;
        }
    }
}
