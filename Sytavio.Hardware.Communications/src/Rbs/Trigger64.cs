/*
 * Holds a trigger with 64-bit Source, Value and Hysterese, and can narrow itself to a Trigger.
 */
namespace Sytavio.Hardware.Communications.Rbs
{
    using System;
    using System.ComponentModel;

    public class Trigger64
    {
        [Browsable(true)]
        public TriggerType TargetType { get; set; }

        [Browsable(true)]
        public TriggerMode Mode { get; set; } = TriggerMode.Equal;

        [Browsable(true)]
        public ulong Source { get; set; }

        [Browsable(true)]
        public ulong Value { get; set; }

        [Browsable(true)]
        public ulong Hysterese { get; set; }

        /// <summary>
        /// Convert.ToUInt32 throws OverflowException if any of the three values exceeds 4294967295;
        /// type and mode are copied unchanged.
        /// </summary>
        internal Trigger ToTrigger32() => new Trigger
        {
            Hysterese = Convert.ToUInt32(this.Hysterese),
            Mode = this.Mode,
            Source = Convert.ToUInt32(this.Source),
            TargetType = this.TargetType,
            Value = Convert.ToUInt32(this.Value)
        };
    }
}
