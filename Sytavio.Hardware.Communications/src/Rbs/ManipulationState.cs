namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// State of RBS manipulation.
    /// </summary>
    public enum ManipulationState
    {
        /// <summary>
        /// RBS manipulation is Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// RBS manipulation is activ
        /// </summary>
        Active = 1,

        /// <summary>
        /// RBS manipulation is inactive
        /// </summary>
        Inactive = 2
    }
}
