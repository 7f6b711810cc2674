/*
 * Supplies the IEC-specific parts of the shared feeder repository. It passes an IEC standard
 * object and the IEC feeder-config group type to the base, and converts feeders to and from
 * SerializableFeederIec text with the shared Serializer instance. When no stored feeder exists, it
 * fills a new feeder from the main-circuit IEC defaults and then corrects defaults that do not fit
 * a soft starter. The base calls these overrides while it creates, caches, loads and saves
 * feeders. The load provider links each feeder to the first electrical load found on the parent of
 * its control-devices group.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Models.SerializeModels;
using Siemens.Dalrilin.CPD.Product.MainCircuit;
using ProtectionType = Cyravex.Plugin.Product.LoadFeeder.ProtectionType;
using StartType = Cyravex.Plugin.Product.LoadFeeder.StartType;

namespace Siemens.Dalrilin.CPD.Product.DataProvider
{
    public class FeederIecRepository : FeederRepositoryBase<IFeederIec, FeederIecModel>, IFeederIecRepository
    {
        private readonly IMainCircuitDefaults m_MainCircuitDefaults;
        private readonly ILoadDataProviderIec m_LoadDataProviderIec;

        public FeederIecRepository(IMainCircuitDefaults mainCircuitDefaults, ILoadDataProviderIec loadDataProvider) :
            base(new IEC(), CpdGroupTypes.FeederConfigIec)
        {
            m_MainCircuitDefaults = mainCircuitDefaults;
            m_LoadDataProviderIec = loadDataProvider;
        }

        /// <summary>
        /// Takes the first load the provider returns for the group's parent. Because of the
        /// null-conditional, a null provider makes the whole chain short-circuit, so AssociatedLoad
        /// becomes null. A null group passes a null parent to the provider. A null feeder is
        /// ignored.
        /// </summary>
        protected override void SetElectricalLoadProperty(FeederIecModel feeder, IReadOnlyGroup controlDevicesGroup)
        {
            if (feeder != null)
            {
                feeder.AssociatedLoad = m_LoadDataProviderIec?.GetElectricalLoads(controlDevicesGroup?.GetParent())
                    .FirstOrDefault();
            }
        }

        protected override string SerializeFeeder(IFeederIec feeder)
        {
            var serializedFeeder = new SerializableFeederIec(feeder);
            return Serializer.Instance.Serialize<SerializableFeederIec>(serializedFeeder);
        }

        /// <summary>
        /// The base calls this only when the group has stored text, and it builds a brand-new model
        /// from that text.
        /// </summary>
        protected override FeederIecModel DeserializeFeeder(string serializedFeeder)
        {
            var deserializedFeeder = Serializer.Instance.Deserialize<SerializableFeederIec>(serializedFeeder);
            return deserializedFeeder.GetFeederModel();
        }

        /// <summary>
        /// Applies the stored text to a model that already exists instead of creating one, so the
        /// cached object stays the instance the base hands out.
        /// </summary>
        protected override void UpdateFeederFromSerialization(FeederIecModel feeder, string serializedFeeder)
        {
            var feederSerializableTyped = Serializer.Instance.Deserialize<SerializableFeederIec>(serializedFeeder);
            feederSerializableTyped.UpdateFeeder(feeder);
        }

        /// <summary>
        /// The defaults are read and wrapped before the null check, so m_MainCircuitDefaults must
        /// be set even when feeder is null.
        /// </summary>
        protected override void InitFeederDefaultSettings(FeederIecModel feeder)
        {
            IFeederDefaultsIec feederDefaultSettings = m_MainCircuitDefaults.FeederDefaultsIec;
            var feederDefaultsIecHelper = new FeederDefaultsIecHelper(feederDefaultSettings);

            if (feeder != null)
            {
                feeder.ProtectionType = feederDefaultsIecHelper.ProtectionType;
                feeder.OverloadClass = feederDefaultsIecHelper.OverloadClass;
                feeder.ConnectionType = feederDefaultsIecHelper.ConnectionType;
                feeder.ControlSupplyVoltage = feederDefaultsIecHelper.ControlSupplyVoltage;
                feeder.CoordinationType = feederDefaultsIecHelper.CoordinationType;
                feeder.OverloadProtection = feederDefaultsIecHelper.OverloadProtection;
                feeder.StartType = feederDefaultsIecHelper.StartType;

                // This condition is tested only once. Both corrections below still run after the
                // first one changes StartType to Direct. Example: defaults of SoftStarter,
                // Fuseless and ElectronicalOverloadRelay end up as Direct with
                // ThermalOverloadRelay.
                if (feeder.StartType == StartType.SoftStarter)
                {
                    if (feeder.ProtectionType == ProtectionType.Fuseless)
                    {
                        feeder.StartType = StartType.Direct; // resetting StartType of Feeder if ActiveFront
                    }

                    if (feeder.OverloadProtection == CpdOverloadProtection.ElectronicalOverloadRelay)
                    {
                        feeder.OverloadProtection = CpdOverloadProtection.ThermalOverloadRelay; // resetting Overload Protection otherwise it's inconsistent to Start Type
                    }
                }

                // The cabinet temperature comes straight from the raw defaults, not the helper.
                // CableInside is dereferenced without a check, so a new model must already have
                // it.
                feeder.AirTemperatureInsideCabinet = feederDefaultSettings.TemperatureInside;
                feeder.CableInside.NoOfLoadsInDuct = feederDefaultsIecHelper.NoOfLoadsInDuct;
                feeder.CableInside.ConductorMaterial = feederDefaultsIecHelper.ConductorMaterial;
                feeder.CableInside.Isolation = feederDefaultsIecHelper.Isolation;
                feeder.CableInside.IecInstallationMethod = feederDefaultsIecHelper.InstallationMethod;
            }
        }
    }
}
