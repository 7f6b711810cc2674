/*
 * Supplies the UL counterpart of the IEC repository. It passes a UL standard object and the UL
 * feeder-config group type to the base, and turns feeders into SerializableFeederUl text and back
 * with the shared Serializer. New feeders are filled from the main-circuit UL defaults.
 */
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Models.SerializeModels;
using Siemens.Dalrilin.CPD.Product.MainCircuit;

namespace Siemens.Dalrilin.CPD.Product.DataProvider
{
    public class FeederUlRepository : FeederRepositoryBase<IFeederUl, FeederUlModel>, IFeederUlRepository
    {
        private readonly IMainCircuitDefaults m_MainCircuitDefaults;
        private readonly ILoadDataProviderUl m_LoadDataProvider;

        public FeederUlRepository(IMainCircuitDefaults mainCircuitDefaults, ILoadDataProviderUl loadDataProvider) :
            base(new UL(), CpdGroupTypes.FeederConfigUl)
        {
            m_MainCircuitDefaults = mainCircuitDefaults;
            m_LoadDataProvider = loadDataProvider;
        }

        /// <summary>
        /// Unlike the IEC version, the provider is used without a null-conditional, so it must not
        /// be null. A null group still passes a null parent.
        /// </summary>
        protected override void SetElectricalLoadProperty(FeederUlModel feeder, IReadOnlyGroup controlDevicesGroup)
        {
            if (feeder != null)
            {
                feeder.AssociatedLoad =
                    m_LoadDataProvider.GetElectricalLoads(controlDevicesGroup?.GetParent()).FirstOrDefault();
            }
        }

        protected override string SerializeFeeder(IFeederUl feeder)
        {
            var serializedFeeder = new SerializableFeederUl(feeder);
            return Serializer.Instance.Serialize<SerializableFeederUl>(serializedFeeder);
        }

        protected override FeederUlModel DeserializeFeeder(string serializedFeeder)
        {
            var deserializedFeeder = Serializer.Instance.Deserialize<SerializableFeederUl>(serializedFeeder);
            return deserializedFeeder.GetFeederModel();
        }

        /// <summary>
        /// Writes the stored values into the cached model instead of replacing it, so the base
        /// keeps returning the same instance.
        /// </summary>
        protected override void UpdateFeederFromSerialization(FeederUlModel feeder, string serializedFeeder)
        {
            var deserializeFeeder = Serializer.Instance.Deserialize<SerializableFeederUl>(serializedFeeder);
            deserializeFeeder.UpdateFeeder(feeder);
        }

        /// <summary>
        /// The helper is built before the null check, so UL defaults are needed even for a null
        /// feeder. Unlike the IEC version, the start type and overload protection are copied as
        /// given, with no soft-starter correction. The maximum terminal temperature comes from a
        /// static helper member, and the cabinet temperature comes from the raw defaults.
        /// </summary>
        protected override void InitFeederDefaultSettings(FeederUlModel feeder)
        {
            var feederDefaultsUlHelper = new FeederDefaultsUlHelper(m_MainCircuitDefaults.FeederDefaultsUl);

            if (feeder != null)
            {
                feeder.ConnectionType = feederDefaultsUlHelper.ConnectionType;
                feeder.ConstructionType = feederDefaultsUlHelper.ConstructionType;
                feeder.ControlSupplyVoltage = feederDefaultsUlHelper.ControlSupplyVoltage;
                feeder.CoordinationType = feederDefaultsUlHelper.CoordinationType;
                feeder.CableInside.MaximumTerminalTemperature =
                    FeederDefaultsUlHelper.MaximumTerminalTemperature;
                feeder.CableInside.NoOfLoadedConductorsInDuct = feederDefaultsUlHelper.NoOfLoadedConductorsInDuct;
                feeder.OverloadProtection = feederDefaultsUlHelper.OverloadProtection;
                feeder.StartType = feederDefaultsUlHelper.StartType;
                feeder.AirTemperatureInsideCabinet =
                    m_MainCircuitDefaults.FeederDefaultsUl.TemperatureInside;
            }
        }
    }
}
