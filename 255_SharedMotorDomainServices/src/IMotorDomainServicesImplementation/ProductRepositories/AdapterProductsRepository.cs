/*
 * Resolves gearbox adapter product data through the database adapter and memoizes each lookup per
 * repository instance. An adapter id from the configuration wins; the pair of adapter and gearbox
 * order numbers is tried only when the id is missing or finds nothing. Both caches store null
 * results as well, so a lookup that found nothing is not repeated.
 */
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ProductRepositories
{
    public class AdapterProductsRepository
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        /// <summary>
        /// Entries are only ever added, so the cache grows for the repository's lifetime.
        /// </summary>
        private readonly Dictionary<string, GearBoxAdapterProductData?> _adapterProductsCacheByAdapterId;

        /// <summary>
        /// The key pairs the adapter order number with the gearbox order number, which may be null;
        /// (A, G1) and (A, G2) are cached and queried separately.
        /// </summary>
        private readonly Dictionary<(string, string), GearBoxAdapterProductData?> _adapterProductsCacheByFullOrderNo;

        public AdapterProductsRepository(IDBAdapterForMotors dbAdapterForMotors)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _adapterProductsCacheByAdapterId = new Dictionary<string, GearBoxAdapterProductData?>();
            _adapterProductsCacheByFullOrderNo = new Dictionary<(string, string), GearBoxAdapterProductData?>();
        }

        public GearBoxAdapterProductData? GetAdapterProduct(string? adapterIdFromConfig, string? adapterFullOrderNo, string? gearboxFullOrderNo)
        {
            // An id cached as unresolved still yields null, so the order-number lookup runs as
            // fallback on every such call, served from its own cache after the first.
            return GetProductByAdapterId(adapterIdFromConfig) ?? 
                   GetProductByFullOrderNo(adapterFullOrderNo, gearboxFullOrderNo);
        }

        private GearBoxAdapterProductData? GetProductByFullOrderNo(string? fullOrderNo, string? gearboxFullOrderNo)
        {
            if (_dbAdapterForMotors == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(fullOrderNo))
            {
                return null;
            }

            if (!_adapterProductsCacheByFullOrderNo.ContainsKey((fullOrderNo, gearboxFullOrderNo)))
            {
                var adapterProduct = _dbAdapterForMotors.GetGearBoxAdapterByFullOrderNo(fullOrderNo, gearboxFullOrderNo);
                _adapterProductsCacheByFullOrderNo.Add((fullOrderNo, gearboxFullOrderNo), adapterProduct);
            }

            return _adapterProductsCacheByFullOrderNo[(fullOrderNo, gearboxFullOrderNo)];
        }

        private GearBoxAdapterProductData? GetProductByAdapterId(string? adapterId)
        {
            if (_dbAdapterForMotors == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(adapterId))
            {
                return null;
            }

            if (!_adapterProductsCacheByAdapterId.ContainsKey(adapterId))
            {
                var adapterProduct = _dbAdapterForMotors.GetGearBoxAdapterByAdapterId(adapterId);
                _adapterProductsCacheByAdapterId.Add(adapterId, adapterProduct);
            }

            return _adapterProductsCacheByAdapterId[adapterId];
        }
    }
}
