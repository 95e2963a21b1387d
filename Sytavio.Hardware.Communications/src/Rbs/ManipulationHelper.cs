/*
 * Orders manipulations for sending. Any manipulation with a trigger whose TargetType is not
 * NotActive moves to the front in input order with SequenceNumber 0, and the rest follow with 1,
 * 2, 3 in input order. Example: A untriggered, B triggered, C untriggered gives B(0), A(1), C(2).
 * The input objects themselves are changed.
 */
using System.Collections.Generic;

namespace Sytavio.Hardware.Communications.Rbs
{
    internal static class ManipulationHelper
    {
        public static IEnumerable<Manipulation> FormSequence(IEnumerable<Manipulation> manipulations)
        {
            List<Manipulation> manipulationsList = new List<Manipulation>();
            byte sequenceValue = 0;
            byte insertionPosition = 0;
            foreach (Manipulation manipulation in manipulations)
            {
                bool triggerFound = false;
                foreach (Trigger trigger in manipulation.Triggers)
                {
                    if (trigger.TargetType != TriggerType.NotActive)
                    {
                        triggerFound = true;
                        break;
                    }
                }

                if (triggerFound)
                {
                    manipulation.SequenceNumber = 0;
                    manipulationsList.Insert(insertionPosition, manipulation);
                    insertionPosition++;
                }
                else
                {
                    // Incremented before use, so the first untriggered manipulation gets 1.
                    sequenceValue++;
                    manipulation.SequenceNumber = sequenceValue;
                    manipulationsList.Add(manipulation);
                }
            }

            return manipulationsList.AsReadOnly();
        }
    }
}
