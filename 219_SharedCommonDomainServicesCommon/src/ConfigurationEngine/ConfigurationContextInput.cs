/*
 * Pairs a configuration context with a culture as an immutable value. It can be cloned and
 * compared by value, with a hash built from both parts.
 */
using System.Globalization;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public class ConfigurationContextInput
    {
        public ConfigurationContextInput(IConfigContext configContext, CultureInfo cultureInfo)
        {
            ConfigContext = configContext;
            CultureInfo = cultureInfo;
        }

        /// <summary>
        /// Getter-only, so both parts are fixed at construction.
        /// </summary>
        public IConfigContext ConfigContext { get; }
        public CultureInfo CultureInfo { get; }

        /// <summary>
        /// Each non-null part is copied through its own Clone. Null parts stay null in the copy.
        /// </summary>
        public ConfigurationContextInput Clone()
        {
            IConfigContext configContextClone = null;
            if (ConfigContext != null)
            {
                configContextClone = ConfigContext.Clone();
            }

            CultureInfo cultureInfoClone = null;
            if (CultureInfo != null)
            {
                cultureInfoClone = CultureInfo.Clone() as CultureInfo;
            }

            var clone = new ConfigurationContextInput(configContextClone, cultureInfoClone);

            return clone;
        }

        public override bool Equals(object obj)
        {
            if (obj is ConfigurationContextInput input)
            {
                // Returns true only when both of this instance's parts are non-null and equal the
                // other's. A null part on this side gives false, even when the other side's part
                // is also null.
                return ConfigContext?.Equals(input.ConfigContext) == true && CultureInfo?.Equals(input.CultureInfo) == true;
            }
            
            return false;
        }

        public override int GetHashCode()
        {
            // A null property contributes zero to the hash, since Equals tolerates nulls.
            int computedHashCode = unchecked((-513407466 * -1521134295) + (ConfigContext?.GetHashCode() ?? 0)) * -1521134295 + (CultureInfo?.GetHashCode() ?? 0);
            return computedHashCode;
        }
    }
}
