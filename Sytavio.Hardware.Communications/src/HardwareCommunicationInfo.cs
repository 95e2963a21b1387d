/*
 * Immutable record of a hardware connection's type, version, numeric ID and locked state, set once
 * by the internal constructor and printed as one line by ToString.
 */
using System;
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
    public class HardwareCommunicationInfo
    {
        #region Constructor

        /// <summary>
        /// Only code with internal access can create one, and the private setters keep all four
        /// values fixed afterwards.
        /// </summary>
        internal HardwareCommunicationInfo(Types t, Version v, UInt32 id, Boolean locked)
        {
            Type = t;
            Version = v;
            Id = id;
            Locked = locked;
        }

        #endregion

        #region Public Method

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,"Type: {0} Id: {1} Version: {2} Locked: {3}", Type, Id, Version,Locked);
        }

        #endregion

        #region Property

        public Types Type { get; private set; }

        public Version Version { get; private set; }

        public UInt32 Id { get; private set; }

        public Boolean Locked { get; private set; }

        #endregion

    }
}
