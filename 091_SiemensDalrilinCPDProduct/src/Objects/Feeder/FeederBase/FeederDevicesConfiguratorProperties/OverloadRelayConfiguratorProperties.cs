/*
 * Builds the configurator properties shown for a feeder's overload relay. GetProperties returns
 * nothing unless the feeder uses a thermal or electronic overload relay. Otherwise it fills one
 * list through four static helpers in a fixed order: currents, trip class, mounting and
 * connection, then device size. Each entry is mapped to a ConfiguratorProperty with its visibility
 * flag. The helpers take a nullable provider and a nullable list, so a null provider yields null
 * technical values and a null list makes every add do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties
{
    public class OverloadRelayConfiguratorProperties
    {
        private readonly ITechnicalDataProvider m_TechnicalDataProvider;

        /// <summary>
        /// Leaves m_TechnicalDataProvider null. On that path the helpers still run, but every value
        /// read from technical data comes back null.
        /// </summary>
        protected OverloadRelayConfiguratorProperties()
        {
        }

        public OverloadRelayConfiguratorProperties(ITechnicalDataProvider technicalDataProvider)
        {
            ArgumentValidator.AssertNotNull(() => technicalDataProvider);

            m_TechnicalDataProvider = technicalDataProvider;
        }

        public virtual IEnumerable<ConfiguratorProperty> GetProperties(
            ICpdFeeder feeder,
            ICpdInfeed infeed,
            ComplementedMlfb complementedMlfb)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => infeed);
            ArgumentValidator.AssertNotNull(() => complementedMlfb);

            if (feeder.OverloadProtection is not (CpdOverloadProtection.ElectronicalOverloadRelay or CpdOverloadProtection.ThermalOverloadRelay))
            {
                return Enumerable.Empty<ConfiguratorProperty>();
            }

            var load = feeder.AssociatedLoad;
            var mlfb = complementedMlfb.ArticleMlfb;
            // Each entry pairs a property with whether it is visible. The helpers append in call
            // order, and that order becomes the output order.
            var properties = new List<(PropertyInfo Info, bool Visible)>();
            AddTargetCurrentAndCurrentRangeProperties(mlfb, feeder.StartType, load.Current, m_TechnicalDataProvider,
                properties);
            AddTripClassProperties(mlfb, m_TechnicalDataProvider, properties);
            AddMountingAndConnectionTypeProperties(feeder.ConnectionType, properties);
            AddDeviceSizeProperties(feeder.OverloadProtection, complementedMlfb.DalrilinDeviceSize, properties);

            // Select is deferred, so new ConfiguratorProperty objects are created each time the
            // result is enumerated.
            return properties.Select(p => new ConfiguratorProperty(p.Info, p.Visible));
        }

        protected static void AddTargetCurrentAndCurrentRangeProperties(
            string mlfb,
            StartType startType,
            ValueWithUnit loadCurrent,
            ITechnicalDataProvider? technicalDataProvider,
            ICollection<(PropertyInfo Info, bool Visible)>? properties)
        {
            // With star-delta start, the target current is the load current divided by
            // Constants.ChainingFactor. Every other start type uses the load current unchanged.
            var targetCurrent = startType == StartType.StarDelta
                ? loadCurrent / Constants.ChainingFactor
                : loadCurrent;
            // The target current is always added as visible, with null as the second constructor
            // argument.
            properties?.Add((
                new TargetCurrentPropertyInfo(targetCurrent, null),
                true));

            // The range limits are read for mlfb. With a null provider both limits stay null, and
            // the range property is still added as visible.
            var adjustableRangeMin = technicalDataProvider?.GetValue(mlfb, "PMD_AAE928_001_000");
            var adjustableRangeMax = technicalDataProvider?.GetValue(mlfb, "PMD_AAG160_001_000");
            properties?.Add((
                new CurrentRangePropertyInfo(adjustableRangeMin, adjustableRangeMax, null),
                true));
        }

        protected static void AddTripClassProperties(
            string mlfb,
            ITechnicalDataProvider? technicalDataProvider,
            ICollection<(PropertyInfo Info, bool Visible)>? properties)
        {
            // The trip class read for mlfb decides the case. Class10E or Class20E gives a hidden
            // property whose options are that class plus Class5E10E20EAnd30EAdjustable. Any other
            // non-null value gives a visible property without options, and null adds no trip class
            // property. For example, Class20E yields the options Class20E and
            // Class5E10E20EAnd30EAdjustable.
            var staticTripClass = technicalDataProvider?.GetValue(mlfb, "PMD_AAA937_001_000");
            if (staticTripClass == TripClassPropertyInfo.Class10E || staticTripClass == TripClassPropertyInfo.Class20E)
            {
                properties?.Add((
                    new TripClassPropertyInfo(staticTripClass,
                        new[] { staticTripClass, TripClassPropertyInfo.Class5E10E20EAnd30EAdjustable }), false));
            }
            else if (staticTripClass != null)
            {
                properties?.Add((
                    new TripClassPropertyInfo(staticTripClass, null), true));
            }
        }

        protected static void AddMountingAndConnectionTypeProperties(
            ConnectionType connectionType,
            ICollection<(PropertyInfo Info, bool Visible)>? properties)
        {
            // The mounting type is always ContactorMounting and always hidden, whatever the
            // connection type.
            properties?.Add((
                new MountingTypePropertyInfo(MountingTypePropertyInfo.ContactorMounting, null),
                false));

            // Only spring-type and screw terminals add a visible connection property; any other
            // connection type adds none.
            switch (connectionType)
            {
                case ConnectionType.SpringTypeTerminal:
                    properties?.Add((
                        new TypeOfElectricalConnectionPropertyInfo(
                            TypeOfElectricalConnectionPropertyInfo.SpringLoadedTerminals, null),
                        true));
                    break;
                case ConnectionType.ScrewTerminal:
                    properties?.Add((
                        new TypeOfElectricalConnectionPropertyInfo(
                            TypeOfElectricalConnectionPropertyInfo.ScrewTypeTerminals, null),
                        true));
                    break;
            }
        }

        protected static void AddDeviceSizeProperties(
            CpdOverloadProtection overloadProtection,
            DalrilinDeviceSize deviceSize,
            ICollection<(PropertyInfo Info, bool Visible)>? properties)
        {
            // Each underscore in the enum name is replaced by a comma and a space, so a member
            // named A_B becomes the string value "A, B".
            var size = deviceSize.ToString().Replace("_", ", ", StringComparison.Ordinal).As(Unit.String);
            // Only thermal and electronic relays add a size property, which matches the guard in
            // GetProperties; any other value adds nothing.
            switch (overloadProtection)
            {
                case CpdOverloadProtection.ThermalOverloadRelay:
                    properties?.Add((new SizeThermalPropertyInfo(size, null), true));
                    break;
                case CpdOverloadProtection.ElectronicalOverloadRelay:
                    properties?.Add((new SizeElectronicPropertyInfo(size, null), true));
                    break;
            }
        }
    }
}
