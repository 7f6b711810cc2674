namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// DqConnection table row containing all cell values
    /// beginning from left to right.
    /// </summary>
    public class DqConnectionsRow
    {
        /// <summary>
        /// Numbering row
        /// </summary>
        public string Numbering { get; set; }

        /// <summary>
        /// Name of the from column
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Name of the fromPort column
        /// </summary>
        public string FromPort { get; set; }

        /// <summary>
        /// Name of the To column
        /// </summary>
        public string To { get; set; }

        /// <summary>
        /// Name of the ToPort column
        /// </summary>
        public string ToPort { get; set; }

        /// <summary>
        /// Length of the cable section.
        /// </summary>
        public string Lenght { get; set; }

        /// <summary>
        /// Calculated length of the cable section
        /// </summary>
        public string RecommendedLenght { get; set; }

        /// <summary>
        /// Comment on the cable section
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// The status icon of the cable section,
        /// if it has a faulty configuration.
        /// null if it has a valid configuration.
        /// </summary>
        public byte[] StatusIcon { get; set; }
    }
}
