using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel.LinearMotor;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

namespace Desktop.Motor.UI.Backend.LinearMotor.LinearMotorServiceInputFactory
{
    /// <summary>
    /// Abstract base class for service input factories, providing access to an axis.
    /// </summary>
    public abstract class LinearMotorServiceInputFactoryBase
    {
        /// <summary>
        /// Gets the IReadOnlyAxis object associated with this factory.
        /// </summary>
        public IReadOnlyAxis Axis { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearMotorServiceInputFactoryBase"/> class.
        /// </summary>
        /// <param name="axis">The IReadOnlyAxis object to be used by the factory.</param>
        protected LinearMotorServiceInputFactoryBase(IReadOnlyAxis axis)
        {
            Axis = axis;
        }

        /// <summary>
        /// Builds the linear-motor settings from the axis: portfolio selection settings, linear
        /// dimensioning specs and the data used to determine motor voltages.
        /// </summary>
        internal PortfolioAndDimSpecSettingsLinear GetPortfolioAndDimSpecSettings()
        {
            var determineMotorVoltages = ServiceInputFactoryBase.GetDataToDetermineMotorVoltages(Axis);

            var portfolioSettings = Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();
            // The dimensioning specs may be null when the axis has no motor; the portfolio
            // settings call above has no such guard and needs a non-null axis.
            var dimSpec = Axis?.GetMotor()?.GetLinearMotorDimSpecs();

            return new PortfolioAndDimSpecSettingsLinear(portfolioSettings, dimSpec, determineMotorVoltages);
        }

    }
}
