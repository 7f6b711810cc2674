/*
 * Device properties module listed under the "properties" category and titled with the
 * SpecialProductProperties text. It is visible for every device but shows no view model: OnShow
 * returns null, and OnChange and OnHide do nothing. Its device details take the Mlfb of the
 * device's first article.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules
{
    public class MainSwitchDevicePropertiesModule : CustomDevicePropertiesModule
    {
        /// <summary>
        /// Each access creates a new instance rather than returning a shared one.
        /// </summary>
        public static MainSwitchDevicePropertiesModule ReferenceInstance => new MainSwitchDevicePropertiesModule();

        public override string Category => "properties";

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("SpecialProductProperties", culture);
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
            // Not needed
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            // Not needed
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            // Not needed
            return null;
        }

        public override IDeviceDetails GetDeviceDetails(IReadOnlyDevice device)
        {
            // A null device or a device without articles gives a null Mlfb; the display mode is
            // the enum's default value.
            return new DeviceDetails {Mlfb = device?.GetArticles().FirstOrDefault()?.Mlfb, EquipmentIdentifierDisplayMode = default(EquipmentIdentifierDisplayMode)};
        }
    }
}
