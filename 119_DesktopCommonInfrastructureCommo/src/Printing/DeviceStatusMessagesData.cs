using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Data generated from Bring-Item, to be printed as the
    /// device status messages section in the dossier.
    /// </summary>
    public class DeviceStatusMessage
    {
        /// <summary>
        /// StatusMessage label, including the highest status code, if applicable.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Icon depicting the status of the conveter
        /// </summary>
        public byte[] Icon { get; set; }

        /// <summary>
        /// All status messages of the converter.
        /// </summary>
        public string Details { get; set; }
    }

    /// <summary>
    /// Data for the device status messages section in the dossier.
    /// </summary>
    public sealed class DeviceStatusMessagesData
    {
        /// <summary>
        /// List of status messages to be displayed.
        /// </summary>
        public List<DeviceStatusMessage> MessageList { get; set; } = new List<DeviceStatusMessage>();

        /// <summary>
        /// DetailedInformation re InfoButton message
        /// </summary>
        public string DetailsLabel { get; set; }
    }
}
