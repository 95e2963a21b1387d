namespace Sytavio.Hardware.Communications
{
    public enum ReplayBufferInfo
    {
        /// <summary>
        /// This flag shows, that the buffer is still able to store messages, 
        /// but the maximum is nearly reached.
        /// </summary>
        BufferIsAbleToStore = 0,

        /// <summary>
        /// This flag shows, that the buffer is not able to store any further messages, 
        /// because the maximum is already reached.
        /// </summary>
        BufferReachedMaxLimit = 1,
    }
}
