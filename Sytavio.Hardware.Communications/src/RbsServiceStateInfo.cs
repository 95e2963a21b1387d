/*
 * Represents the state of a simulated service: its identity, four status flags, and the event
 * groups that are and are not subscribed. It is filled from a native state response, whose single
 * ID array holds the subscribed group IDs first and the unsubscribed ones right after them. It can
 * turn its identity back into a native control record. ToString prints the flags and both ID
 * lists.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
	public class RbsServiceStateInfo
	{
		/// <summary>
		/// A default instance creates no event group arrays, so both ID lists stay null until
		/// assigned.
		/// </summary>
		public RbsServiceStateInfo()
		{
			Channel = 1;
			Protocol = 0x02;
			VLAN = 0;
			ServiceID = 0;
			InstanceID = 1;
			MajorVersion = 1;
			MinorVersion = 1;
		}

        private static ushort ReverseBytes(ushort value)
        {
            return (ushort)((((value & 0xFF) << 8)) | ((value & 0xFF00) >> 8));
        }


        /// <summary>
        /// The status bits in flags are 1 stopped, 2 ready, 4 partly subscribed and 8 totally
        /// subscribed, and other bits are ignored. For example, flags 6 gives ready and partly
        /// subscribed.
        /// </summary>
        public RbsServiceStateInfo(COM_RbsServiceStateRes nativeResponse)
        {
            this.Channel = nativeResponse.Channel;
            this.Protocol = nativeResponse.Protocol;
            this.VLAN = nativeResponse.VLAN;
            this.ServiceID = nativeResponse.ServiceID;
            this.InstanceID = nativeResponse.InstanceID;
            this.MajorVersion = nativeResponse.MajorVersion;
            this.MinorVersion = nativeResponse.MinorVersion;

            this.IsStopped = Convert.ToBoolean(nativeResponse.flags & 1);
            this.IsReady = Convert.ToBoolean(nativeResponse.flags & 2);
            this.IsPartlySubscribed = Convert.ToBoolean(nativeResponse.flags & 4);
            this.IsTotallySubscribed = Convert.ToBoolean(nativeResponse.flags & 8);

            this.SubscribedEventGroupCount = nativeResponse.SubscribedEventGroupCount;
            this.NotSubscribedEventGroupCount = nativeResponse.NotSubscribedEventGroupCount;

            // Both arrays are sized from the reported counts. If the ID array is too short to hold
            // them all, the missing entries stay 0 rather than causing a failure.
            this.SubscribedEventGroupIDs = new UInt16[this.SubscribedEventGroupCount];
            this.NotSubscribedEventGroupIDs = new UInt16[this.NotSubscribedEventGroupCount];

            // Subscribed IDs come from the start of EventGroupIds. A byte index is enough because
            // the count is itself a byte.
            for (byte i = 0; i < this.SubscribedEventGroupCount && i < nativeResponse.EventGroupIds.Length; i++)
            {
                var value = nativeResponse.EventGroupIds[i];
                this.SubscribedEventGroupIDs[i] = value;
            }

            // Unsubscribed IDs start right after the subscribed ones. For example, 2 subscribed
            // and 3 unsubscribed IDs read positions 0-1 and 2-4. If EventGroupIds has only 4
            // elements, the last unsubscribed ID stays 0.
            for (byte i = 0; i < this.NotSubscribedEventGroupCount && i+nativeResponse.SubscribedEventGroupCount < nativeResponse.EventGroupIds.Length; i++)
            {
                var value = nativeResponse.EventGroupIds[i+nativeResponse.SubscribedEventGroupCount];
                this.NotSubscribedEventGroupIDs[i] = value;
            }
        }

        public byte Channel { get; set; }
        public byte Protocol { get; set; }
        public UInt16 VLAN { get; set; }
        public UInt16 ServiceID { get; set; }
        public UInt16 InstanceID { get; set; }
        public byte MajorVersion { get; set; }
        public uint MinorVersion { get; set; }

        public Boolean IsStopped { get; set; }
        public Boolean IsReady { get; set; }
        public Boolean IsPartlySubscribed { get; set; }
        public Boolean IsTotallySubscribed { get; set; }

        public byte SubscribedEventGroupCount { get; set; }
        public byte NotSubscribedEventGroupCount { get; set; }

        public UInt16[] SubscribedEventGroupIDs { get; set; }
        public UInt16[] NotSubscribedEventGroupIDs { get; set; }

		/// <summary>
		/// Copies only the identity fields; status flags and event groups are not sent.
		/// </summary>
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

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "Stopped: {0}", this.IsStopped));
            sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "Ready: {0}", this.IsReady));
            sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "Partly Subscribed: {0}", this.IsPartlySubscribed));
            sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "Totally Subscribed: {0}", this.IsTotallySubscribed));

            sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "Subscribed Event Group IDs ({0}): {1}",
                this.SubscribedEventGroupCount, String.Join(",", this.SubscribedEventGroupIDs ?? Enumerable.Empty<UInt16>())));

            sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "Not Subscribed Event Group IDs ({0}): {1}",
                this.NotSubscribedEventGroupCount, String.Join(",", this.NotSubscribedEventGroupIDs ?? Enumerable.Empty<UInt16>())));

            return sb.ToString();
        }
    }
}
