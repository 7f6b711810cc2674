/*
 * Wraps a plugin IEC feeder-defaults object and maps its settings onto the CPD's own enums and
 * types. Every instance property reads the wrapped object again on each access, so nothing is
 * cached and a change to the source shows on the next read. Most enum getters throw when they meet
 * a source value they do not map. OverloadClass instead falls back to Class10. Three getters hand
 * the conversion to EnumUtility.Translate. Two values pass through unchanged. The static
 * GetDefaultOverloadProtection stands apart: it works only from its three arguments and never
 * touches an instance.
 */
using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD
{
    /// <summary>
    /// Keeps no state of its own beyond the wrapped defaults. Two reads of the same property can
    /// differ if the source changes between them.
    /// </summary>
    public class FeederDefaultsIecHelper
    {
        /// <summary>
        /// The source for every instance property. It is set once in the constructor and is
        /// non-null from then on.
        /// </summary>
        private readonly Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsIec m_FeederDefaultsIec;

        public FeederDefaultsIecHelper(Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsIec feederDefaultsIec)
        {
            // Rejecting null here is what lets every getter below dereference the field without a
            // check.
            if (feederDefaultsIec is null)
            {
                throw new ArgumentNullException(nameof(feederDefaultsIec));
            }

            m_FeederDefaultsIec = feederDefaultsIec;
        }

        public ProtectionType ProtectionType
        {
            get
            {
                ProtectionType type;
                // Only Fused and Fuseless are mapped. Any other source value throws
                // ArgumentException, whereas the other throwing getters here use
                // NotSupportedException, so a caller that catches only one of these types will
                // miss the other.
                switch (m_FeederDefaultsIec.ProtectionType)
                {
                    case Cyravex.Plugin.Product.ElectricalSettings.ProtectionType.Fused:
                        type = ProtectionType.Fused;
                        break;

                    case Cyravex.Plugin.Product.ElectricalSettings.ProtectionType.Fuseless:
                        type = ProtectionType.Fuseless;
                        break;

                    default:
                        throw new ArgumentException("type not defined in switch case");
                }

                return type;
            }
        }

        public CpdOverloadClass OverloadClass
        {
            get
            {
                CpdOverloadClass result;
                // Unlike the other switches, an unmapped class does not throw. Any source value
                // other than the five listed classes reads as Class10.
                switch (m_FeederDefaultsIec.OverloadClass)
                {
                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class5:
                        result = CpdOverloadClass.Class5;
                        break;

                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class10:
                        result = CpdOverloadClass.Class10;
                        break;

                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class20:
                        result = CpdOverloadClass.Class20;
                        break;

                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class30:
                        result = CpdOverloadClass.Class30;
                        break;

                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class40:
                        result = CpdOverloadClass.Class40;
                        break;

                    default:
                        result = CpdOverloadClass.Class10;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// The target enum type is given first and the source type second. Translate decides how
        /// unmatched values are handled; this getter does not.
        /// </summary>
        public IecInstallationMethod InstallationMethod => EnumUtility.Translate<IecInstallationMethod,
            Cyravex.Plugin.Product.ElectricalSettings.InstallationMethodIec>(m_FeederDefaultsIec.InstallationMethod);

        public ConductorMaterial ConductorMaterial => EnumUtility.Translate<ConductorMaterial,
            Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial>(m_FeederDefaultsIec.ConductorMaterial);

        public Isolation Isolation => EnumUtility.Translate<Isolation, Cyravex.Plugin.Product.ElectricalSettings.Isolation>(m_FeederDefaultsIec.Isolation);

        public ConnectionType ConnectionType
        {
            get
            {
                // Each of the three terminal kinds maps to the member of the same name. A source
                // kind not listed here throws NotSupportedException until a case is added.
                switch (m_FeederDefaultsIec.ConnectionType)
                {
                    case Cyravex.Plugin.Product.LoadFeeder.ConnectionType.SpringTypeTerminal:
                        return ConnectionType.SpringTypeTerminal;
                    case Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewAluminumConductor:
                        return ConnectionType.ScrewAluminumConductor;
                    case Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewCopperConductor:
                        return ConnectionType.ScrewCopperConductor;
                    default:
                        throw new NotSupportedException("type not defined in switch case");
                }
            }
        }

        /// <summary>
        /// Passed through as the source's control circuit voltage, with no conversion.
        /// </summary>
        public Voltage ControlSupplyVoltage => m_FeederDefaultsIec.ControlCircuitVoltage;

        public CpdCoordinationType CoordinationType
        {
            get
            {
                // CoordType1And2 collapses to CoordType1, so a feeder set to both is handled
                // exactly like type 1. Only CoordType2 yields type 2.
                switch (m_FeederDefaultsIec.CoordinationType)
                {
                    case Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1:
                    case Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1And2:
                        return CpdCoordinationType.CoordType1;
                    case Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType2:
                        return CpdCoordinationType.CoordType2;
                    default:
                        throw new NotSupportedException("ConstructionType not defined in switch case");
                }
            }
        }

        /// <summary>
        /// AsInt converts the source's duct load count, and the source is read again on every
        /// access.
        /// </summary>
        public int NoOfLoadsInDuct => m_FeederDefaultsIec.NoOfLoadsInDuct.AsInt();

        public CpdOverloadProtection OverloadProtection
        {
            get
            {
                // Simocode becomes SimocodeProS here, while the UL helper maps the same source
                // value to ThermalOverloadRelay. This getter never produces InMotorStarter.
                switch (m_FeederDefaultsIec.OverloadProtection)
                {
                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ElectronicalOverloadRelay:
                        return CpdOverloadProtection.ElectronicalOverloadRelay;
                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.InMCB:
                        return CpdOverloadProtection.InMCB;
                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Simocode:
                        return CpdOverloadProtection.SimocodeProS;
                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay:
                        return CpdOverloadProtection.ThermalOverloadRelay;
                    case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.None:
                        return CpdOverloadProtection.None;
                    default:
                        throw new NotSupportedException("OverloadProtection not defined in switch case");
                }
            }
        }

        public StartType StartType
        {
            get
            {
                // Six source start types fold into four. Direct and FullVoltage give Direct,
                // SoftStarter and ReducedVoltage give SoftStarter, Frequency gives VFD, and None
                // stays None.
                switch (m_FeederDefaultsIec.StartType)
                {
                    case Cyravex.Plugin.Product.ElectricalSettings.StartType.Direct:
                    case Cyravex.Plugin.Product.ElectricalSettings.StartType.FullVoltage:
                        return StartType.Direct;
                    case Cyravex.Plugin.Product.ElectricalSettings.StartType.SoftStarter:
                    case Cyravex.Plugin.Product.ElectricalSettings.StartType.ReducedVoltage:
                        return StartType.SoftStarter;
                    case Cyravex.Plugin.Product.ElectricalSettings.StartType.Frequency:
                        return StartType.VFD;
                    case Cyravex.Plugin.Product.ElectricalSettings.StartType.None:
                        return StartType.None;
                    default:
                        throw new NotSupportedException("StartType not defined in switch case");
                }
            }
        }

        /// <summary>
        /// Returned as the source's ValueWithUnit without converting it to any particular unit.
        /// </summary>
        public ValueWithUnit AirTemperatureInsideCabinet => m_FeederDefaultsIec.TemperatureInside;

        /// <summary>
        /// The checks run in order and the first match wins. Hybrid switching gives InMotorStarter,
        /// even with fuses or a VFD. Otherwise fused protection or a VFD start gives a thermal
        /// relay. Everything else gives InMCB. For example, (Hybrid, Fused, VFD) gives
        /// InMotorStarter, and (other, Fuseless, Direct) gives InMCB.
        /// </summary>
        public static CpdOverloadProtection GetDefaultOverloadProtection(
            FeederSwitchingTechnology switchingTechnology, ProtectionType protectionType,
            StartType startType)
        {
            // Uses only its arguments and never the wrapped defaults, so it needs no helper
            // instance or defaults object.
            if (switchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                return CpdOverloadProtection.InMotorStarter;
            }

            if (protectionType == ProtectionType.Fused || startType == StartType.VFD)
            {
                return CpdOverloadProtection.ThermalOverloadRelay;
            }

            return CpdOverloadProtection.InMCB;
        }
    }
}
