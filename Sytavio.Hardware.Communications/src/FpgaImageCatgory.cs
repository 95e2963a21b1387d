namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Category of an FPGA image.
    /// </summary>
    public enum FpgaImageCatgory
    {
        UNKNOWN = 0,
        FALLBACK = 1,
        DISTRIBUTION = 2,
        APPLICATION = 3
    }
}
