/*
 * Holds a real-time-clock date and time as separate fields mirroring the native clock structure,
 * converting between that structure, DateTime and zero-padded text. The reserved fields survive a
 * round trip through the native structure but are dropped when converting to DateTime.
 */
using System;
using System.Security.Cryptography;

namespace Sytavio.Hardware.Communications
{
    public class RtcDateTime
    {
        /// <summary>
        /// Uses local time, not UTC, taken at construction.
        /// </summary>
        public RtcDateTime() 
            : this(DateTime.Now)
        {
        }
        public RtcDateTime(DateTime value)
        {
            Year = (UInt16)value.Year;
            Month = (Byte)value.Month;
            Day = (Byte)value.Day;
            Hours = (Byte)value.Hour;
            Minutes = (Byte)value.Minute;
            Seconds = (Byte)value.Second;
            // A DateTime has nothing matching the reserved fields, so they start at zero.
            Reserved = 0;
            Reserved2 = 0;
        }

        internal RtcDateTime(NativeDatatypes.COM_RtcDateTime comRtcDateTime)
        {
            Year = comRtcDateTime.year;
            Month = comRtcDateTime.month;
            Day = comRtcDateTime.day;
            Hours = comRtcDateTime.hour;
            Minutes = comRtcDateTime.minutes;
            Seconds = comRtcDateTime.seconds;
            Reserved = comRtcDateTime.reserved;
            Reserved2 = comRtcDateTime.reserved2;
        }

        public UInt16 Year { get; set; }
        public Byte Month { get; set; }
        public Byte Day { get; set; }
        public Byte Hours { get; set; }
        public Byte Minutes { get; set; }
        public Byte Seconds { get; set; }
        public Byte Reserved { get; set; }
        public UInt16 Reserved2 { get; set; }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the fields are not a valid date, such as Month 0
        /// or Day 31 in a 30-day month. Milliseconds are always zero and Kind is Unspecified.
        /// </summary>
        public static implicit operator DateTime(RtcDateTime rtc)
        {
            return new DateTime(rtc.Year, rtc.Month, rtc.Day, rtc.Hours, rtc.Minutes, rtc.Seconds);
        }
        public static implicit operator RtcDateTime(DateTime dt)
        {
            return new RtcDateTime(dt);
        }

        /// <summary>
        /// Copies every field, including both reserved ones, so a value read from the native
        /// structure goes back unchanged.
        /// </summary>
        internal NativeDatatypes.COM_RtcDateTime ToComRbsDateTime()
        {
            return new NativeDatatypes.COM_RtcDateTime(){
                year = this.Year,
                month = this.Month,
                day = this.Day,
                hour = this.Hours,
                minutes = this.Minutes,
                seconds = this.Seconds,
                reserved = this.Reserved,
                reserved2 = this.Reserved2
            };
        }

        /// <summary>
        /// Zero-pads each part, so Month 3 and Seconds 7 print as 03 and 07, and the text starts
        /// with a tab.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentUICulture, "\t{0}-{1}-{2} {3}:{4}:{5}",
                this.Year.ToString("D4"), this.Month.ToString("D2"), this.Day.ToString("D2"), this.Hours.ToString("D2"),
                this.Minutes.ToString("D2"), this.Seconds.ToString("D2"));
        }
    }
}
