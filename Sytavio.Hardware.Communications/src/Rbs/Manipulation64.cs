namespace Sytavio.Hardware.Communications.Rbs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using static NativeDatatypes;

    /// <summary>
    /// A single 64Bit RBS Manipulation
    /// </summary>
    public class Manipulation64
    {
        /// <summary>
        /// Add trigger to manpulation(64)
        /// </summary>
        /// <param name="trigger">Trigger to add</param>
        /// <returns>true if trigger is added, false if otherwise</returns>       
        public bool AddTrigger(Trigger64 trigger)
        {
            if (this.triggers.Count < 4 && !this.triggers.Contains(trigger))
            {
                this.triggers.Add(trigger);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Remove trigger to manipulation(64)
        /// </summary>
        /// <param name="trigger">Trigger to be removed</param>
        /// <returns>Returns true if successful, false otherwise</returns>
        public bool RemoveTrigger(Trigger64 trigger)
        {
            return this.triggers.Remove(trigger);
        }

        /// <summary>
        /// Triggers of manipulation
        /// </summary>
        [Browsable(true)]
        public IList<Trigger64> Triggers
        {
            get
            {
                return this.triggers.AsReadOnly();
            }
        }

        /// <summary>
        /// Triggers of manipulation
        /// </summary>
        private List<Trigger64> triggers = new List<Trigger64>();

        /// <summary>
        /// Delay value of manipulation
        /// </summary>
        private ushort delayValue;

        /// <summary>
        /// Gets or sets delay value of manipulation
        /// </summary>
        public ushort DelayValue
        {
            get { return this.delayValue; }
            set { this.delayValue = value; }
        }

        /// <summary>
        /// Delay type of manipulation
        /// </summary>
        private DelayType delayType = DelayType.EventsFromLastManipulation;

        /// <summary>
        /// Gets or sets delay type of manipulation
        /// </summary>
        public DelayType DelayType
        {
            get { return this.delayType; }
            set { this.delayType = value; }
        }

        /// <summary>
        /// Manipulation type
        /// </summary>
        private ManipulationType manipulationType = ManipulationType.Disabled;

        /// <summary>
        /// Gets or sets manipulation type
        /// </summary>
        public ManipulationType ManipulationType
        {
            get { return this.manipulationType; }
            set { this.manipulationType = value; }
        }

        /// <summary>
        /// Manipulation duration
        /// </summary>
        private ushort manipulationDuration;

        /// <summary>
        /// Gets or sets manipulation duration
        /// </summary>
        public ushort ManipulationDuration
        {
            get { return this.manipulationDuration; }
            set { this.manipulationDuration = value; }
        }

        /// <summary>
        /// Manipulation duration type
        /// </summary>
        private DurationType manipulationDurationType;

        /// <summary>
        /// Gets or sets manipulation duration type
        /// </summary>
        public DurationType ManipulationDurationType
        {
            get { return this.manipulationDurationType; }
            set { this.manipulationDurationType = value; }
        }

        /// <summary>
        /// Manipulation mode
        /// </summary>
        private ManipulationMode manipulationMode = ManipulationMode.Signal;

        /// <summary>
        /// Gets or sets manipulation mode
        /// </summary>
        public ManipulationMode ManipulationMode
        {
            get { return this.manipulationMode; }
            set { this.manipulationMode = value; }
        }

        /// <summary>
        /// Manipulation target
        /// </summary>
        private ulong manipulationTarget;

        /// <summary>
        /// Gets or sets manipulation target
        /// </summary>
        public ulong ManipulationTarget
        {
            get { return this.manipulationTarget; }
            set { this.manipulationTarget = value; }
        }

        /// <summary>
        /// Manipulation target value
        /// </summary>
        private ushort manipulationTargetValue;

        /// <summary>
        /// Gets or sets manipulation target value
        /// </summary>
        public ushort ManipulationTargetValue
        {
            get { return this.manipulationTargetValue; }
            set { this.manipulationTargetValue = value; }
        }

        /// <summary>
        /// Manipulation value
        /// </summary>
        private double manipulationValue1;

        /// <summary>
        /// Gets or sets manipulation value
        /// </summary>
        public double ManipulationValue1
        {
            get { return this.manipulationValue1; }
            set { this.manipulationValue1 = value; }
        }

        /// <summary>
        /// Manipulation value
        /// </summary>
        private double manipulationValue2;

        /// <summary>
        /// Gets or sets manipulation value
        /// </summary>
        public double ManipulationValue2
        {
            get { return this.manipulationValue2; }
            set { this.manipulationValue2 = value; }
        }

        /// <summary>
        /// Manipulation value
        /// </summary>
        private double manipulationValue3;

        /// <summary>
        /// Gets or sets manipulation value
        /// </summary>
        public double ManipulationValue3
        {
            get { return this.manipulationValue3; }
            set { this.manipulationValue3 = value; }
        }

        /// <summary>
        /// Manipulation minimum value
        /// </summary>
        private ulong minValue;

        /// <summary>
        /// Gets or sets minimum value of manipulation
        /// </summary>
        public ulong MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        /// <summary>
        /// Manipulation maximum value
        /// </summary>
        private ulong maxValue;

        /// <summary>
        /// Gets or sets maximum value of manipulation
        /// </summary>
        public ulong MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }

        /// <summary>
        /// Min Max mode 
        /// </summary>
        private bool minMaxMode;

        /// <summary>
        /// Gets or sets Min Max mode
        /// </summary>
        public bool MinMaxMode
        {
            get { return this.minMaxMode; }
            set { this.minMaxMode = value; }
        }

        /// <summary>
        /// Manipulation datatype
        /// </summary>
        private BaseDataType baseDataType;

        /// <summary>
        /// Gets or sets datatype of manipulation
        /// </summary>
        public BaseDataType BaseDataType
        {
            get { return this.baseDataType; }
            set { this.baseDataType = value; }
        }

        /// <summary>
        /// Gets and Sets manipulation UID
        /// </summary>
        public ulong UID { get; set; }

        /// <summary>
        /// Get Manipulation as request message
        /// </summary>
        /// <returns>Manipulation as request message</returns>
        internal COM_AddRbsManipulation64Req GetComRbsManipulation64()
        {
            var comManipulation = new COM_AddRbsManipulation64Req();
#pragma warning disable SA1305 // Field names must begin with lower-case letter

            if (this.triggers.Count > 0)
            {
                comManipulation.TriggerType_1 = (byte)this.triggers[0].TargetType;
                comManipulation.TriggerMode_1 = (byte)this.triggers[0].Mode;
                comManipulation.TriggerSource_1 = this.triggers[0].Source;
                comManipulation.TriggerValue_1 = this.triggers[0].Value;
                comManipulation.TriggerHysterese_1 = this.triggers[0].Hysterese;
            }

            if (this.triggers.Count > 1)
            {
                comManipulation.TriggerType_2 = (byte)this.triggers[1].TargetType;
                comManipulation.TriggerMode_2 = (byte)this.triggers[1].Mode;
                comManipulation.TriggerSource_2 = this.triggers[1].Source;
                comManipulation.TriggerValue_2 = this.triggers[1].Value;
                comManipulation.TriggerHysterese_2 = this.triggers[1].Hysterese;
            }

            if (this.triggers.Count > 2)
            {
                comManipulation.TriggerType_3 = (byte)this.triggers[2].TargetType;
                comManipulation.TriggerMode_3 = (byte)this.triggers[2].Mode;
                comManipulation.TriggerSource_3 = this.triggers[2].Source;
                comManipulation.TriggerValue_3 = this.triggers[2].Value;
                comManipulation.TriggerHysterese_3 = this.triggers[2].Hysterese;
            }

            if (this.triggers.Count > 3)
            {
                comManipulation.TriggerType_4 = (byte)this.triggers[3].TargetType;
                comManipulation.TriggerMode_4 = (byte)this.triggers[3].Mode;
                comManipulation.TriggerSource_4 = this.triggers[3].Source;
                comManipulation.TriggerValue_4 = this.triggers[3].Value;
                comManipulation.TriggerHysterese_4 = this.triggers[3].Hysterese;
            }

            comManipulation.DelayValue = this.delayValue;
            comManipulation.DelayType = (byte)this.delayType;
            comManipulation.ManipulationType = (byte)this.manipulationType;
            comManipulation.ManipulationDuration = this.manipulationDuration;
            comManipulation.ManipulationDurationType = (byte)this.manipulationDurationType;
            comManipulation.ManipulationMode = (byte)this.manipulationMode;
            comManipulation.ManipulationTarget = this.manipulationTarget;
            comManipulation.ManipulationTargetValue = this.manipulationTargetValue;

            if (this.ManipulationType == ManipulationType.FactorLinear)
            {
                var bytes1 = BitConverter.GetBytes((float)this.manipulationValue1);
                var bytes2 = BitConverter.GetBytes((float)this.manipulationValue2);
                var bytes3 = BitConverter.GetBytes((float)this.manipulationValue3);

                comManipulation.ManipulationValue1 = BitConverter.ToUInt32(bytes1, 0);
                comManipulation.ManipulationValue2 = BitConverter.ToUInt32(bytes2, 0);
                comManipulation.ManipulationValue3 = BitConverter.ToUInt32(bytes3, 0);
            }
            else
            {
                comManipulation.ManipulationValue1 = this.manipulationValue1 < 0 ? unchecked((ulong)Convert.ToInt64(this.manipulationValue1)) : Convert.ToUInt64(this.manipulationValue1);
                comManipulation.ManipulationValue2 = this.manipulationValue2 < 0 ? unchecked((ulong)Convert.ToInt64(this.manipulationValue2)) : Convert.ToUInt64(this.manipulationValue2);
                comManipulation.ManipulationValue3 = this.manipulationValue3 < 0 ? unchecked((ulong)Convert.ToInt64(this.manipulationValue3)) : Convert.ToUInt64(this.manipulationValue3);
            }

            comManipulation.MinValue = this.minValue;
            comManipulation.MaxValue = this.maxValue;
            comManipulation.MinMaxMode = Convert.ToByte(this.minMaxMode);
            comManipulation.BaseDataType = (byte)this.baseDataType;
            comManipulation.UID = this.UID;

            return comManipulation;

#pragma warning restore SA1305 // Field names must begin with lower-case letter
        }
    }
}
