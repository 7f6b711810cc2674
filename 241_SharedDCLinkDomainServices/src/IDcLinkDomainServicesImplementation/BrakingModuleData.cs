/*
 * Reads braking module and braking resistor records through the injected frequency-converter
 * database adapter and turns them into arrangement data or a single DC link capacitance value. The
 * adapter is the only state; it is set once in the constructor, and each call queries it again, so
 * nothing is cached. Equality ignores that state: any two instances compare equal and share hash
 * code 1.
 */
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Interfaces.Internal;
using System;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainServices.IDcLinkDomainServicesImplementation
{
    /// <inheritdoc />
    public class BrakingModuleData : EqualityComparerBase<BrakingModuleData>, IBrakingModuleData
    {
        private readonly IDBAdapterForFreqConv _dbAdapater;

        /// <inheritdoc />
        public BrakingModuleData(IDBAdapterForFreqConv dbAdapater)
        {
            _dbAdapater = dbAdapater;
        }

        /// <inheritdoc />
        public BrakingModuleDataForArrangement GetBrakingModuleDataForArrangement(string moduleId, string resistorId)
        {
            Shared.Converter.DomainModel.FrequencyConverter.BrakingModuleData brakingModuleData = _dbAdapater.GetBrakingModuleDataById(moduleId);
            // An unknown module id ends the lookup with null before the resistor is fetched, so
            // callers must handle a null result.
            if (brakingModuleData == null)
            {
                return null;
            }

            // The resistor may be missing. The null-conditional reads below then pass null
            // continuous power and null resistance, while the module values still fill the result.
            BrakingResistorData brakingResistorData = _dbAdapater.GetBrakingResistorDataByID(resistorId);
            var dimensions = new ProductDimensions(
                (double?)brakingModuleData.Width,
                (double?)brakingModuleData.Height,
                (double?)brakingModuleData.Depth);
                
            return new BrakingModuleDataForArrangement(
                dimensions,
                brakingModuleData.DcLinkCurrentCarryingCapacity,
                brakingModuleData.TypeOfConstruction,
                (double?)brakingResistorData?.ContinuousPower,
                (double?)brakingResistorData?.Resistance,
                (double?)brakingModuleData.ElectronicsCurrentConsumption24V);
        }

        /// <inheritdoc />
        public SZDouble? GetDcLinkCapacitance(string id) => _dbAdapater.GetBrakingModuleDataById(id)?.Capacitance;

        /// <inheritdoc />
        public override bool Equals(object obj) => obj is BrakingModuleData;

        /// <inheritdoc />
        public override int GetHashCode() => 1;
    }
}
