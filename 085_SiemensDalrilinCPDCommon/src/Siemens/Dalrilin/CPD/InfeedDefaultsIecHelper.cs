/*
 * Wraps the IEC infeed defaults for the calculation. Frequency, voltage and short-circuit rating
 * become plain numbers in Hz, V and A, and the IEC earthing systems are mapped onto the
 * calculation's smaller set of system configurations. The mapping is done once in the constructor
 * and cached, while the numeric values are read from the source on each access.
 */
using System;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD
{
    public class InfeedDefaultsIecHelper
    {
        public InfeedDefaultsIecHelper(IInfeedDefaultsIec infeedDefaultsIec)
        {
            if(infeedDefaultsIec is null)
            {
                throw new ArgumentNullException(nameof(infeedDefaultsIec));
            }
            m_InfeedDefaultsIec = infeedDefaultsIec;
            // Mapping here makes an unmapped configuration throw ArgumentException at
            // construction; a later change to the source's configuration is not seen.
            m_SystemConfiguration = GetSystemConfiguration();
        }

        private SystemConfiguration GetSystemConfiguration()
        {
            switch (m_InfeedDefaultsIec.SystemConfiguration)
            {
                case IecSystemConfiguration.Dc:
                    return SystemConfiguration.Dc;
                case IecSystemConfiguration.EdgeConductor:
                    return SystemConfiguration.EdgeConductor;
                // TN-S, TN-C and TT are earthed-neutral star systems and share one value.
                case IecSystemConfiguration.NeutralEarthedStar:
                case IecSystemConfiguration.TN_S:
                case IecSystemConfiguration.TN_C:
                case IecSystemConfiguration.TT:
                    return SystemConfiguration.NeutralEarthedStar;
                case IecSystemConfiguration.NonEarthedStar:
                // IT counts as a non-earthed star system.
                case IecSystemConfiguration.IT:
                    return SystemConfiguration.NonEarthedStar;
                case IecSystemConfiguration.Ac:
                    return SystemConfiguration.Ac;
                default:
                    throw new ArgumentException("SystemConfiguration not defined in switch case");
            }
        }

        /// <summary>
        /// A null source value gives 0 through GetInt.
        /// </summary>
        public int Frequency => m_InfeedDefaultsIec.Frequency.GetInt(Unit.Hertz);
        public int NominalVoltage => m_InfeedDefaultsIec.NominalVoltage.GetInt((Unit.Volt));
        public double MaximumShortCircuitCurrentRating => m_InfeedDefaultsIec.MaximumShortCircuitCurrentRating.GetDouble(Unit.Ampere);
        public SystemConfiguration SystemConfiguration => m_SystemConfiguration;
        public static ElectricalStandard ElectricalStandard => ElectricalStandard.IEC;

        private readonly IInfeedDefaultsIec m_InfeedDefaultsIec;
        private readonly SystemConfiguration m_SystemConfiguration;
    }
}
