/*
 * Declares a filter list tied to one bus type and channel, filled through AddFilter or AddFilters,
 * which both return a bool, with the Count exposed as a byte.
 */
using System.Collections.Generic;

namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Filter configuration interface.
    /// </summary>
    public interface IFilterConfiguration : IBusTypeChannelId
    {
        bool SF { get; set; }
        bool AA { get; set; }
        byte Count { get; }
        bool AddFilter(IBusSpecificFilter busSpecificFilter);
        bool AddFilters(IEnumerable<IBusSpecificFilter> busSpecificFilterList);
    }
}
