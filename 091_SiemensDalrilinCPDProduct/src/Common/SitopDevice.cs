using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    /// <summary>
    /// Das SitopDevice wird als Datenobjekt für Auswahlen genutzt.
    /// Es beinhaltet die Info, ob die Gruppe angezeigt werden soll.
    /// </summary>
    public sealed class SitopDevice : ISitopOption, IEquatable<SitopDevice>
    {
        /// <summary>
        /// Computed on every read, so it follows later changes to Device.
        /// </summary>
        public string Name => GetName();
        public IReadOnlyDevice Device { get; set; }
        /// <summary>
        /// Über diese Eigenschaft wird eingestellt ob die TIA-Gruppe angezeigt
        /// werden soll.
        /// </summary>
        public bool ShowPath { get; }
        /// <summary>
        /// Der Artikel wird für die Umprojektierung von ET200MP auf ET200SP verwendet. 
        /// </summary>
        public IReadOnlyArticle Article { get; set; }
        public bool IsSelected { get; set; }

        /// <param name="device">Device, das als Option angezeigt werden soll</param>
        /// <param name="article">Artikel, der für die Umprojektierung von ET200MP auf ET200SP verwendet wird</param>
        /// <param name="showPath">Gibt an, ob Name und TIA-Gruppe angezeigt werden soll oder nur der Name</param>
        public SitopDevice(IReadOnlyDevice device, IReadOnlyArticle article, bool showPath)
        {
            Device = device;
            Article = article;
            ShowPath = showPath;
        }

        public override string ToString()
        {
            if (!ShowPath)
            {
                return Name;
            }

            return $"{Name} ({Device.GetGroup().GetFullGroupPath(true)})";
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SitopDevice);
        }

        /// <summary>
        /// Equality and the hash both rest only on Device.Id, so Device must be non-null on both
        /// sides, and Device must not be replaced while the option sits in a hash-based collection.
        /// </summary>
        public bool Equals(SitopDevice other)
        {
            return other != null &&
                   Device.Id == other.Device.Id;
        }

        public override int GetHashCode()
        {
            return Device.Id.GetHashCode();
        }

        private string GetName()
        {
            // Without a device the name is empty instead of throwing.
            if (Device is null)
            {
                return string.Empty;
            }

            // Only devices of the ET200SP device type get the power-supply label, localized with
            // the current UI culture at each read.
            if (Device.DeviceType.DeviceTypeId == Siemens.Dalrilin.CPD.Common.Constants.ET200SPDeviceTypeId)
                return $"{Device.GetName()} - {TextProvider.GetText("Cpd_PowerSupply", CultureInfo.CurrentUICulture)}";
            else
            {
                return Device.GetName();
            }
        }
    }
}
