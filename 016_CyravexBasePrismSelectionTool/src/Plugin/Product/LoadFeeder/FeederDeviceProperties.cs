/*
 * Describes one feeder device for display through settable identification and curve properties. It
 * also keeps the device it was built for: the constructor stores that device, and NavigateTo
 * passes it to the given navigation service. The debugger shows name, type and order number.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using System.Diagnostics;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    [DebuggerDisplay("{DisplayName,nq} ({FeederDeviceType} - {OrderNumber})")]
    public class FeederDeviceProperties : IFeederDeviceProperties, INavigable
    {
        private readonly IReadOnlyDevice _limiter;

        public FeederDeviceProperties(IReadOnlyDevice limiter)
        {
            _limiter = limiter;
        }

        public string DisplayName { get; set; }
        public FeederDeviceType FeederDeviceType { get; set; }
        public string[] LetThroughEnergyCurve { get; set; }
        public string Manufacturer { get; set; }
        public int NominalCurrentEnergyCurve { get; set; }

        public string OrderNumber { get; set; }

        public string[] TrippingCurve { get; set; }

        public void NavigateTo(INavigationService navigationService)
        {
            navigationService.Navigate(_limiter);
        }
    }
}
