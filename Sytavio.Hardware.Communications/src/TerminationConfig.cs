namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    ///     Configuring of the bus termination.
    /// </summary>
    public class TerminationConfig
    {
        /// <summary>
        ///     The term infos.
        /// </summary>
        private readonly IList<TermInfo> termInfos = new List<TermInfo>();

        /// <summary>
        ///     Gets the term infos.
        /// </summary>
        /// <value>
        ///     The term infos.
        /// </value>
        public IEnumerable<TermInfo> TermInfos
        {
            get
            {
                return this.termInfos;
            }
        }

        /// <summary>
        ///     Adds the term information.
        /// </summary>
        /// <param name="termInfo">The term information.</param>
        public void AddTermInfo(TermInfo termInfo)
        {
            if (termInfo == null)
            {
                throw new ArgumentNullException("termInfo");
            }

            this.termInfos.Add(termInfo);
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Number of TermInfos: {0}", this.termInfos.Count));

            foreach (TermInfo termInfo in this.termInfos)
            {
                sb.AppendLine(termInfo.ToString());
            }

            return sb.ToString();
        }
    }
}
