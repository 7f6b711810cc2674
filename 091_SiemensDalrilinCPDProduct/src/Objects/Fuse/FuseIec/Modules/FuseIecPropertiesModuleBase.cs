/*
 * Base properties module for IEC fuse devices, in the "properties" category and titled
 * "SpecialProductProperties". It is always visible, builds no view model and ignores change and
 * hide events. Its only real work is supplying device details for display.
 */
using System.ComponentModel;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules
{
    public class FuseIecPropertiesModuleBase : CustomDevicePropertiesModule
    {
        /// <summary>
        /// Each access builds a new instance instead of returning a shared one.
        /// </summary>
        public static FuseIecPropertiesModuleBase ReferenceInstance => new();

        public override string Category
        {
            get
            {
                return "properties";
            }
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("SpecialProductProperties", culture);
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }

        public override INotifyPropertyChanged? OnShow(IReadOnlyDevice device)
        {
            return null;
        }

        /// <summary>
        /// The MLFB comes from the device's first article and is null when the device is null or
        /// has no articles. The equipment identifier is shown read-only.
        /// </summary>
        public override IDeviceDetails GetDeviceDetails(IReadOnlyDevice device)
        {
            return new DeviceDetails()
            {
                Mlfb = device?.GetArticles().FirstOrDefault()?.Mlfb,
                EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.OnlyReadable
            };
        }
    }
}
