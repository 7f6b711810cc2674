using System.ComponentModel;

namespace Siemens.Dalrilin.CableDimensioning.Common.Ul;

/// <summary>
/// None is declared last, so the default value of this enum is AC240 rather than None.
/// </summary>
public enum UlMainCircuitVoltage // aka UlVoltage and UlMotorVoltage
{
  [Description("AC 240")]
  AC240,

  [Description("AC 480")]
  AC480,

  [Description("AC 480Y/277")]
  AC480Y_277,

  [Description("AC 600")]
  AC600,

  [Description("AC 600Y/347")]
  AC600Y_347,

  None, // new element missing in historic Frontend VDE table (was added to Frontend enum as wrong element)

  // Values that the control-panel part 085 uses.
  [Description("AC 690")]
  AC690,
  [Description("AC 1000")]
  AC1000,
  [Description("DC 24")]
  DC24,
}
