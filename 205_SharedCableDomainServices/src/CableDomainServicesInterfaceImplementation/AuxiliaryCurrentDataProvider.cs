/*
 * Looks up a sensor module by order number through the cable database adapter and reports its
 * CurrentCarryionCapacity as a 24 V consumption value, either as a list entry or as a plain
 * double. The CE and Momo interface methods both delegate to one private lookup, so both consumers
 * get the same number for the same order number. The injected adapter is the only state. Clones
 * share that adapter, and every instance of this type compares equal to every other because the
 * adapter is left out of comparison.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation
{
    public class AuxiliaryCurrentDataProvider : EqualityComparerBase<AuxiliaryCurrentDataProvider>, IAuxiliaryCurrentDataProvider, ICable24VConsumptionProviderForCe, ICloneable<ICable24VConsumptionProviderForCe>, ICable24VConsumptionProviderForMomo, ICloneable<ICable24VConsumptionProviderForMomo>, ICloneable<AuxiliaryCurrentDataProvider>
    {
        public AuxiliaryCurrentDataProvider(IDBAdapterForCables dbAdapterForCables)
        {
            this.DbAdapterForCables = dbAdapterForCables;
        }

        private IDBAdapterForCables DbAdapterForCables { get; }

        /// <summary>
        /// Strips hyphens from the order number before the lookup. Returns an empty list when no
        /// sensor module matches or when the module has no capacity. Otherwise it returns one entry
        /// labelled "SMC" with the capacity passed as both SZDouble values; for example, a capacity
        /// of 0.2 gives ("SMC", 0.2, 0.2).
        /// </summary>
        public List<AuxCurrentConsumption> GetAuxCurrentConsumption(string orderNumber, string shortOptions)
        {
            List<AuxCurrentConsumption> result = new List<AuxCurrentConsumption>();
            var sensorModule = this.DbAdapterForCables.GetSensorModuleFromOrderNumber(orderNumber.RemoveHyphens());

            if (sensorModule != null)
            {
                if (sensorModule.CurrentCarryionCapacity.HasValue)
                {
                    result.Add(new AuxCurrentConsumption("SMC", new SZDouble(sensorModule.CurrentCarryionCapacity.Value), new SZDouble(sensorModule.CurrentCarryionCapacity.Value)));
                }
            }

            return result;
        }

        public string GetProductSeriesName(IProductDataID productDataId, CancellationToken cancelToken)
        {
            return string.Empty;
        }

        /// <summary>
        /// Get the current needed by a sensor module.
        /// </summary>
        /// <param name="orderNumber">The order number.</param>
        /// <returns>Ampere.</returns>
        public double GetSensorModuleConsumptionCe(string orderNumber)
        {
            return GetSensorModuleConsumption(orderNumber);
        }

        public double GetSensorModuleConsumptionMomo(string orderNumber)
        {
            return GetSensorModuleConsumption(orderNumber);
        }

        /// <summary>
        /// Strips hyphens before the lookup, as GetAuxCurrentConsumption does. A missing module and
        /// a module without a capacity both give 0, the same result as a module whose capacity is
        /// 0.
        /// </summary>
        private double GetSensorModuleConsumption(string orderNumber)
        {
            var sensorModule = this.DbAdapterForCables.GetSensorModuleFromOrderNumber(orderNumber.RemoveHyphens());

            if (sensorModule != null)
            {
                if (sensorModule.CurrentCarryionCapacity.HasValue)
                {
                    return sensorModule.CurrentCarryionCapacity.Value;
                }
            }

            return 0;
        }

        /// <summary>
        /// Both explicit Clone implementations return the same concrete copy. That copy reuses the
        /// adapter instance rather than duplicating it.
        /// </summary>
        ICable24VConsumptionProviderForCe ICloneable<ICable24VConsumptionProviderForCe>.Clone()
        {
            return this.Clone();
        }

        ICable24VConsumptionProviderForMomo ICloneable<ICable24VConsumptionProviderForMomo>.Clone()
        {
            return this.Clone();
        }

        public AuxiliaryCurrentDataProvider Clone()
        {
            return new AuxiliaryCurrentDataProvider(this.DbAdapterForCables);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            if (!(obj is AuxiliaryCurrentDataProvider))
            {
                return false;
            }

            // DB adapter has no state here. => not needed for comparison.
            return true;
        }

        /// <summary>
        /// A constant hash keeps GetHashCode consistent with Equals, which treats all instances of
        /// this type as equal. As a result, every instance lands in the same bucket of a hashed
        /// collection.
        /// </summary>
        public override int GetHashCode()
        {
            return 123;
        }
    }
}
