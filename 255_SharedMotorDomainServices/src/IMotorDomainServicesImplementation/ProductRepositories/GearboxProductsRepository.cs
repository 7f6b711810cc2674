/*
 * Looks up gearbox product data by full order number through the database adapter, with the
 * mounting position and lubricant fixed for the repository's lifetime. Results, including nulls,
 * are cached so each order number queries the database only once per instance.
 */
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ProductRepositories
{
    public class GearboxProductsRepository
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        private readonly MountingPositions _gbMountingPosition;

        private readonly GearLubricant _gearLubricant;

        /// <summary>
        /// The mounting position in the key is always the instance's own, so entries differ only by
        /// order number; the lubricant is not in the key because it never changes either.
        /// </summary>
        private readonly Dictionary<(string, MountingPositions), GearBoxProductData?> _gearboxProductsCache;

        public GearboxProductsRepository(IDBAdapterForMotors dbAdapterForMotors, MountingPositions gbMountingPosition, GearLubricant gearLubricant)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _gbMountingPosition = gbMountingPosition;
            _gearLubricant = gearLubricant;
            _gearboxProductsCache = new Dictionary<(string, MountingPositions), GearBoxProductData?>();
        }

        public GearBoxProductData? GetGearboxProduct(string? gearboxFullOrderNo)
        {
            if (_dbAdapterForMotors == null)
            {
                return null;
            }

            // Null or empty order numbers return null without touching the cache or the database.
            if (string.IsNullOrEmpty(gearboxFullOrderNo))
            {
                return null;
            }

            if (!_gearboxProductsCache.ContainsKey((gearboxFullOrderNo, _gbMountingPosition)))
            {
                var gearboxProduct = _dbAdapterForMotors.GetGearBoxByFullOrderNo(gearboxFullOrderNo, _gbMountingPosition,
                    _gearLubricant);
                _gearboxProductsCache.Add((gearboxFullOrderNo, _gbMountingPosition), gearboxProduct);
            }

            return _gearboxProductsCache[(gearboxFullOrderNo, _gbMountingPosition)];
        }

    }
}
