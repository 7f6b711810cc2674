/*
 * Gives read access to one line module's catalogue data, chosen by an order number, transformer
 * winding count and parallel connection count. The product record is loaded lazily on first use
 * and cached, and most properties are read from it and fall back to defaults when there is no
 * order number or no product. Settings for parallel operation come from the first matching row of
 * a parallel product. Other methods take an explicit order number and query the adapters directly,
 * without the cache. Equality and cloning use only the three identifying values, so clones share
 * the database adapters but reload the product themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Help;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Parallel;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.LineModule
{
    public class LineModuleData : EqualityComparerBase<LineModuleData>, ILineModuleData, ILineModuleDataForDcLink
    {
        private readonly IDBAdapterForLineModules _lineModuleDb;
        private readonly IDBAdapterForConfigurableLink _configurableLinkDb;
        private readonly string _orderNumber;
        private readonly int? _numberOfTransformerWinding;
        private readonly int? _numberOfParallelConnections;
        /// <summary>
        /// Filled by GetLineModuleProductData only once a lookup succeeds. A null result is not
        /// cached, so the lookup runs again on the next access.
        /// </summary>
        private BaseLineModuleProductData _cachedProduct;

        public LineModuleData(IDBAdapterForLineModules lineModuleDb, IDBAdapterForConfigurableLink configurableLinkDb,
            string orderNumber = null, int? numberOfTransformerWinding = null, int? numberOfParallelConnections = null)
        {
            _lineModuleDb = lineModuleDb;
            _configurableLinkDb = configurableLinkDb;
            _orderNumber = orderNumber;
            _numberOfTransformerWinding = numberOfTransformerWinding;
            _numberOfParallelConnections = numberOfParallelConnections;
        }

        public bool TryGetProductData(string orderNumber, out BaseLineModuleProductData lineModuleProductData)
        {
            // Always queries the adapter for the order number passed in. It does not use or fill
            // the cache.
            lineModuleProductData = _lineModuleDb.GetLineModuleByOrderNumber(orderNumber);
            return lineModuleProductData != null;
        }

        public bool TryGetConfigurableLinkData(string orderNumber, out ConfigurableLinkData configurableLinkData)
        {
            if (TryGetProductData(orderNumber, out var lmProduct))
            {
                // The configurable link is found by the series and product IDs of the line module
                // found first. A missing line module or a missing link both end in false with a
                // null out value.
                configurableLinkData = _configurableLinkDb.GetConfigurableLinkData(lmProduct.GeneralData.SeriesId,
                    lmProduct.GeneralData.ProductId);
            }
            else
            {
                configurableLinkData = null;
            }

            return configurableLinkData != null;
        }

        public IEnumerable<BaseLineModuleProductData> GetLineModules(ProductFilterSettings productFilterSettings,
            bool isForCombi)
        {
            return _lineModuleDb.GetLineModules(productFilterSettings, isForCombi);
        }

        public ConverterDataForArrangement GetConverterDataForArrangement()
        {
            var data = GetLineModuleProductData();
            if (data == null)
            {
                // Gives null when there is no order number or no product record.
                return default;
            }

            return new LineModuleDataForArrangement(data.ElectricalData.RatedPower.Value,
                data.ElectricalData.MaxPower.Value, data.GeneralData.FrameSize, data.GeneralData.OrderNumber,
                data.GeneralData.ProductDimensions, data.ElectricalData.ElectronicsCurrentConsumption24V.Value,
                data.GeneralData.ProductType, data.ElectricalData.DcLinkCurrent.Value,
                data.GeneralData.TypeOfConstruction, data.ElectricalData.DCLinkCurrentCarryingCapacity);
        }

        public SZDouble? DcLinkCapacitance => GetLineModuleProductData()?.ElectricalData?.DcLinkCapacity;

        public Shared.Common.DomainModel.Commons.Enums.LineModule LineModuleType => GetLineModuleProductData()?.GeneralData?.LineModuleType ?? default;

        public bool IsDriveCliqCompatible => GetLineModuleProductData()?.GeneralData?.IsDriveCliqCompatible ?? default;

        public TypeOfConstruction TypeOfConstruction =>
            GetLineModuleProductData()?.GeneralData?.TypeOfConstruction ?? default;

        public bool IsMoveable => GetLineModuleProductData()?.GeneralData?.IsMoveable ?? default;

        /// <summary>
        /// Falls back to Right, not to the enum's default value, when no product is loaded.
        /// </summary>
        public ConnectableSide ConnectableSides =>
            GetLineModuleProductData()?.GeneralData.ConnectableSides ?? ConnectableSide.Right;

        public string FrameSize => GetLineModuleProductData()?.GeneralData.FrameSize ?? default;

        public ActiveInterfaceModuleData GetActiveInterfaceModuleData(string aimOrderNumber)
        {
            // Passes null as the second lookup argument and leaves the database call to resolve
            // it.
            return _lineModuleDb.GetActiveInterfaceModule(aimOrderNumber, null);
        }

        public BasicLineFilterData GetBasicLineFilterData(string blfOrderNumber)
        {
            return _lineModuleDb.GetBasicLineFilter(blfOrderNumber, null);
        }

        /// <summary>
        /// These three fall back to default values unless the product is a parallel line module and
        /// a matching row exists.
        /// </summary>
        public CuSeparation CuSeparation => GetParallelLineModuleRelatedData()?.CuSeparation ?? default;

        public bool IsCuSupportsSinumerik => GetParallelLineModuleRelatedData()?.IsCuSupportsSinumerik ?? default;

        public bool IsCuSyncNecessary => GetParallelLineModuleRelatedData()?.IsCuSyncNecessary ?? default;

        public IMaxDriveLineUpProvider GetMaxDriveLineUpProvider()
        {
            var data = GetLineModuleProductData();
            if (data == null)
            {
                return null;
            }
            // Null when no product is loaded. Otherwise the provider gets this product record and
            // keeps it.
            return new MaxDriveLineUpProvider(data);
        }
      
        public string GetSelectedBaseTypeOrderNumber() => _orderNumber;
        ILineModuleDataForDcLink ICloneable<ILineModuleDataForDcLink>.Clone() => CloneInternal();
        ILineModuleData ICloneable<ILineModuleData>.Clone() => CloneInternal();

        /// <summary>
        /// Copies only the identifying values and shares the adapters. The cache starts empty, so
        /// the clone makes its own database lookup on first access.
        /// </summary>
        private LineModuleData CloneInternal() => 
            new LineModuleData(_lineModuleDb, _configurableLinkDb, _orderNumber, _numberOfTransformerWinding, 
                _numberOfParallelConnections);

        public override bool Equals(object obj)
        {
            if (!(obj is LineModuleData other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The adapters and the cached product are not compared. Two instances are equal when
            // they name the same order number, winding count and parallel count.
            return this._orderNumber == other._orderNumber &&
                   this._numberOfTransformerWinding == other._numberOfTransformerWinding &&
                   this._numberOfParallelConnections == other._numberOfParallelConnections;
        }
        public override int GetHashCode() => HashCode.Combine(_orderNumber, _numberOfTransformerWinding, _numberOfParallelConnections);
        
        private BaseLineModuleProductData GetLineModuleProductData()
        {
            // A null or empty order number skips the lookup, so every dependent property returns
            // its fallback value.
            if (_cachedProduct == null && !string.IsNullOrEmpty(_orderNumber))
            {
                _cachedProduct = _lineModuleDb.GetLineModuleByOrderNumber(_orderNumber);
            }
            
            return _cachedProduct;
        }

        private ParallelLineModuleRelatedData GetParallelLineModuleRelatedData()
        {
            if (GetLineModuleProductData() is ParallelLineModuleProductData parallelProduct)
            {
                // Takes the first row with the same winding count whose MaxParallel covers the
                // requested count. For example, with windings 2 and 3 parallel connections, the
                // rows {2, max 2} and {2, max 4} give the second one. A null requested count makes
                // the lifted >= false, so no row matches.
                return parallelProduct.ParallelLineModuleRelatedData.FirstOrDefault(x =>
                    x.TransformerWindings == _numberOfTransformerWinding &&
                    x.MaxParallel >= _numberOfParallelConnections);
            }

            return null;
        }
       
    }
}
