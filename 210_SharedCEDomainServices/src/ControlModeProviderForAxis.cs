/*
 * Works out which control modes an axis may use for a given control unit. When no control unit is
 * set, or its CPU series cannot be resolved, it falls back to every mode except None. The
 * constructor stores the identifying values and the two lookup services. GetSupportedControlModes
 * asks the CPU data provider for a series, then asks the database adapter for the unit's
 * series-specific data. Equality rests on the four identifying values.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Shared.CE.DomainServices
{
    public partial class ControlModeProviderForAxis : IControlModeProviderForAxis
    {
        private readonly ControlMode[] _defaultSupportedControlModes;
        private readonly IDBAdapterForControlElectronics _dbAdapter;
        private readonly ICPUDataProvider _cpuDataProvider;
        private readonly string _controlUnitId;
        private readonly int? _cuInternalId;
        private readonly string _cpuOrderNumber;
        private readonly string _cncSoftware;

        public ControlModeProviderForAxis(IDBAdapterForControlElectronics dbAdapter, ICPUDataProvider cpuDataProvider, string controlUnitId, int? cuInternalId, string cpuOrderNumber, string cncSoftware)
        {
            _dbAdapter = dbAdapter;
            _cpuDataProvider = cpuDataProvider;
            _controlUnitId = controlUnitId;
            _cuInternalId = cuInternalId;
            _cpuOrderNumber = cpuOrderNumber;
            _cncSoftware = cncSoftware;
            // Without a control unit every control mode is offered.
            _defaultSupportedControlModes = Enum.GetValues<ControlMode>().Where(x => x != ControlMode.None).ToArray();
        }

        /// <summary>
        /// Resolution order: a null or empty control unit id yields the default list, and an id
        /// without an internal id yields an empty list. A series lookup that returns null yields
        /// the default list. Otherwise the result is the database's SupportedControlModes, or an
        /// empty list when the unit data or that property is null.
        /// </summary>
        public IEnumerable<ControlMode> GetSupportedControlModes()
        {
            if (string.IsNullOrEmpty(_controlUnitId))
            {
                return _defaultSupportedControlModes;
            }

            if (!_cuInternalId.HasValue)
            {
                return Enumerable.Empty<ControlMode>();
            }

            var seriesData = _cpuDataProvider.GetCPUSeriesId(_cpuOrderNumber, _cncSoftware);

            if (seriesData is null)
            {
                return _defaultSupportedControlModes;
            }

            var cuData = _dbAdapter.GetControlUnitCpuDependantData(seriesData, _cuInternalId.Value);

            return cuData?.SupportedControlModes 
                ?? Enumerable.Empty<ControlMode>();
        }

        /// <summary>
        /// Instances with the same control unit id, internal id, CPU order number and CNC software
        /// are equal even when they hold different adapter or provider instances.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is not ControlModeProviderForAxis other)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (_controlUnitId != other._controlUnitId)
            {
                return false;
            }

            if (_cuInternalId != other._cuInternalId)
            {
                return false;
            }

            if (_cpuOrderNumber != other._cpuOrderNumber)
            {
                return false;
            }

            if (_cncSoftware != other._cncSoftware)
            {
                return false;
            }

            return true;
        }

        public IControlModeProviderForAxis Clone()
        {
            // The clone shares the same adapter and provider instances rather than copying them.
            return new ControlModeProviderForAxis(_dbAdapter, _cpuDataProvider, _controlUnitId, _cuInternalId, _cpuOrderNumber, _cncSoftware);
        }

        public override int GetHashCode() => (_controlUnitId, _cpuDataProvider, _cuInternalId, _cpuOrderNumber, _cncSoftware).GetHashCode();
    }
}
