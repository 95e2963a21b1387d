/*
 * Holds up to 255 application version records, each a type plus four version parts, and fills them
 * from the native COM_ApplicationsVersion structure. The public constructor leaves Count at zero
 * with empty slots. The internal constructor copies Count, Reserved and the first Count records.
 */
using System;

namespace Sytavio.Hardware.Communications
{
    public class ApplicationsVersion
    {

        public ApplicationsVersion()
        {
            Count = 0;
            Reserved = 0;
            ApplicationVersion = new ApplicationVersion[255];
        }

        public byte Count { get; set; }
        public byte Reserved { get; set; }
        public ApplicationVersion[] ApplicationVersion { get; set; }

        internal ApplicationsVersion(NativeDatatypes.COM_ApplicationsVersion application_version)
        {
            ApplicationVersion = new ApplicationVersion[255];

            Count = application_version.Count;
            Reserved = application_version.Reserved;
            // Count is a byte, so i never exceeds 254, and each write stays within the 255-slot
            // array.
            for (int i = 0; i < application_version.Count; i++)
            {
                ApplicationVersion[i].Type = application_version.ApplicationsVersion[i].Type;
                ApplicationVersion[i].Version0 = application_version.ApplicationsVersion[i].Version0;
                ApplicationVersion[i].Version1 = application_version.ApplicationsVersion[i].Version1;
                ApplicationVersion[i].Version2 = application_version.ApplicationsVersion[i].Version2;
                ApplicationVersion[i].Version3 = application_version.ApplicationsVersion[i].Version3;
            }

        }

    }
}
