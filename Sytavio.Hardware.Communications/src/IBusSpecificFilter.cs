namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Bus specic filters, describing the filtering of containd message.
    /// </summary>
    public interface IBusSpecificFilter
    {
        bool IsEqual(IBusSpecificFilter other);
    }
}
