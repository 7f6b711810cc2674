/*
 * Reads the CPU's combi expansion pulse frequency limit from the control electronics database for
 * a given CPU order number and CNC software, and hands it to converters as an SZDouble. Two
 * instances are equal when both strings match, whatever adapter they hold.
 */
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainServices
{
    public class CpuPulseFrequencyLimitForConverter : EqualityComparerBase<ICpuPulseFrequencyLimitForConverter>, ICpuPulseFrequencyLimitForConverter
    {
        private readonly IDBAdapterForControlElectronics _dbAdapter;
        private readonly string _cncSoftware;
        private readonly string _cpuOrdernumber;

        public CpuPulseFrequencyLimitForConverter(IDBAdapterForControlElectronics dbAdapter, string cncSoftware, string cpuOrdernumber)
        {
            _dbAdapter = dbAdapter;
            _cncSoftware = cncSoftware;
            _cpuOrdernumber = cpuOrdernumber;
        }

        public SZDouble? GetPulseFrequencyLimit()
        {
            // A missing CPU record and a record with no limit both end in null, since the
            // null-conditional access leaves result without a value.
            var result = _dbAdapter.GetCentralProcessingUnitData(_cpuOrdernumber, _cncSoftware)?.CombiExpansionPulseFrequencyLimit;

            if (!result.HasValue)
            {
                return null;
            }
            else
            {
                return new SZDouble(result.Value);
            }
        }

        /// <summary>
        /// The clone shares the database adapter.
        /// </summary>
        public ICpuPulseFrequencyLimitForConverter Clone()
        {
            return new CpuPulseFrequencyLimitForConverter(this._dbAdapter, this._cncSoftware, this._cpuOrdernumber);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is CpuPulseFrequencyLimitForConverter other))
            {
                return false;
            }

            return string.Equals(this._cncSoftware, other._cncSoftware) && string.Equals(this._cpuOrdernumber, other._cpuOrdernumber);
        }

        public override int GetHashCode()
        {
            // Hashes the same two strings that Equals compares, so equal instances hash alike.
            return (_cncSoftware, _cpuOrdernumber).GetHashCode();
        }
    }
}
