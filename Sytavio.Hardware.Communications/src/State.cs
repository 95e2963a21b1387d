namespace Sytavio.Hardware.Communications
{
    using System.Text;

    /// <summary>
    /// Current status of the device
    /// </summary>
    public class State
    {
        /// <summary>
        /// The application.
        /// </summary>
        public readonly ApplicationState Application;

        /// <summary>
        /// The busses.
        /// </summary>
        public readonly BusState[] Busses;

        /// <summary>
        /// Initializes a new instance of the <see cref="State"/> class.
        /// </summary>
        /// <param name="status">
        /// The status.
        /// </param>
        internal State(NativeDatatypes.COM_Status status)
        {
            this.Application = (ApplicationState)status.Application;
            this.Busses = new BusState[status.NumberOfBus];

            for (int i = 0; i < status.NumberOfBus; i++)
            {
                this.Busses[i] = (BusState)status.Bus[i];
            }
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var s = new StringBuilder();
            s.AppendFormat("ApplicationState: {0}", this.Application);
            s.AppendLine();
            s.AppendFormat("Number of Busstates: {0}: ", this.Busses.Length);

            foreach (BusState busState in this.Busses)
            {
                s.AppendFormat("[{0}] ", busState);
            }

            return s.ToString();
        }
    }
}
