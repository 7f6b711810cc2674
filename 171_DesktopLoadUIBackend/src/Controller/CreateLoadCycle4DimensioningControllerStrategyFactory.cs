/*
 * Builds a CreateLoadCycle4DimensioningControllerStrategy for an axis from dependencies captured
 * once, so callers only need to supply the axis. Every strategy it creates shares the same change
 * observer and both calculator factories.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Backend.Controller
{
    public interface ICreateLoadCycle4DimensioningControllerStrategyFactory
    {
        ICreateLoadCycle4DimensioningControllerStrategy Create(IAxis axis);
    }

    public class CreateLoadCycle4DimensioningControllerStrategyFactory : ICreateLoadCycle4DimensioningControllerStrategyFactory
    {
        private readonly IChangeObserver _changeObserver;
        private readonly ILoadCycle4DimensioningCalculatorFactory _loadCycle4DimensioningCalculatorFactory;
        private readonly IElectricalBrakingRampCalculatorFactory _electricalBrakingRampCalculatorFactory;

        public CreateLoadCycle4DimensioningControllerStrategyFactory(IChangeObserver changeObserver, ILoadCycle4DimensioningCalculatorFactory loadCycle4DimensioningCalculatorFactory, IElectricalBrakingRampCalculatorFactory electricalBrakingRampCalculatorFactory)
        {
            _changeObserver = changeObserver;
            _loadCycle4DimensioningCalculatorFactory = loadCycle4DimensioningCalculatorFactory;
            _electricalBrakingRampCalculatorFactory = electricalBrakingRampCalculatorFactory;
        }

        /// <summary>
        /// Nothing is cached: two calls with the same axis return two separate strategy instances,
        /// both wired to the same shared observer and factories.
        /// </summary>
        public ICreateLoadCycle4DimensioningControllerStrategy Create(IAxis axis)
        {
            return new CreateLoadCycle4DimensioningControllerStrategy(axis, _changeObserver, _loadCycle4DimensioningCalculatorFactory, _electricalBrakingRampCalculatorFactory);
        }
    }
}
