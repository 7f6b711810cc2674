/*
 * Adapts a plugin UL feeder-defaults object for the CPD. Unlike the IEC helper, its constructor
 * maps coordination type, overload protection and start type once and stores the results. An
 * unmappable value in any of those three therefore throws from the constructor, and later changes
 * to the source are not reflected in them. The remaining properties still read the source on each
 * access. Installation altitude and maximum terminal temperature are fixed values that do not come
 * from the source at all.
 */
namespace Siemens.Dalrilin.CPD
{
    using System;

    using Siemens.Dalrilin.CableDimensioning.Common.Ul;
    using Siemens.Dalrilin.CPD.Common;

    using Cyravex.Plugin.Product.ElectricalSettings;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Shared.Units;

    public class FeederDefaultsUlHelper
    {
        /// <summary>
        /// Read by the three mapping methods during construction and by the pass-through properties
        /// afterwards.
        /// </summary>
        private readonly IFeederDefaultsUl m_FeederDefaultsUl;
        /// <summary>
        /// Cached result of GetCoordinationType, computed once when the object is built.
        /// </summary>
        private readonly CpdCoordinationType m_CoordinationType;
        private readonly UlInstallationAltitudes m_InstallationAltitude;
        private readonly CpdOverloadProtection m_OverloadProtection;
        private readonly Cyravex.Plugin.Product.LoadFeeder.StartType m_StartType;

        public FeederDefaultsUlHelper(IFeederDefaultsUl feederDefaultsUl)
        {
            if (feederDefaultsUl is null)
            {
                throw new ArgumentNullException(nameof(feederDefaultsUl));
            }

            // The source must be stored before the three mapping calls, because each of them reads
            // this field. Moving the assignment later would make them fail.
            this.m_FeederDefaultsUl = feederDefaultsUl;
            // Any of these three calls can throw ArgumentException for a value it does not map,
            // which aborts construction.
            this.m_CoordinationType = this.GetCoordinationType();
            this.m_OverloadProtection = this.GetOverloadProtection();
            this.m_StartType = this.GetStartType();
            // Not taken from the source. Every instance reports LessThan1000m.
            this.m_InstallationAltitude = UlInstallationAltitudes.LessThan1000m;
        }

        public Cyravex.Plugin.Product.LoadFeeder.ConnectionType ConnectionType
        {
            get
            {
                // Source and result share one enum type, so this switch only filters. The three
                // known kinds pass through and any other value throws NotSupportedException.
                switch (this.m_FeederDefaultsUl.ConnectionType)
                {
                    case Cyravex.Plugin.Product.LoadFeeder.ConnectionType.SpringTypeTerminal:
                        return Cyravex.Plugin.Product.LoadFeeder.ConnectionType.SpringTypeTerminal;

                    case Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewAluminumConductor:
                        return Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewAluminumConductor;

                    case Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewCopperConductor:
                        return Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewCopperConductor;

                    default:
                        throw new NotSupportedException("type not defined in switch case");
                }
            }
        }

        public UlConstructionType ConstructionType
        {
            get
            {
                // Type3SC gives C, Type1SD gives F and None stays None. Any other value throws.
                switch (this.m_FeederDefaultsUl.ConstructionType)
                {
                    case ConstructionTypeUl.Type3SC:
                        return UlConstructionType.C;

                    case ConstructionTypeUl.Type1SD:
                        return UlConstructionType.F;

                    case ConstructionTypeUl.None:
                        return UlConstructionType.None;

                    default:
                        throw new NotSupportedException("ConstructionType not defined in switch case");
                }
            }
        }

        public Voltage ControlSupplyVoltage => this.m_FeederDefaultsUl.ControlCircuitVoltage;

        public CpdCoordinationType CoordinationType => this.m_CoordinationType;

        public UlInstallationAltitudes InstallationAltitude => this.m_InstallationAltitude;

        /// <summary>
        /// Static and fixed at 75 °C, independent of any wrapped defaults.
        /// </summary>
        public static UlTerminalTemperature MaximumTerminalTemperature => UlTerminalTemperature.Celsius75;

        /// <summary>
        /// Read from the source on each access, unlike the cached values.
        /// </summary>
        public int NoOfLoadedConductorsInDuct => this.m_FeederDefaultsUl.NoOfLoadsInDuct.AsInt();

        public CpdOverloadProtection OverloadProtection => this.m_OverloadProtection;

        public Cyravex.Plugin.Product.LoadFeeder.StartType StartType => this.m_StartType;

        public ValueWithUnit AirTemperatureInsideCabinet => this.m_FeederDefaultsUl.TemperatureInside;

        private CpdCoordinationType GetCoordinationType()
        {
            // The null-conditional read makes the switch value nullable. Null, or anything other
            // than the three coordination types, falls out of the switch to the throw below.
            // CoordType1And2 is treated as CoordType1.
            switch (this.m_FeederDefaultsUl?.CoordinationType)
            {
                case Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1And2:
                case Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1:
                    return CpdCoordinationType.CoordType1;

                case Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType2:
                    return CpdCoordinationType.CoordType2;
            }

            throw new ArgumentException("ConstructionType not defined in switch case");
        }

        private CpdOverloadProtection GetOverloadProtection()
        {
            // Simocode maps to ThermalOverloadRelay here, whereas the IEC helper maps it to
            // SimocodeProS. InMotorStarter is never produced.
            switch (this.m_FeederDefaultsUl.OverloadProtection)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ElectronicalOverloadRelay:
                    return CpdOverloadProtection.ElectronicalOverloadRelay;

                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.InMCB:
                    return CpdOverloadProtection.InMCB;

                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Simocode:
                    return CpdOverloadProtection.ThermalOverloadRelay;

                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay:
                    return CpdOverloadProtection.ThermalOverloadRelay;

                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.None:
                    return CpdOverloadProtection.None;

                default:
                    throw new ArgumentException("OverloadProtection not defined in switch case");
            }
        }

        private Cyravex.Plugin.Product.LoadFeeder.StartType GetStartType()
        {
            // Converts from the ElectricalSettings StartType to the LoadFeeder StartType. Direct
            // and FullVoltage fold into Direct, SoftStarter and ReducedVoltage into SoftStarter,
            // and Frequency becomes VFD.
            switch (this.m_FeederDefaultsUl.StartType)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.Direct:
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.FullVoltage:
                    return Cyravex.Plugin.Product.LoadFeeder.StartType.Direct;

                case Cyravex.Plugin.Product.ElectricalSettings.StartType.SoftStarter:
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.ReducedVoltage:
                    return Cyravex.Plugin.Product.LoadFeeder.StartType.SoftStarter;

                case Cyravex.Plugin.Product.ElectricalSettings.StartType.Frequency:
                    return Cyravex.Plugin.Product.LoadFeeder.StartType.VFD;

                case Cyravex.Plugin.Product.ElectricalSettings.StartType.None:
                    return Cyravex.Plugin.Product.LoadFeeder.StartType.None;

                default:
                    throw new ArgumentException("StartType not defined in switch case");
            }
        }
    }
}
