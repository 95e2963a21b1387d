using System;

namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Generic container for bus dependened messages.
    /// </summary>
    public interface IContainer
    {
        ushort Count { get;}
        ushort Length { get;}
        IntPtr PPMessages { get; }
        void AddMessage(IContainedMessage containedMessage);
    }
}
