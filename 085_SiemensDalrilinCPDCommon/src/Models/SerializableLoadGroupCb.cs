/*
 * Serializable snapshot of a load group circuit breaker. The constructor rejects null and calls
 * InitBase, which flattens unit values into plain numbers: currents in amperes, breaking capacity
 * in kiloamperes, temperature as a whole number in DegreeCentiGrade, and the inside-cabinet cable
 * into a SerializableCableProperties. GetLoadGroupCbIec rebuilds a LoadGroupCbModel with the same
 * units, and the nested JsonConverter pairs the two directions.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System.Text.Json.Serialization;
using Siemens.Dalrilin.CPD.Common.Serializing;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class SerializableLoadGroupCb
    {
        /// <summary>
        /// Stored as the enum member's name rather than its number, so renaming a member changes
        /// what is written and what can be read back.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public LoadGroupCbType SwitchTypeLoadGroup { get; set; }
        public string DisplayName { get; set; }
        public LoadGroupCbDeviceProperties SelectedloadGroupCbDeviceProperties { get; set; }
        public bool CalculateLoadGroupCbRatedCurrentAutomatically { get; set; }
        public double FeedersTotalCurrent { get; set; }
        public double LoadGroupCbRatedCurrent { get; set; }
        public double BreakingCapacity { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ConnectionType ConnectionType { get; set; }
        public LoadGroupInInfeedSumCurrent IsInInfeedSumCurrent { get; set; }
        public SerializableCableProperties CableCharactersticsInsideCabinet { get; set; }
        public int TemparatureInsideCabinet { get; set; }

        public class JsonConverter : SubstituteJsonConverter<ILoadGroupCb, SerializableLoadGroupCb>
        {
            public JsonConverter()
                : base(
                    original => new SerializableLoadGroupCb(original),
                    substitute => substitute.GetLoadGroupCbIec())
            {
            }
        }

        /// <summary>
        /// Protected and tolerant of null, so derived classes can call it as well; the public
        /// constructor has already rejected null.
        /// </summary>
        protected void InitBase(ILoadGroupCb loadGroupCb)
        {
            if (loadGroupCb is not null)
            {
                SwitchTypeLoadGroup = loadGroupCb.SwitchTypeLoadGroup;
                FeedersTotalCurrent = loadGroupCb.FeedersTotalCurrent.GetDouble(Unit.Ampere);
                CalculateLoadGroupCbRatedCurrentAutomatically = loadGroupCb.CalculateLoadGroupCbRatedCurrentAutomatically;
                LoadGroupCbRatedCurrent = loadGroupCb.LoadGroupCbRatedCurrent.GetDouble(Unit.Ampere);
                BreakingCapacity = loadGroupCb.BreakingCapacity.GetDouble(Unit.KiloAmpere);
                SelectedloadGroupCbDeviceProperties = loadGroupCb.SelectedLoadGroupCbDeviceProperties;
                ConnectionType = loadGroupCb.ConnectionType;
                // A cable snapshot is always created here; if the source cable is null it holds
                // defaults and later restores as a zero-length cable.
                CableCharactersticsInsideCabinet = new SerializableCableProperties(loadGroupCb.CableCharactersticsInsideCabinet);
                IsInInfeedSumCurrent = loadGroupCb.IsInInfeedSumCurrent;
                DisplayName = loadGroupCb.DisplayName;
                TemparatureInsideCabinet = loadGroupCb.TemperatureInsideCabinet.GetInt( Unit.DegreeCentiGrade);
            }
        }

        public SerializableLoadGroupCb()
        {
        }

        public SerializableLoadGroupCb(ILoadGroupCb loadGroupCb)
        {
            ArgumentValidator.AssertNotNull(() => loadGroupCb);
            InitBase(loadGroupCb);
        }

        public LoadGroupCbModel GetLoadGroupCbIec()
        {
            // Each value is restored with the unit it was flattened to, so a BreakingCapacity of
            // 25 becomes 25 kA; the cable model is left null only when the stored cable snapshot
            // is null.
            return new LoadGroupCbModel
            {
                FeedersTotalCurrent = FeedersTotalCurrent.As(Unit.Ampere),
                CalculateLoadGroupCbRatedCurrentAutomatically = CalculateLoadGroupCbRatedCurrentAutomatically,
                LoadGroupCbRatedCurrent = LoadGroupCbRatedCurrent.As(Unit.Ampere),
                BreakingCapacity = BreakingCapacity.As(Unit.KiloAmpere),
                SelectedLoadGroupCbDeviceProperties = SelectedloadGroupCbDeviceProperties,
                ConnectionType = ConnectionType,
                CableCharactersticsInsideCabinet = CableCharactersticsInsideCabinet?.GetAsIecCablePropertiesModel(),
                IsInInfeedSumCurrent = IsInInfeedSumCurrent,
                TemperatureInsideCabinet = TemparatureInsideCabinet.As(Unit.DegreeCentiGrade)
            };
        }
    }
}
