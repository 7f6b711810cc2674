/*
 * Wraps the UL infeed defaults for the calculation and reads the source afresh on every property
 * access. The short-circuit rating is capped at the UL limit. The voltage and system configuration
 * enums are mapped onto the calculation's own enums, and unlisted values fall back to the DC
 * members. The standards are fixed: UL508 inside the cabinet and NFPA79 outside.
 */
using System;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD
{
    public class InfeedDefaultsUlHelper
    {
        public InfeedDefaultsUlHelper(IInfeedDefaultsUl infeedDefaultsUl)
        {
            if (infeedDefaultsUl is null)
            {
                throw new ArgumentNullException(nameof(infeedDefaultsUl));
            }
            m_InfeedDefaultsUl = infeedDefaultsUl;
        }

        public ValueWithUnit MaximumShortCircuitCurrentRating
        {
            get
            {
                // The rating is compared in kA against the limit. For example, a source rating 10
                // kA above the limit comes back as the limit in kA, while one at or below the
                // limit comes back unchanged in its own unit. A null rating reads as 0 kA in the
                // comparison.
                var miscr = m_InfeedDefaultsUl.MaximumShortCircuitCurrentRating;
                if(miscr.GetDouble(Unit.KiloAmpere) > UlConstants.MaximumInfeedShortCircuitCurrentRating)
                {
                    return UlConstants.MaximumInfeedShortCircuitCurrentRating.As(Unit.KiloAmpere);
                }
                return miscr;
            }
        }
        public ValueWithUnit Frequency => m_InfeedDefaultsUl.Frequency;
        public UlMainCircuitVoltage NominalVoltage
        {
            get
            {
                // Members map one to one by name; any value not listed also becomes DC24, so an
                // unknown voltage is not reported as an error.
                switch (m_InfeedDefaultsUl.NominalVoltage)
                {
                    case MainCircuitVoltageUl.AC240:
                        return UlMainCircuitVoltage.AC240;
                    case MainCircuitVoltageUl.AC480:
                        return UlMainCircuitVoltage.AC480;
                    case MainCircuitVoltageUl.AC480Y_277:
                        return UlMainCircuitVoltage.AC480Y_277;
                    case MainCircuitVoltageUl.AC600:
                        return UlMainCircuitVoltage.AC600;
                    case MainCircuitVoltageUl.AC600Y_347:
                        return UlMainCircuitVoltage.AC600Y_347;
                    case MainCircuitVoltageUl.AC690:
                        return UlMainCircuitVoltage.AC690;
                    case MainCircuitVoltageUl.AC1000:
                        return UlMainCircuitVoltage.AC1000;
                    case MainCircuitVoltageUl.DC24:
                        return UlMainCircuitVoltage.DC24;
                    default:
                        return UlMainCircuitVoltage.DC24;
                }
            }
        }
        public UlSystemConfiguration SystemConfiguration
        {
            get
            {
                // Names differ between the enums: GroundedWye becomes SolidlyGroundedWye,
                // DeltaLVDelta becomes DeltaDelta, StarLVStarGrd becomes StarStarWYE and so on.
                // Unlisted values fall back to DC.
                switch (m_InfeedDefaultsUl.SystemConfiguration)
                {
                    case SystemConfigurationUl.GroundedWye:
                        return UlSystemConfiguration.SolidlyGroundedWye;
                    case SystemConfigurationUl.CornerGroundedDelta:
                        return UlSystemConfiguration.CornerGroundedDelta;
                    case SystemConfigurationUl.UngroundedWye:
                        return UlSystemConfiguration.UngroundedWye;
                    case SystemConfigurationUl.UngroundedDelta:
                        return UlSystemConfiguration.UngroundedDelta;
                    case SystemConfigurationUl.DeltaLVDelta:
                        return UlSystemConfiguration.DeltaDelta;
                    case SystemConfigurationUl.StarLVDelta:
                        return UlSystemConfiguration.StarDelta;
                    case SystemConfigurationUl.StarLVGrdStarGrd:
                        return UlSystemConfiguration.StarStarGrounded;
                    case SystemConfigurationUl.StarLVStarGrd:
                        return UlSystemConfiguration.StarStarWYE;
                    case SystemConfigurationUl.DC:
                        return UlSystemConfiguration.DC;
                    default:
                        return UlSystemConfiguration.DC;
                }
            }
        }

        /// <summary>
        /// Static, because the standards do not depend on the infeed settings.
        /// </summary>
        public static Standard ElectricalStandardInsideCabinet => Standard.UL508;
        public static Standard ElectricalStandardOutsideCabinet => Standard.NFPA79;

        private readonly IInfeedDefaultsUl m_InfeedDefaultsUl;
    }
}
