/*
 * Maps main switch settings to and from MainSwitchUlModel for UL switches, in the same way as the
 * IEC main switch. The nested JsonConverter registers the wrapping and the restoring conversions
 * with the substitute converter.
 */
using Siemens.Dalrilin.CPD.Common.Serializing;
using Cyravex.Shared.Units;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SerializableMainSwitchUl : SerializableMainSwitch
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public MainSwitchType SwitchTypeMain { get; set; }

    public SerializableMainSwitchUl()
    {
    }

    public SerializableMainSwitchUl(IMainSwitchUl mainSwitch)
    {
        // Checked before SwitchTypeMain is read, since that line dereferences mainSwitch directly.
        ArgumentValidator.AssertNotNull(() => mainSwitch);

        SwitchTypeMain = mainSwitch.SwitchTypeMain;
        InitBase(mainSwitch);
    }

    /// <summary>
    /// Creates a new model on each call and reads amperes and kiloamperes back in the same units
    /// InitBase used.
    /// </summary>
    public MainSwitchUlModel GetMainSwitchUl() => new()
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

    public class JsonConverter : SubstituteJsonConverter<IMainSwitchUl, SerializableMainSwitchUl>
    {
        public JsonConverter() : base(
            original => new SerializableMainSwitchUl(original),
            substitute => substitute.GetMainSwitchUl())
        {
        }
    }
}
