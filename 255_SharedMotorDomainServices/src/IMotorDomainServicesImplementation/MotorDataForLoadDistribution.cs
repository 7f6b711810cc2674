/*
 * Tells load-distribution code which gearbox, if any, a geared motor selection uses. The
 * constructor builds a gearbox product repository from the database adapter and from the mounting
 * position and lubricant type in the geared dimensioning specs. GetGearBoxId then looks up the
 * gearbox by its full order number. Equality and hashing cover the product id, portfolio settings
 * and specs, but not the database adapter. Clone shares the adapter and product id and clones the
 * settings and specs.
 */
using System;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class MotorDataForLoadDistribution : EqualityComparerBase<MotorDataForLoadDistribution>, IMotorDataForLoadDistribution
    {
        //geared motor input data
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly MotorProductDataId _motorProductDataId;
        private readonly MotorPortfolioSelectionSettings _motorPortfolioSelectionSettings;
        private readonly GearedDimensioningSpecifications _gearedMotorDimSpecs;

        //gearbox product data
        private readonly ProductRepositories.GearboxProductsRepository _gearboxProductsRepository;

        public MotorDataForLoadDistribution(IDBAdapterForMotors dbAdapterForMotors, MotorProductDataId motorProductDataId, MotorPortfolioSelectionSettings motorPortfolioSelectionSettings, GearedDimensioningSpecifications gearedMotorDimSpecs)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _motorProductDataId = motorProductDataId;
            _motorPortfolioSelectionSettings = motorPortfolioSelectionSettings;
            _gearedMotorDimSpecs = gearedMotorDimSpecs;
            // When the specs or their geared part are null, the mounting position falls back to
            // its type's default. The lubricant type does the same on the next line. The
            // repository is built in every case.
            var mountingPosition = _gearedMotorDimSpecs?.GearedSpecificDimSpecs?.MountingPosition ?? default;
            _gearboxProductsRepository = new ProductRepositories.GearboxProductsRepository(_dbAdapterForMotors, mountingPosition, _gearedMotorDimSpecs?.MotorDimSpecs?.GearLubricantType ?? default);
        }
        /// <summary>
        /// Returns null in three cases: the gearbox portfolio is disabled, no gearbox order number
        /// is set, or the repository finds no gearbox or one without general data. Otherwise it
        /// returns the gearbox's id. The portfolio settings must be non-null, because IsEnabled is
        /// read without a null check.
        /// </summary>
        public string GetGearBoxId()
        {
            if (!_motorPortfolioSelectionSettings.GearboxPortfolio.IsEnabled
                || string.IsNullOrEmpty(_motorProductDataId?.GearboxFullOrderNo)) return null;

            var gearbox = _gearboxProductsRepository.GetGearboxProduct(_motorProductDataId.GearboxFullOrderNo);

            return gearbox?.GeneralData?.Id;
        }
        public override bool Equals(object obj)
        {
            // The type test comes first, so a null argument returns false before the reference
            // check.
            if (obj is not MotorDataForLoadDistribution other) return false;
            if (ReferenceEquals(this, other)) return true;

            // The three fields are compared in order, and the first mismatch ends the check.
            if (!_motorProductDataId.ObjectsEqual(other._motorProductDataId)) return false;

            if (!_motorPortfolioSelectionSettings.ObjectsEqual(other._motorPortfolioSelectionSettings)) return false;

            if (!_gearedMotorDimSpecs.ObjectsEqual(other._gearedMotorDimSpecs)) return false;

            return true;
        }

        public override int GetHashCode() =>
            HashCode.Combine(_motorProductDataId, _motorPortfolioSelectionSettings, _gearedMotorDimSpecs);

        public IMotorDataForLoadDistribution Clone()
        {
            // The portfolio settings are cloned without a null check, so Clone needs them
            // non-null. A null spec object stays null in the copy.
            return new MotorDataForLoadDistribution(
                _dbAdapterForMotors,
                _motorProductDataId,
                _motorPortfolioSelectionSettings.Clone(),
                _gearedMotorDimSpecs?.Clone()
            );
        }
    }
}
