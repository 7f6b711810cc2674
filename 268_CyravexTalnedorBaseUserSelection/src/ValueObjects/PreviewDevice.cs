/*
 * Describes a device for preview: its type, its name, the articles it holds and, optionally, the
 * name of its parent device. Every value is settable after construction.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects
{
    /// <summary>
    /// Shows name and type in the debugger instead of the bare type name.
    /// </summary>
    [DebuggerDisplay("Name={DeviceName}, DeviceType={DeviceType}")]
    public class PreviewDevice
    {
        public PreviewDevice(string deviceType, string deviceName, IEnumerable<PreviewArticle> articles, string parentName)
        {
            Articles = articles;
            ParentName = parentName;
            DeviceName = deviceName;
            DeviceType = deviceType;
        }

        /// <summary>
        /// Passes null for ParentName.
        /// </summary>
        public PreviewDevice(string deviceType, string deviceName, IEnumerable<PreviewArticle> articles) : this(deviceType, deviceName, articles, null)
        {
        }

        public IEnumerable<PreviewArticle> Articles { get; set; }

        public string DeviceName { get; set; }

        public string DeviceType { get; set; }

        /// <summary>
        /// Name of a device which is the parent of this one.
        /// </summary>
        public string ParentName { get; set; }
    }
}
