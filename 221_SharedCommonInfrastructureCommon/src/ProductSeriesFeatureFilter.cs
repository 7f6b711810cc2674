using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons
{
    /// <summary>
    /// Shared service for filtering based on product series feature toggles.
    /// </summary>
    public sealed class ProductSeriesFeatureFilter : IProductSeriesFeatureFilter
    {
        /// <summary>
        /// Series ids hidden by switches that are off; ids not listed here are always available.
        /// </summary>
        private readonly HashSet<int> _unavailableSeries;
        private readonly HashSet<string> _unavailableTerminalModules;

        /// <summary>
        /// The constructor for sizer product series feature filter.
        /// </summary>
        /// <param name="featureToggleState"></param>
        public ProductSeriesFeatureFilter(IFeatureToggleState featureToggleState)
        {
            // Starts empty, so a null toggle state leaves every series and terminal module
            // available.
            _unavailableSeries = [];
            _unavailableTerminalModules = [];

            // Each switch adds its own ids, and a switch that is on adds nothing, so the sets are
            // the union of all switches that are off.
            if (featureToggleState is not null && !featureToggleState.ELVFutureProductSeries)
            {
                _unavailableSeries.Add(2070);
                _unavailableSeries.Add(2080);
                _unavailableSeries.Add(710);
                _unavailableSeries.Add(90030);
            }

            if (featureToggleState is not null && !featureToggleState.ELVIntegratedConverter)
            {
                _unavailableSeries.Add(750);
                _unavailableSeries.Add(751);
                _unavailableSeries.Add(752);
                _unavailableSeries.Add(761);
                _unavailableSeries.Add(90014);
                _unavailableSeries.Add(90015);
                _unavailableSeries.Add(90016);
                _unavailableSeries.Add(90017);
            }

            // This switch hides two series and also the terminal module named TM41_3.
            if (featureToggleState is not null && !featureToggleState.EnableCU3203)
            {
                _unavailableSeries.Add(66000);
                _unavailableSeries.Add(63300);
                _unavailableTerminalModules.Add("TM41_3");
            }

            if (featureToggleState is not null && !featureToggleState.EnableGeared1FZ1)
            {
                _unavailableSeries.Add(630);
            }
        }

        /// <summary>
        /// Checks if the product series is available.
        /// </summary>
        /// <param name="seriesId">The series id to be checked.</param>
        /// <returns>True if it is available, other way false.</returns>
        public bool IsAvailable(int seriesId)
        {
            // Fixed at construction; later switch changes take effect only in a new instance.
            return !_unavailableSeries.Contains(seriesId);
        }

        /// <summary>
        /// Checks if the product terminal module is available.
        /// </summary>
        /// <param name="terminalModuleName">The terminal module name to be checked.</param>
        /// <returns>True if it is available, other way false.</returns>
        public bool IsAvailableTerminalModule(string terminalModuleName)
        {
            // Name lookup uses the default string comparer, so it is case sensitive and needs the
            // exact spelling.
            return !_unavailableTerminalModules.Contains(terminalModuleName);
        }
    }
}
