namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// DatasheetObject with text, url and the image
    /// </summary>
    public class DatasheetObject
    {
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public byte[] Image { get; set; }

        /// <summary>
        /// Gets or sets the text shown on the mouse ovwer.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the URL saved with the active document.
        /// </summary>
        public string Url { get; set; }
    }
}
