/*
 * Resolves Quadato export property values for a control-devices group. It takes the group's parent
 * as the load feeder group, looks up the first IEC or UL feeder there, and dispatches on the
 * property. Unsupported properties, other group kinds, a missing feeder, or a load type outside
 * CpdQuadatoExportDataProvider.SupportedLoadTypes all yield the shared null value. Strings come
 * from fixed enum mappings, cross sections come from the feeder's calculation result, and hybrid
 * starter ids are returned only if the graph holds a matching device or article.
 */
using Cyravex.Plugin;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using System;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.DataProvider.Quadato
{
    public class ControlDevicesGroupQuadatoExportDataProvider
    {
        private readonly ICpdDataProvider m_CpdDataProvider;
        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
        private readonly IAccessoriesCreators m_AccessoriesCreators;
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        private readonly IReadOnlyGraph m_Graph;

        /// <summary>
        /// Single "no value" result for every unsupported or unresolved case. It carries unit
        /// Number even where the property would otherwise be a string or a boolean.
        /// </summary>
        private readonly static ValueWithUnit m_NullValue = ValueWithUnit.CreateNull(Unit.Number);

        public ControlDevicesGroupQuadatoExportDataProvider(ICpdDataProvider cpdDataProvider, ICpdMainCircuitEnvironments mainCircuitEnvironments,
            IAccessoriesCreators accessoriesCreators, IHybridStarterHelper hybridStarterHelper, IReadOnlyGraph graph)
        {
            m_CpdDataProvider = cpdDataProvider;
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_AccessoriesCreators = accessoriesCreators;
            m_HybridStarterHelper = hybridStarterHelper;
            m_Graph = graph;
        }

        /// <summary>
        /// Checked before any dispatch in Provide, so a new case added to either feeder switch also
        /// has to be listed here or it is never reached.
        /// </summary>
        private readonly EcadExportProperty[] m_SupportedProperties = [
            EcadExportProperty.CrossSectionOutside,
            EcadExportProperty.CrossSectionInside,
            EcadExportProperty.CrossSectionInsideStarDelta,
            EcadExportProperty.StartType,
            EcadExportProperty.CableInstallationMethodInside,
            EcadExportProperty.ConnectionType,
            EcadExportProperty.IsStandardFuse,
            EcadExportProperty.ConstructionType,
            EcadExportProperty.StartingTechnology,
            EcadExportProperty.HybridStarterDeviceId,
            EcadExportProperty.HybridStarterArticleId,
            EcadExportProperty.IsMotorCircuitBreakerRequired
        ];

        /// <summary>
        /// The IEC test runs before the UL test, so a group matching both is treated as IEC.
        /// Feeders are looked up from the parent group, not from the control-devices group itself.
        /// </summary>
        public virtual ValueWithUnit Provide(EcadExportProperty property, IReadOnlyExtensibleGroup controlDevicesGroup)
        {
            if (!property.IsOneOf(m_SupportedProperties))
                return m_NullValue;

            var loadFeederGroup = controlDevicesGroup?.GetParent();
            if (controlDevicesGroup.IsFeederIecGroup())
                return ProvideForIecFeeder(loadFeederGroup, property);
            if (controlDevicesGroup.IsFeederUlGroup())
                return ProvideForUlFeeder(loadFeederGroup, property);

            return m_NullValue;
        }

        private ValueWithUnit ProvideForIecFeeder(IReadOnlyGroup loadFeederGroup, EcadExportProperty property)
        {
            // Only the first feeder returned for the load feeder group is considered; any further
            // feeders are ignored.
            var feederIec = m_MainCircuitEnvironments.Iec.GetFeeders(loadFeederGroup).FirstOrDefault();
            if (feederIec == null || !CpdQuadatoExportDataProvider.SupportedLoadTypes.Contains(feederIec.AssociatedLoad.LoadType))
                return m_NullValue;

            // StartingTechnology, both hybrid starter ids and IsMotorCircuitBreakerRequired are
            // answered only for IEC feeders; ConstructionType and IsStandardFuse fall to the
            // default null value here.
            switch (property)
            {
                case EcadExportProperty.StartType: return MapStartType(feederIec.StartType);
                case EcadExportProperty.StartingTechnology: return MapStartingTechnology(feederIec);
                case EcadExportProperty.CableInstallationMethodInside: return MapCableInstallationMethodInside(feederIec.CableInside.IecInstallationMethod);
                case EcadExportProperty.ConnectionType: return MapConnectionType(feederIec);
                case EcadExportProperty.CrossSectionInside:
                case EcadExportProperty.CrossSectionOutside:
                case EcadExportProperty.CrossSectionInsideStarDelta:
                    return GetCrossSection(property, feederIec);
                case EcadExportProperty.HybridStarterDeviceId: return GetHybridStarterDeviceId(feederIec);
                case EcadExportProperty.HybridStarterArticleId: return GetHybridStarterArticleId(feederIec);
                case EcadExportProperty.IsMotorCircuitBreakerRequired: return GetIsMotorCircuitBreakerRequired(feederIec);
                default: return m_NullValue;
            }
        }

        private ValueWithUnit ProvideForUlFeeder(IReadOnlyGroup loadFeederGroup, EcadExportProperty property)
        {
            var feederUl = m_MainCircuitEnvironments.Ul.GetFeeders(loadFeederGroup).FirstOrDefault();
            if (feederUl == null || !CpdQuadatoExportDataProvider.SupportedLoadTypes.Contains(feederUl.AssociatedLoad.LoadType))
                return m_NullValue;

            // The UL branch has no cases for StartingTechnology or the hybrid starter properties,
            // so these return the null value.
            switch (property)
            {
                case EcadExportProperty.StartType: return MapStartType(feederUl.StartType);
                case EcadExportProperty.ConnectionType: return MapConnectionType(feederUl);
                case EcadExportProperty.ConstructionType: return MapConstructionType(feederUl.ConstructionType);
                case EcadExportProperty.IsStandardFuse: return MapIsStandardFuse(feederUl);
                case EcadExportProperty.CrossSectionInside:
                case EcadExportProperty.CrossSectionOutside:
                case EcadExportProperty.CrossSectionInsideStarDelta:
                    return GetCrossSection(property, feederUl);
                // UL feeders report B1Single for every feeder, without consulting the feeder's own
                // cable data.
                case EcadExportProperty.CableInstallationMethodInside: return ValueWithUnit.Create("B1Single", Unit.String);
                default: return m_NullValue;
            }
        }


        /// <summary>
        /// Yields true only when the feeder is fuseless and has no fuse device. Every other case
        /// returns the null value rather than false.
        /// </summary>
        private static ValueWithUnit MapIsStandardFuse(IFeederUl feeder)
        {
            return feeder.ProtectionType == Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fuseless && feeder.FuseDevice == null
                ? ValueWithUnit.Create(true) : m_NullValue;
        }

        /// <summary>
        /// The output labels do not follow the enum letters: E gives TypeC, F gives TypeF, C gives
        /// TypeA. Any other construction type gives the null value.
        /// </summary>
        private ValueWithUnit MapConstructionType(UlConstructionType constructionType)
        {
            return constructionType switch
            {
                UlConstructionType.E => ValueWithUnit.Create("TypeC", Unit.String),
                UlConstructionType.F => ValueWithUnit.Create("TypeF", Unit.String),
                UlConstructionType.C => ValueWithUnit.Create("TypeA", Unit.String),
                _ => m_NullValue
            };
        }

        /// <summary>
        /// Either a mounting kit or a wiring kit article in the load feeder group gives
        /// DirectConnection, and the mounting kit is checked first. With neither present, the
        /// result is SingleWire, so this mapping never returns the null value.
        /// </summary>
        private ValueWithUnit MapConnectionType(ICpdFeeder feeder)
        {
            return m_AccessoriesCreators.MountingKitCreator.GetArticles(feeder.LoadFeederGroup).Any() ? ValueWithUnit.Create("DirectConnection", Unit.String) : (m_AccessoriesCreators.WiringKitCreator.GetArticles(feeder.LoadFeederGroup).Any() ? ValueWithUnit.Create("DirectConnection", Unit.String) : ValueWithUnit.Create("SingleWire", Unit.String));
        }

        /// <summary>
        /// Only B1, B2, C and E map to a label, for example B2 gives B2Multi. Every other
        /// installation method gives the null value.
        /// </summary>
        private ValueWithUnit MapCableInstallationMethodInside(Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod iecInstallationMethod)
        {
            return iecInstallationMethod switch
            {
                Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.B1 => ValueWithUnit.Create("B1Single", Unit.String),
                Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.B2 => ValueWithUnit.Create("B2Multi", Unit.String),
                Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.C => ValueWithUnit.Create("CMulti", Unit.String),
                Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.E => ValueWithUnit.Create("EMulti", Unit.String),
                _ => m_NullValue
            };
        }

        /// <summary>
        /// Semiconductor variants collapse to their base label, for example
        /// ReversingWithSemiconductor gives "Reversing". It is public static and shared by the IEC
        /// and UL branches.
        /// </summary>
        public static ValueWithUnit MapStartType(Cyravex.Plugin.Product.LoadFeeder.StartType startType)
        {
            return startType switch
            {
                Cyravex.Plugin.Product.LoadFeeder.StartType.Direct or Cyravex.Plugin.Product.LoadFeeder.StartType.DirectWithSemiconductor => ValueWithUnit.Create("Direct", Unit.String),
                Cyravex.Plugin.Product.LoadFeeder.StartType.Reversing or Cyravex.Plugin.Product.LoadFeeder.StartType.ReversingWithSemiconductor => ValueWithUnit.Create("Reversing", Unit.String),
                Cyravex.Plugin.Product.LoadFeeder.StartType.StarDelta => ValueWithUnit.Create("StarDelta", Unit.String),
                _ => m_NullValue
            };
        }

        /// <summary>
        /// Any switching technology other than Hybrid is reported as Standard, so this never
        /// returns the null value.
        /// </summary>
        private static ValueWithUnit MapStartingTechnology(IFeederIec feeder) =>
            feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid ? ValueWithUnit.Create("Hybrid", Unit.String) : ValueWithUnit.Create("Standard", Unit.String);

        /// <summary>
        /// Returns the calculated values unchanged. The star-delta inside section is reported only
        /// for a StarDelta start, so a Direct start gives the null value even if the result holds a
        /// value.
        /// </summary>
        private ValueWithUnit GetCrossSection(EcadExportProperty property, IFeederIec feeder)
        {
            var res = m_CpdDataProvider.GetCalculationResult(feeder);
            if(res == null)
                return ValueWithUnit.CreateNull(Unit.Number);

            return property switch
            {
                EcadExportProperty.CrossSectionOutside => res.CrossSectionOutside,
                EcadExportProperty.CrossSectionInside => res.CrossSectionInside,
                EcadExportProperty.CrossSectionInsideStarDelta => feeder.StartType == Cyravex.Plugin.Product.LoadFeeder.StartType.StarDelta
                    ? res.CrossSectionInsideStarDelta
                    : m_NullValue,
                _ => m_NullValue
            };
        }

        /// <summary>
        /// Unlike the IEC overload, this does not check the start type. Each UL cross section is
        /// converted from its description text by ExportUlCrossSection.
        /// </summary>
        private ValueWithUnit GetCrossSection(EcadExportProperty property, IFeederUl feeder)
        {
            var res = m_CpdDataProvider.GetCalculationResult(feeder);
            if (res == null)
                return ValueWithUnit.CreateNull(Unit.Number);

            return property switch
            {
                EcadExportProperty.CrossSectionOutside => ExportUlCrossSection(res.CrossSectionOutside),
                EcadExportProperty.CrossSectionInside => ExportUlCrossSection(res.CrossSectionInside),
                EcadExportProperty.CrossSectionInsideStarDelta => ExportUlCrossSection(res.CrossSectionInsideStarDelta),
                _ => m_NullValue
            };
        }

        /// <summary>
        /// Parses the description into number text plus unit. For example, "AWG 10" gives "10" with
        /// AmericanWireGauge, and "250 kcmil" gives "250" with KiloCircularMil. A description
        /// containing neither marker, or no description at all, gives the null value.
        /// </summary>
        private static ValueWithUnit ExportUlCrossSection(Siemens.Dalrilin.CableDimensioning.Common.Ul.UlCrossSection crossSectionOutside)
        {
            var descr = crossSectionOutside.GetDescription();
            if (descr == null)
                return m_NullValue;

            return descr.Contains("AWG")
                    ? ValueWithUnit.Create(descr.Replace("AWG ", ""), Unit.AmericanWireGauge)
                    : (descr.Contains("kcmil")
                        ? ValueWithUnit.Create(descr.Replace(" kcmil", ""), Unit.KiloCircularMil)
                        : m_NullValue);

        }

        /// <summary>
        /// Reads the station id stored on the feeder and returns it only if it is non-empty and the
        /// graph has a device with that id. Unlike the article id, this does not depend on the
        /// switching technology.
        /// </summary>
        private ValueWithUnit GetHybridStarterDeviceId(ICpdFeeder feeder)
        {
            var deviceId = feeder.GetProperty(Constants.ET200SPStationIdKey);
            return !string.IsNullOrEmpty(deviceId) && m_Graph.GetDevice(deviceId) != null ? ValueWithUnit.Create(deviceId, Unit.String) : m_NullValue;
        }

        /// <summary>
        /// Hybrid feeders only. The stored article id is returned only if the graph resolves it to
        /// an article.
        /// </summary>
        private ValueWithUnit GetHybridStarterArticleId(ICpdFeeder feeder)
        {
            if (feeder == null || feeder.SwitchingTechnology != FeederSwitchingTechnology.Hybrid)
                return m_NullValue;

            var hybridStarterId = feeder.GetProperty(Constants.HybridStarterArticleId);
            return !string.IsNullOrEmpty(hybridStarterId) && m_Graph.GetArticle(hybridStarterId) != null
                ? ValueWithUnit.Create(hybridStarterId, Unit.String)
                : m_NullValue;
        }

        /// <summary>
        /// Yields true only for a hybrid feeder whose stored hybrid starter article id matches the
        /// article plugged into slot 0 of its load group, which must have at least two slots. Every
        /// other outcome is the null value, never false.
        /// </summary>
        private ValueWithUnit GetIsMotorCircuitBreakerRequired(IFeederIec feeder)
        {
            if (feeder == null || feeder.SwitchingTechnology != FeederSwitchingTechnology.Hybrid)
                return m_NullValue;

            var hybridStarterHwId = feeder.GetProperty(Constants.HybridStarterArticleId);
            if (hybridStarterHwId == null)
                return m_NullValue;

            var loadGroup = m_HybridStarterHelper.GetLoadGroup(feeder);
            // A missing load group, missing slots, or fewer than two slots all end here with the
            // null value.
            if (loadGroup?.Slots?.Count is null or < 2)
                return m_NullValue;

            return loadGroup.Slots[0].GetPluggedArticle()?.Id == hybridStarterHwId ? ValueWithUnit.Create(true) : m_NullValue;
        }
    }
}
