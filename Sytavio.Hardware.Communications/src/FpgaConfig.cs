/*
 * Builds FpgaInfo objects from the first FPGACounter entries of a native FPGA configuration. The
 * result is either kept in an instance list or returned as a fresh list by the static Generate.
 */
using System.Collections.Generic;


namespace Sytavio.Hardware.Communications
{
    public class FpgaConfig
    {

        readonly List<FpgaInfo> fpgaInfofield = new List<FpgaInfo>();
        
        #region Construktor & Destructor
        
        internal FpgaConfig(NativeDatatypes.COM_FPGAConfig comFpgaInfo)
        {
            uint counter = comFpgaInfo.FPGACounter;
            for (int i = 0; i < counter; i++)
            {
                FpgaInfo fpgaInfo = new FpgaInfo(comFpgaInfo.FPGAInfo[i]);
                fpgaInfofield.Add(fpgaInfo);
            }
        }
        #endregion Construktor & Destructor

        #region Properties

        /// <summary>
        /// Returns the internal list itself, so callers that add or remove entries change this
        /// object's contents.
        /// </summary>
        public List<FpgaInfo> FpgaInfo
        {
            get
            {
                return fpgaInfofield;
            }
        }
        #endregion Properties

        #region Public Methods

        internal static List<FpgaInfo> Generate(NativeDatatypes.COM_FPGAConfig comFpgaInfo)
        {
            List<FpgaInfo> fpgaInfoList = new List<FpgaInfo>();

            // Builds a new list on each call, independent of any FpgaConfig instance, and rereads
            // the counter on every loop test.
            for (int i = 0; i < comFpgaInfo.FPGACounter; i++)
            {
                FpgaInfo fpgaInfo = new FpgaInfo(comFpgaInfo.FPGAInfo[i]);
                fpgaInfoList.Add(fpgaInfo);
            }

            return fpgaInfoList;
        }


       #endregion Public Methods
    }
}
