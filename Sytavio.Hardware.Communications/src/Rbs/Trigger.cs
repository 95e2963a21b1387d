/*
 * Holds one trigger's settings as public properties, with Mode defaulting to Equal; without an
 * Equals override, list lookups compare Trigger objects by reference.
 */
using System.ComponentModel;

namespace Sytavio.Hardware.Communications.Rbs
{
    public class Trigger
    {
        [Browsable(true)]
        public TriggerType TargetType { get; set; }

        [Browsable(true)]
        public TriggerMode Mode { get; set; } = TriggerMode.Equal;

        [Browsable(true)]
        public uint Source { get; set; }

        [Browsable(true)]
        public uint Value { get; set; }
        
        [Browsable(true)]
        public uint Hysterese { get; set; }
    }
}
