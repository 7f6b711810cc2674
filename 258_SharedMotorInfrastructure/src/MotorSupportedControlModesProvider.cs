/*
 * Collects the control modes supported by any of the given motor series by querying the portfolio
 * database adapter once per series and merging each result with a set union, so every mode appears
 * once, in the order it was first seen.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;

namespace Shared.Motor.Infrastructure
{
    public class MotorSupportedControlModesProvider : IMotorSupportedControlModesProvider
    {
        private IDBAdapterForPortfolioSelection DbAdapterForPortfolio { get; }

        public MotorSupportedControlModesProvider(IDBAdapterForPortfolioSelection dbAdapterForPortfolio)
        {
            DbAdapterForPortfolio = dbAdapterForPortfolio;
        }

        public IReadOnlyList<ControlMode> GetSupportedControlModes(IReadOnlyList<int> seriesIds)
        {
            var supportedControlModes = new List<ControlMode>();

            // An empty series list yields an empty result without touching the adapter.
            foreach (var seriesId in seriesIds)
            {
                supportedControlModes = supportedControlModes.Union(DbAdapterForPortfolio.GetSupportedControlModesForMotorSeries(seriesId)).ToList();
            }

            return supportedControlModes.ToList();
        }
    }
}
