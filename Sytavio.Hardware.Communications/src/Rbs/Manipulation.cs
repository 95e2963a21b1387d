/*
 * Models one manipulation as settable properties plus up to four triggers, and flattens it into a
 * COM_RbsManipulation through GetComRbsManipulation. Triggers fill the message's numbered trigger
 * slots in list order. The three double values are packed into integer fields in one of two ways,
 * depending on ManipulationType. SequenceNumber can only be set inside the assembly, and
 * ManipulationHelper.FormSequence writes it; the message carries whatever value it last held, so
 * sequencing has to run before conversion for the message to reflect that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Sytavio.Hardware.Communications.Rbs
{
    using static NativeDatatypes;

    /// <summary>
    /// A single RBS Manipulation
    /// </summary>
    public class Manipulation
    {
        /// <summary>
        /// Refuses the trigger when four are already held or when this same object is already in
        /// the list; Trigger does not override Equals, so two separate Trigger objects with
        /// identical settings count as different and can both be added.
        /// </summary>
        public bool AddTrigger(Trigger trigger)
        {
            if (this.triggers.Count < 4 && !this.triggers.Contains(trigger))
            {
                this.triggers.Add(trigger);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the object is not in the list; a removal shifts later triggers down
        /// one place, so they move to lower-numbered slots at the next conversion.
        /// </summary>
        public bool RemoveTrigger(Trigger trigger)
        {
            return this.triggers.Remove(trigger);
        }

        /// <summary>
        /// Exposed as a read-only view that still reflects later changes, so callers must go
        /// through AddTrigger and RemoveTrigger, which keeps the limit of four in force.
        /// </summary>
        [Browsable(true)]
        public IList<Trigger> Triggers
        {
            get
            {
                return this.triggers.AsReadOnly();
            }
        }

        /// <summary>
        /// The order here is the order of trigger slots 1 to 4 in the message.
        /// </summary>
        private List<Trigger> triggers = new List<Trigger>();

        private ushort delayValue;

        public ushort DelayValue
        {
            get { return this.delayValue; }
            set { this.delayValue = value; }
        }

        /// <summary>
        /// Defaults differ per field: EventsFromLastManipulation here, Disabled for the type and
        /// Signal for the mode; the remaining fields start at zero or their enum's zero value.
        /// </summary>
        private DelayType delayType = DelayType.EventsFromLastManipulation;

        public DelayType DelayType
        {
            get { return this.delayType; }
            set { this.delayType = value; }
        }

        private BusId busId;

        public BusId BusId
        {
            get { return this.busId; }
            set { this.busId = value; }
        }

        /// <summary>
        /// FormSequence sets 0 for a manipulation with an active trigger and a running 1, 2, 3 for
        /// the others.
        /// </summary>
        private byte sequenceNumber;

        internal byte SequenceNumber
        {
            get { return this.sequenceNumber; }
            set { this.sequenceNumber = value; }
        }

        private ManipulationType manipulationType = ManipulationType.Disabled;

        public ManipulationType ManipulationType
        {
            get { return this.manipulationType; }
            set { this.manipulationType = value; }
        }

        private ushort manipulationDuration;

        public ushort ManipulationDuration
        {
            get { return manipulationDuration; }
            set { this.manipulationDuration = value; }
        }

        private DurationType manipulationDurationType;

        public DurationType ManipulationDurationType
        {
            get { return manipulationDurationType; }
            set { this.manipulationDurationType = value; }
        }

        private ManipulationMode manipulationMode = ManipulationMode.Signal;

        public ManipulationMode ManipulationMode
        {
            get { return manipulationMode; }
            set { this.manipulationMode = value; }
        }

        private uint manipulationTarget;

        public uint ManipulationTarget
        {
            get { return this.manipulationTarget; }
            set { this.manipulationTarget = value; }
        }

        private ushort manipulationTargetValue;

        public ushort ManipulationTargetValue
        {
            get { return manipulationTargetValue; }
            set { this.manipulationTargetValue = value; }
        }

        /// <summary>
        /// Stored as a double; how the value reaches the message depends on ManipulationType at
        /// conversion time, not on when it was set.
        /// </summary>
        private double manipulationValue1;

        public double ManipulationValue1
        {
            get { return manipulationValue1; }
            set { this.manipulationValue1 = value; }
        }

        private double manipulationValue2;

        public double ManipulationValue2
        {
            get { return this.manipulationValue2; }
            set { this.manipulationValue2 = value; }
        }

        private double manipulationValue3;

        public double ManipulationValue3
        {
            get { return this.manipulationValue3; }
            set { this.manipulationValue3 = value; }
        }

        private uint minValue;

        public uint MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        private uint maxValue;

        public uint MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }

        private bool minMaxMode;

        public bool MinMaxMode
        {
            get { return this.minMaxMode; }
            set { this.minMaxMode = value; }
        }

        private BaseDataType baseDataType;

        public BaseDataType BaseDataType
        {
            get { return this.baseDataType; }
            set { this.baseDataType = value; }
        }

        internal COM_RbsManipulation GetComRbsManipulation()
        {
            var comManipulation = new COM_RbsManipulation();

#pragma warning disable SA1305 // Field names must begin with lower-case letter

            // Each block runs only when that many triggers exist, so with two triggers, slots 3
            // and 4 keep whatever values the new COM_RbsManipulation was created with.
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
            comManipulation.BusId = (byte)this.busId;
            comManipulation.SequenceNumber = this.sequenceNumber;
            comManipulation.ManipulationType = (byte)this.manipulationType;
            comManipulation.ManipulationDuration = this.manipulationDuration;
            comManipulation.ManipulationDurationType = (byte)this.manipulationDurationType;
            comManipulation.ManipulationMode = (byte)this.manipulationMode;
            comManipulation.ManipulationTarget = this.manipulationTarget;
            comManipulation.ManipulationTargetValue = this.manipulationTargetValue;

            // For FactorLinear each value is narrowed to a 32-bit float and its bit pattern is
            // carried in the uint field, e.g. 1.5 becomes 0x3FC00000; GetBytes and ToUInt32 use
            // the same byte order, so the pattern is kept on any machine. Narrowing to float drops
            // precision beyond about seven significant digits.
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
                // Other types round to a whole number with Convert's round-half-to-even rule, e.g.
                // 2.5 gives 2 and 3.5 gives 4. Negative values go through Int32 and are
                // reinterpreted as two's complement, so -1 becomes 4294967295; values outside the
                // Int32 or UInt32 range make Convert throw OverflowException.
                comManipulation.ManipulationValue1 = this.manipulationValue1 < 0 ? unchecked((uint)Convert.ToInt32(this.manipulationValue1)) : Convert.ToUInt32(this.manipulationValue1);
                comManipulation.ManipulationValue2 = this.manipulationValue2 < 0 ? unchecked((uint)Convert.ToInt32(this.manipulationValue2)) : Convert.ToUInt32(this.manipulationValue2);
                comManipulation.ManipulationValue3 = this.manipulationValue3 < 0 ? unchecked((uint)Convert.ToInt32(this.manipulationValue3)) : Convert.ToUInt32(this.manipulationValue3);
            }

            comManipulation.MinValue = this.minValue;
            comManipulation.MaxValue = this.maxValue;
            // Writes 1 for true and 0 for false.
            comManipulation.MinMaxMode = Convert.ToByte(this.minMaxMode);
            comManipulation.BaseDataType = (byte)this.baseDataType;

            return comManipulation;

#pragma warning restore SA1305 // Field names must begin with lower-case letter
        }
    }
}
