/*
 * Builds the input for the find-suitable-motors search from the current axis and motor settings.
 * It builds on the shared strategy base, which supplies Axis, Motor and the product filter and
 * sorting helpers. GetInputData gathers load data through the injected provider factory, portfolio
 * and dimensioning specifications read from the adapter, filter and sorting settings, and
 * auxiliary interfaces created for the axis. It bundles them into one FindSuitableMotorsInput.
 * Nothing is cached: every call reads the axis anew, so the input reflects the settings at the
 * moment of the call.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend
{
    public class SuitableMotorsControllerStrategy : AbstractSuitableMotorControllerStrategy<FindSuitableMotorsInput, FindSuitableMotorsResult>
    {
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        /// <summary>
        /// The axis and change observer go to the base class, which exposes the axis as Axis.
        /// </summary>
        public SuitableMotorsControllerStrategy(IAxis axis, IChangeObserver changeObserver, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(axis, changeObserver)
        {
            _loadDataProviderFactory = loadDataProviderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        public override FindSuitableMotorsInput GetInputData()
        {
            var loadRelatedData = GetLoadRelatedData();
            var portfolioAndDimSpecSettings = GetPortfolioAndDimSpecSettings();
            var filterAndSortingSettings = GetFilterAndSortingSettings();

            // Auxiliary interfaces are built from the whole axis object on each call.
            var auxiliaryInterfaces = _auxiliaryInterfacesFactory.Create(Axis);

            return new FindSuitableMotorsInput(loadRelatedData, portfolioAndDimSpecSettings, auxiliaryInterfaces, filterAndSortingSettings);
        }

        private FilterAndSortingSettings GetFilterAndSortingSettings()
        {
            ProductFilterSettings productFilterSettings = GetProductFilterSettings();
            SortingCriteria sortingCriteria = GetSortingCriteria();

            var filterAndSortingSettings = new FilterAndSortingSettings(productFilterSettings, sortingCriteria, false);
            return filterAndSortingSettings;
        }
        private PortfolioAndDimSpecSettings GetPortfolioAndDimSpecSettings()
        {
            var dataToDetermineMotorVoltages = GetDataToDetermineMotorVoltages();
            // A new reader is created per call and bound to the current Axis and Motor. Both
            // specification reads below come from it, and the geared result is split into its
            // motor part and its geared-specific part.
            var serviceInputReader = new Desktop.Motor.Infrastructure.Factories.ServiceInputFactories.ServiceInputReaderFromAdapter(Axis, Motor);
            MotorPortfolioSelectionSettings motorPortfolioSettings = serviceInputReader.ReadMotorPortfolioSettings();
            var gearedDimensioningSpecifications = serviceInputReader.ReadGearedDimensioningSpecifications();

            return new PortfolioAndDimSpecSettings(motorPortfolioSettings, gearedDimensioningSpecifications.MotorDimSpecs, gearedDimensioningSpecifications.GearedSpecificDimSpecs, dataToDetermineMotorVoltages);
        }

        private DataToDetermineMotorVoltages GetDataToDetermineMotorVoltages()
        {
            // Both the supply system and the divergent voltage come from the axis portfolio
            // settings. The voltage is passed on as its raw double Value.
            StandardSupplySystem standardSupplySystem = Axis.GetPortfolioSettings().GetStandardSupplySystem();
            double permanentlyDivergentSupplyVoltage = Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
            return new DataToDetermineMotorVoltages(standardSupplySystem, permanentlyDivergentSupplyVoltage);
        }

        private LoadRelatedData GetLoadRelatedData()
        {
            // The load data provider is created from the axis id rather than from the axis object.
            return new LoadRelatedData(_loadDataProviderFactory.Create(Axis.Id));
        }
    }
}
