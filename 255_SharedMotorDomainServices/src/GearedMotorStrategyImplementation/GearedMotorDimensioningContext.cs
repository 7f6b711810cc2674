/*
 * Bundles the inputs for one geared-motor dimensioning run into an object whose properties can be
 * read but not changed after construction. GearedMotorAndDriveSystemAllRatiosStrategyBase reads
 * its loads, filters, voltages, portfolio selection and specifications. The two constructors
 * differ only in whether the standard supply system is passed in or left as UNKNOWN.
 */
using System.Collections.Generic;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.GearedMotorStrategyImplementation
{
    /// <summary>
    /// All properties except StdSupplySystem are nullable, so readers must handle a context built
    /// with missing parts.
    /// </summary>
    public class GearedMotorDimensioningContext
    {
        public MotorPortfolioSelectionSettings? PortfolioSelection { get; }
        public GearedSpecificDimSpecs? GearedSpecificDimSpecs { get; }
        public MotorDimensioningSpecifications? MotorDimensioningSpecifications { get; }
        public ProductFilterSettings? Filters { get; }
        public IMotorOrDriveSystemVoltageData? Voltages { get; }
        /// <summary>
        /// These are the loads acting at the gearbox output, and the gearbox validation and
        /// preliminary checks use them.
        /// </summary>
        public AllLoadsAtStage? LoadsOnGearboxOutput { get; }
        public IReadOnlyList<MotorFreqConvCombinationData>? Combinations { get; }
        public StandardSupplySystem StdSupplySystem { get; }

        /// <summary>
        /// Leaves the supply system as UNKNOWN, for callers that do not know it.
        /// </summary>
        public GearedMotorDimensioningContext(MotorPortfolioSelectionSettings? portfolioSelection,
            GearedSpecificDimSpecs? gearedSpecificDimSpecs,
            MotorDimensioningSpecifications? motorDimensioningSpecifications,
            ProductFilterSettings? filters,
            IMotorOrDriveSystemVoltageData? voltages, 
            AllLoadsAtStage? loadsOnGearboxOutput,
            IReadOnlyList<MotorFreqConvCombinationData>? combinations)
        {
            PortfolioSelection = portfolioSelection;
            GearedSpecificDimSpecs = gearedSpecificDimSpecs;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            Filters = filters;
            Voltages = voltages;
            LoadsOnGearboxOutput = loadsOnGearboxOutput;
            Combinations = combinations;
            StdSupplySystem = StandardSupplySystem.UNKNOWN;
        }

        /// <summary>
        /// This constructor takes a List rather than a read-only list and sets the supply system
        /// explicitly; assumedFcSeriesId is not stored.
        /// </summary>
        public GearedMotorDimensioningContext(MotorPortfolioSelectionSettings? portfolioSelection,
            GearedSpecificDimSpecs? gearedSpecificDimSpecs,
            MotorDimensioningSpecifications? motorDimensioningSpecifications,
            ProductFilterSettings? filters,
            IMotorOrDriveSystemVoltageData? voltages, 
            AllLoadsAtStage? loadsOnGearboxOutput,
            List<MotorFreqConvCombinationData>? combinations,
            StandardSupplySystem stdSupplySystem,
            int assumedFcSeriesId)
        {
            PortfolioSelection = portfolioSelection;
            GearedSpecificDimSpecs = gearedSpecificDimSpecs;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            Filters = filters;
            Voltages = voltages;
            LoadsOnGearboxOutput = loadsOnGearboxOutput;
            // The list is stored behind the read-only interface, so the context does not change
            // it, though the caller still can.
            Combinations = combinations;
            StdSupplySystem = stdSupplySystem;
        }
    }
}
