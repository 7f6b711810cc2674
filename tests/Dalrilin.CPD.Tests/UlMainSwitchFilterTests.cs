using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Xunit;

namespace Dalrilin.CPD.Tests;

/// <summary>
/// The UL main switch 3VA filter test that 090 ships (its case generator), on a plain template. The converter and UL 3LD
/// filters run on the host's catalogue in Dalrilin.CPD.Plugin.Tests (SinamicsAndUlMainSwitchFilterTests).
/// </summary>
public class UlMainSwitchFilterTests
{
    [Fact]
    public void Ul_main_switch_3va_cases_of_the_480_volt_group_are_built_for_480Y_277_volts()
    {
        // A 100 A, 25 kA, three-pole TM210 template at 40 °C; the voltage left open, as CheckAllInputCombinations leaves it.
        var template = new MainSwitch3VAFilterInputArgs
        {
            Voltage = new UlNetVoltage(UlMainCircuitVoltage.None), RatedCurrent = 100, Ikmax3Pole = 25000, Poles = Poles.Three,
            TripUnit = TripUnit3VA.TM210, TemperatureInsidePanel = 40, Standard = NetStandard.UL508,
        };
        var generator = new UlMainSwitch3VA5FilterTest { Do3VA5 = true };

        var cases = generator.CreateInputArgs(template, out _, out _);

        // One case for each voltage group that the generator maps: 600Y/347 V and 480Y/277 V.
        Assert.Equal([UlMainCircuitVoltage.AC600Y_347, UlMainCircuitVoltage.AC480Y_277],
            cases.Select(c => ((StandardInputArgs)c).Voltage).OfType<UlNetVoltage>().Select(v => v.NetVoltage));
    }
}
