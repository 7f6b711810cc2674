/*
 * Creates a load characteristic calculator for an axis from the load characteristic data of its
 * load group's load cycle.
 */
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainServices.LoadCharacteristic;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class LoadCharacteristicCalculatorFactory : ILoadCharacteristicCalculatorFactory
    {
        private readonly IReadOnlyProject _project;

        public LoadCharacteristicCalculatorFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        public ILoadCharacteristicCalculator Create(string axisId)
        {
            IReadOnlyLoadCycle loadCycle = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();

            LoadCharacteristicData data = null;
            // Data stays null when the axis, load group or load cycle is missing. The Try result
            // is discarded, so a calculator is always returned, possibly holding null.
            _ = loadCycle?.TryGetLoadCharacteristicData(out data);

            return new LoadCharacteristicCalculator(data);
        }
    }
}
