/*
 * Declares read-write analyzer settings, each byte or ushort sized, covering intervals, a
 * threshold size, protocol choices and a target port, type and address.
 */
namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Analyzer configuration interface.
    /// </summary>
    public interface IAnalyzerConfiguration
    {
        byte AnalyzerConfigVersion { get; set; }
        byte TimeSourceChannel { get; set; }
        ushort DataInterval { get; set; }
        ushort StatisticInterval { get; set; }
        ushort ThreasholdSize { get; set; }
        byte TransportProtocol { get; set; }
        byte ProtocolFormat { get; set; }
        ushort TargetPort { get; set; }
        ushort TargetType { get; set; }
        /// <summary>
        /// The target address is kept as four separate bytes, IPv4_0 to IPv4_3.
        /// </summary>
        byte IPv4_0 { get; set; }
        byte IPv4_1 { get; set; }
        byte IPv4_2 { get; set; }
        byte IPv4_3 { get; set; }
    }
}
