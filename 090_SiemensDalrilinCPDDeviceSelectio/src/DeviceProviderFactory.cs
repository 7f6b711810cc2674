/*
 * Chooses which concrete DeviceProvider to build from an MLFB regex. The string overload checks
 * its arguments, wraps the string in an MlfbRegex and hands off to the MlfbRegex overload. That
 * overload switches on the first three characters of the regex's dashed form without terminals, so
 * product families that share a provider map to the same subclass. Any prefix not listed throws.
 */
using System;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public static class DeviceProviderFactory
    {
        /// <summary>
        /// Determines, which DeviceProvider should be created.
        /// </summary>
        /// <param name="mlfbRegexString">Regex to find similar mlfbs.</param>
        /// <param name="services">The Backend services.</param>
        public static DeviceProvider CreateDeviceProvider(string mlfbRegexString, ICpdBackendServiceContainer services)
        {
            // An empty string is also rejected, and it is reported as ArgumentNullException rather
            // than ArgumentException.
            if (string.IsNullOrEmpty(mlfbRegexString))
            {
                throw new ArgumentNullException(nameof(mlfbRegexString));
            }

            // Only this overload rejects null services; the MlfbRegex overload passes services
            // through unchecked.
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return CreateDeviceProvider(new MlfbRegex(mlfbRegexString), services);
        }

        /// <summary>
        /// Determines, which DeviceProvider should be created.
        /// </summary>
        /// <param name="mlfbRegex">The MLFB-Regex.</param>
        /// <param name="services">The Backend services.</param>
        public static DeviceProvider CreateDeviceProvider(MlfbRegex mlfbRegex, ICpdBackendServiceContainer services)
        {
            if (mlfbRegex == null)
            {
                throw new ArgumentNullException(nameof(mlfbRegex));
            }

            DeviceProvider deviceProvider;

            // If the dashed form is shorter than three characters, Substring throws
            // ArgumentOutOfRangeException before any case is tested.
            switch (mlfbRegex.DashedWithoutTerminals.Substring(0, 3))
            {
                case "3RV":
                case "3VA":
                    deviceProvider = new CircuitBreakerProvider((string)mlfbRegex, services);
                    break;
                case "3RT":
                case "3RF":
                    deviceProvider = new ContactorProvider((string)mlfbRegex, services);
                    break;
                case "3NA":
                case "3NE":
                    // Only fuses get an extra dependency, an IEC fuse selector.
                    // FuseProvider.ComplementMlfb uses it to look up each fuse's device size.
                    deviceProvider = new FuseProvider((string)mlfbRegex, services, new Iec.Fused.IecFuseSelector(new DalrilinSqlCurveDataProvider()));
                    break;
                case "3RB":
                case "3RU":
                    deviceProvider = new OverloadRelayProvider((string)mlfbRegex, services);
                    break;
                case "3UF":
                    deviceProvider = new SimocodeProvider((string)mlfbRegex, services);
                    break;
                default:
                    // The exception message is the property name as a literal string, not the
                    // prefix that failed to match.
                    throw new InvalidOperationException("mlfbRegex.DashedWithoutTerminals");
            }

            return deviceProvider;
        }
    }
}
