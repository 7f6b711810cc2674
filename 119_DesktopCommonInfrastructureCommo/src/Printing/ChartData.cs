namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Data generated from Bring-Item, to be printed as the
    /// chart section in the dossier.
    /// </summary>
    public sealed class ChartData : GeneralData
    {
        /// <summary>
        /// Chart displayed in dossier
        /// </summary>
        public byte[] Chart { get; set; }
    }
}
