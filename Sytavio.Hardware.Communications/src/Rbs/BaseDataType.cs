namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// Basic data type, for used in variant structure.
    /// </summary>
    public enum BaseDataType : byte
    {
        NOT_DEFINED = 0,
        UINT8 = 1,
        INT8 = 2,
        UINT16 = 3,
        INT16 = 4,
        UINT32 = 5,
        INT32 = 6,
        UINT64 = 7,
        INT64 = 8,
        FLOAT32 = 9,
        FLOAT64 = 10,
        ASCIISTRING = 11,
        UNICODE2STRING = 12,
        BYTEFIELD = 13,
        BITFIELD = 14,
        OTHER = 15
    }
}
