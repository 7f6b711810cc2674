namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Data generated from Bring-Item, to be printed as the
    /// article data section in the dossier.
    /// </summary>
    public class ArticleData
    {
        /// <summary>
        /// Icon of the product
        /// </summary>
        public byte[] Icon { get; set; }

        /// <summary>
        /// Article number of the configured product
        /// </summary>
        public string ArticleNumber { get; set; }

        /// <summary>
        /// Description of the configured product
        /// </summary>
        public string Description { get; set; }
    }
}
