/*
 * Adapts an axis data provider, a converter data provider and a database adapter to the DC-link
 * dimensioning spec interfaces. Axis-related properties and the two voltage calculations forward
 * to the axis provider. When that provider is absent, they return null or a fixed UNKNOWN or
 * Irrelevant enum value. Converter-related getters share one lazily fetched converter data object.
 * The logical group also looks up DC-link data in the database, keyed by that object's order
 * number, short options and series id.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;

namespace Shared.DCLink.DomainServices
{
    public sealed class DcLinkDimSpecProvider : IDcLinkDimSpecProvider, IDcLinkDimSpecProviderForLineModule, IEquatable<DcLinkDimSpecProvider>
    {
        private readonly IDBAdapterForDcLink _dbAdapter;

        // ---------- IAxisDataForDcLinkDimSpec ----------

        private readonly IAxisDataForDcLinkDimSpec _axisDataProvider;
        /// <summary>
        /// Each forwarding property yields null, or a fixed fallback enum value, when no axis
        /// provider was supplied.
        /// </summary>
        public StandardSupplySystem SupplySystem => _axisDataProvider?.SupplySystem ?? StandardSupplySystem.UNKNOWN;
        public double? SupplySystemVoltage => _axisDataProvider?.SupplySystemVoltage;
        /// <summary>
        /// Exposed as LineVoltage but read from the axis provider's permanently divergent supply
        /// voltage.
        /// </summary>
        public double? LineVoltage => _axisDataProvider?.PermanentlyDivergentSupplyVoltage;
        public bool? ShortTermFluctuationEnabled => _axisDataProvider?.ShortTermFluctuationEnabled;
        public ProductCertificates? ProductCertificates => _axisDataProvider?.ProductCertificates;
        public AmbientConditions AmbientConditions => _axisDataProvider?.AmbientConditions;
        public LineModule LineModuleType => _axisDataProvider?.LineModuleType ?? LineModule.Irrelevant;


        // ---------- IConverterDataForDclink ----------
        private readonly IConverterDataForDclink _converterDataProvider;
        /// <summary>
        /// Cache shared by GetCoolingMethod, GetFrameSize and GetLogicalGroup, filled by whichever
        /// of them runs first. Because ??= only assigns while the field is null, a null result from
        /// the provider is requested again on the next call.
        /// </summary>
        private ConverterDataForDcLinkDimSpec _converterData;

        public DcLinkDimSpecProvider(
            IDBAdapterForDcLink dbAdapter,
            IAxisDataForDcLinkDimSpec axisDataProvider,
            IConverterDataForDclink converterDataProvider)
        {
            _dbAdapter = dbAdapter;
            _axisDataProvider = axisDataProvider;
            _converterDataProvider = converterDataProvider;
        }
        /// <summary>
        /// The database adapter is shared by reference, while both providers go through CloneSafe.
        /// The cached converter data is not carried over, so the copy fetches it again on first
        /// use.
        /// </summary>
        public DcLinkDimSpecProvider(DcLinkDimSpecProvider other)
        {
            ArgumentNullException.ThrowIfNull(other);
            _dbAdapter = other._dbAdapter;
            _axisDataProvider = other._axisDataProvider.CloneSafe();
            _converterDataProvider = other._converterDataProvider.CloneSafe();
        }

        IDcLinkDimSpecProvider ICloneable<IDcLinkDimSpecProvider>.Clone() => new DcLinkDimSpecProvider(this);

        IDcLinkDimSpecProviderForLineModule ICloneable<IDcLinkDimSpecProviderForLineModule>
            .Clone() => new DcLinkDimSpecProvider(this);

        public override bool Equals(object obj) => Equals(obj as DcLinkDimSpecProvider);

        /// <summary>
        /// Equality and the hash code consider only the two providers, so instances with different
        /// database adapters or cache states still compare equal.
        /// </summary>
        public bool Equals(DcLinkDimSpecProvider other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null) return false;

            return EqualityComparer<IAxisDataForDcLinkDimSpec>.Default.Equals(_axisDataProvider,
                other._axisDataProvider) &&
                   EqualityComparer<IConverterDataForDclink>.Default.Equals(_converterDataProvider,
                       other._converterDataProvider);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add<IAxisDataForDcLinkDimSpec>(_axisDataProvider);
            hash.Add<IConverterDataForDclink>(_converterDataProvider);
            return hash.ToHashCode();
        }

        public double? CalculateDcLinkVoltage() {
            return _axisDataProvider?.CalculateDcLinkVoltage();
        }

        public double? CalculateMinUnderVoltage()
        {
            return _axisDataProvider?.CalculateMinUnderVoltage();
        }

        public CoolingMethod GetCoolingMethod() {
            _converterData ??= _converterDataProvider?.GetConverterDataForDcLinkDimSpec();
            return _converterData?.CoolingMethod ?? CoolingMethod.UNKNOWN;
        }

        public string GetFrameSize()
        {
            _converterData ??= _converterDataProvider?.GetConverterDataForDcLinkDimSpec();
            return  _converterData?.FrameSize ?? string.Empty;
        }

        /// <summary>
        /// Yields 0 both when no converter data is available and when the database returns no
        /// DC-link data for it.
        /// </summary>
        public int GetLogicalGroup()
        {
            _converterData ??= _converterDataProvider?.GetConverterDataForDcLinkDimSpec();

            if (_converterData == null)
            {
                return default(int);
            }
            // Needs the converter data fetched above, because its order number, short options and
            // series id form the database key.
            var dcLinkData = _dbAdapter.GetDcLinkDataForConverter(_converterData.OrderNumber, _converterData.ShortOptions, _converterData.SeriesId);
            return dcLinkData?.DcLinkLogicalGroup ?? default(int);
        }
    }
}
