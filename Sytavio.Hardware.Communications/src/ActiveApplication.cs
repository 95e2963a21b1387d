/*
 * Holds a list of application entries, each with a type and a slot, and converts it to and from
 * the native COM_ActiveApplication structure. The public constructor gives an empty list. The
 * internal constructor copies the first Count entries from a native structure, and
 * ToComSetActiveApplication builds the native structure from the current properties.
 */
using System;

namespace Sytavio.Hardware.Communications
{
    public class ActiveApplication
    {
        public ActiveApplication()
        {
            Count = 0;
            Reserved = 0;
            Applications = new Application[255];
        }

        public byte Count { get; set; }
        public byte Reserved { get; set; }
        public Application[] Applications { get; set; }

        internal NativeDatatypes.COM_ActiveApplication ToComSetActiveApplication()
        {
            return new NativeDatatypes.COM_ActiveApplication
            {
                Count = Count,
                Reserved = Reserved,
                Applications = Applications
            };
        }


        internal ActiveApplication(NativeDatatypes.COM_ActiveApplication application)
        {
            Applications = new Application[255];

            Count = application.Count;
            Reserved = application.Reserved;

            // Count is a byte, so c runs at most from 0 to 254, which stays inside the 255-slot
            // array allocated above.
            for (int c = 0; c < application.Count; c++)
            {
                Applications[c].Type = application.Applications[c].Type;
                Applications[c].ApplicationSlot = application.Applications[c].ApplicationSlot;
            }
        }
    }
}
