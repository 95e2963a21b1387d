/*
 * Carries analyzer logging settings as settable properties and copies them into a native
 * COM_AnalyzerLoggingConfig through ToComLoggingConfig.
 */
using System;
namespace Sytavio.Hardware.Communications
{
	public class LoggingConfiguration
	{
		/// <summary>
		/// Sets every property to zero except FilePath, which starts at 2, and MaxFileSize, which
		/// starts at 10.
		/// </summary>
		public LoggingConfiguration ()
		{
			ChannelID = 0x0000;
			Reserved = 0x0000;
			FileFormat = 0x0000;
			TimeOption = 0x0000;
			ReferenceTimeChannelID = 0x0000;
			ReferenceTimeChannelSlotID = 0x0000;
			FilePath = 0x02;
			StartupBehaviour = 0x00;
			LoggingBehaviour = 0x00;
			MaxFileSize = 10;
			PreLoggingRange = 0x00000000;
			PostLoggingRange = 0x00000000;
		}

        public byte ChannelID { get; set; }

        public byte Reserved { get; set; }

		public byte FileFormat {
            get;
            set;
		}

        public byte TimeOption { get; set; }

        public byte ReferenceTimeChannelID { get; set; }


        public byte ReferenceTimeChannelSlotID { get; set; }

		public byte FilePath {
            get;
            set;
		}

        public byte StartupBehaviour { get; set; }

        public byte LoggingBehaviour { get; set; }

        public UInt16 MaxFileSize { get; set; }

        public UInt32 PreLoggingRange { get; set; }

        public UInt32 PostLoggingRange { get; set; }

		/// <summary>
		/// Builds a new native structure on each call and copies every property except Reserved, so
		/// Reserved never reaches the native value. ChannelID is stored in the native field named
		/// Channel.
		/// </summary>
		internal NativeDatatypes.COM_AnalyzerLoggingConfig ToComLoggingConfig ()
		{
			var v = new NativeDatatypes.COM_AnalyzerLoggingConfig ();
            v.Channel = this.ChannelID; v.FileFormat = this.FileFormat;
            v.TimeOption = this.TimeOption; v.ReferenceTimeChannelID = this.ReferenceTimeChannelID;
            v.ReferenceTimeChannelSlotID = this.ReferenceTimeChannelSlotID; v.FilePath = this.FilePath;
            v.StartupBehaviour = this.StartupBehaviour; v.LoggingBehaviour = this.LoggingBehaviour;
            v.MaxFileSize = this.MaxFileSize; v.PreLoggingRange = this.PreLoggingRange;
            v.PostLoggingRange = this.PostLoggingRange;
			return v;
		}
	}
}
