/*
 * Holds main switch settings shared by the IEC and UL variants in a form fit for JSON: enums are
 * written by name, currents are plain numbers in amperes and breaking capacity is in kiloamperes.
 * Derived classes call InitBase to copy from the interface and map the values back to their own
 * models.
 */
using System.Text.Json.Serialization;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SerializableMainSwitch
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SwitchType3LD SwitchType3LD2 { get; set; }
    public int NumberOfPoles { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TripUnitClass3VA TripUnitClass3VA { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TripUnit3VA TripUnit3VA { get; set; }
    public bool CalculateFeedersTotalCurrentAutomatically { get; set; }
    public double FeedersTotalCurrent { get; set; }
    public bool CalculateMainSwitchRatedCurrentAutomatically { get; set; }
    public double MainSwitchRatedCurrent { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Color3LD OpratorColor3LD { get; set; } //use same name for compatibility reasons
    public double BreakingCapacity { get; set; }
    public MainSwitchDeviceProperties SelectedMainSwitchDeviceProperties2 { get; set; } //use same name for compatibility reasons


    /// <summary>
    /// Copies from the interface and turns each quantity into a number in its fixed unit; a null
    /// switch leaves all values at their defaults.
    /// </summary>
    protected void InitBase(IMainSwitch mainSwitch)
    {
        if (mainSwitch == null)
        {
            return;
        }

        SwitchType3LD2 = mainSwitch.SwitchType3LD;
        NumberOfPoles = mainSwitch.NumberOfPoles;
        TripUnitClass3VA = mainSwitch.TripUnitClass3VA;
        TripUnit3VA = mainSwitch.TripUnit3VA;
        CalculateFeedersTotalCurrentAutomatically = mainSwitch.CalculateFeedersTotalCurrentAutomatically;
        FeedersTotalCurrent = mainSwitch.FeedersTotalCurrent.GetDouble(Unit.Ampere);
        CalculateMainSwitchRatedCurrentAutomatically = mainSwitch.CalculateMainSwitchRatedCurrentAutomatically;
        MainSwitchRatedCurrent = mainSwitch.MainSwitchRatedCurrent.GetDouble(Unit.Ampere);
        OpratorColor3LD = mainSwitch.OperatorColor3LD;
        BreakingCapacity = mainSwitch.BreakingCapacity.GetDouble(Unit.KiloAmpere);
        SelectedMainSwitchDeviceProperties2 = mainSwitch.SelectedMainSwitchDeviceProperties;
    }
}
