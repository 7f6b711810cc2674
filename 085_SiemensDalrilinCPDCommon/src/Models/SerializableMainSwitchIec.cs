/*
 * Adds the main switch type to the shared settings for IEC switches and maps them to and from
 * MainSwitchIecModel. The nested JsonConverter hands both conversions to the substitute converter.
 */
using Siemens.Dalrilin.CPD.Common.Serializing;
using Cyravex.Shared.Units;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SerializableMainSwitchIec : SerializableMainSwitch
{ 
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public MainSwitchType SwitchTypeMain { get; set; }

    public SerializableMainSwitchIec()
    {
    }

    public SerializableMainSwitchIec(IMainSwitchIec mainSwitch)
    {
        // The check runs before SwitchTypeMain is read, because that line dereferences mainSwitch
        // directly and InitBase's own null guard comes too late to cover it.
        ArgumentValidator.AssertNotNull(() => mainSwitch);

        SwitchTypeMain = mainSwitch.SwitchTypeMain;
        InitBase(mainSwitch);
    }

    /// <summary>
    /// Builds a new model on each call and reads the currents in amperes and the breaking capacity
    /// in kiloamperes, the same units InitBase wrote.
    /// </summary>
    public MainSwitchIecModel GetMainSwitchIec() => new()
    {
        SwitchTypeMain = SwitchTypeMain,
        SwitchType3LD = SwitchType3LD2,
        NumberOfPoles = NumberOfPoles,
        TripUnitClass3VA = TripUnitClass3VA,
        TripUnit3VA = TripUnit3VA,
        CalculateFeedersTotalCurrentAutomatically = CalculateFeedersTotalCurrentAutomatically,
        FeedersTotalCurrent = FeedersTotalCurrent.As(Unit.Ampere),
        CalculateMainSwitchRatedCurrentAutomatically = CalculateMainSwitchRatedCurrentAutomatically,
        MainSwitchRatedCurrent = MainSwitchRatedCurrent.As(Unit.Ampere),
        OperatorColor3LD = OpratorColor3LD,
        BreakingCapacity = BreakingCapacity.As(Unit.KiloAmpere),
        SelectedMainSwitchDeviceProperties = SelectedMainSwitchDeviceProperties2
    };

    public class JsonConverter : SubstituteJsonConverter<IMainSwitchIec, SerializableMainSwitchIec>
    {
        public JsonConverter() : base(
            original => new SerializableMainSwitchIec(original),
            substitute => substitute.GetMainSwitchIec())
        {
        }
    }
}
