/*
 * Holds the summary section of the printout as text, pairing each setting (channel, channel width,
 * country, default WLAN, guard interval, Profinet) with its header string, plus a section title.
 */
namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects
{
    public class SummaryPrintObject
    {
        /// <summary>
        /// All values are strings, so any number or unit formatting must be done before they are
        /// assigned here.
        /// </summary>
        public string Channel { get; set; }
        public string ChannelHeader { get; set; }
        public string ChannelWidth { get; set; }
        public string ChannelWidthHeader { get; set; }
        public string Country { get; set; }
        public string CountryHeader { get; set; }
        public string DefaultWlan { get; set; }
        public string DefaultWlanHeader { get; set; }
        public string GuardInterval { get; set; }
        public string GuardIntervalHeader { get; set; }
        public string Profinet { get; set; }
        public string ProfinetHeader { get; set; }
        public string Title { get; set; }
    }
}
