/*
 * US wire sizes from AWG 22 to 2000 kcmil in ascending order, each with display text from a
 * Description attribute; None is the default and displays as a dash.
 */
using System.ComponentModel;

namespace Siemens.Dalrilin.CableDimensioning.Common.Ul;

public enum UlCrossSection
{
  /// <summary>
  /// The mm² lookup in CableDataUl throws on None rather than returning 0.
  /// </summary>
  [Description("-")]
  None,

  [Description("AWG 22")]
  AWG_22,

  [Description("AWG 20")]
  AWG_20,

  [Description("AWG 18")]
  AWG_18,

  [Description("AWG 16")]
  AWG_16,

  [Description("AWG 14")]
  AWG_14,

  [Description("AWG 12")]
  AWG_12,

  [Description("AWG 10")]
  AWG_10,

  [Description("AWG 8")]
  AWG_8,

  [Description("AWG 6")]
  AWG_6,

  [Description("AWG 4")]
  AWG_4,

  [Description("AWG 3")]
  AWG_3,

  [Description("AWG 2")]
  AWG_2,

  [Description("AWG 1")]
  AWG_1,

  [Description("AWG 1/0")]
  AWG_1_0,

  [Description("AWG 2/0")]
  AWG_2_0,

  [Description("AWG 3/0")]
  AWG_3_0,

  [Description("AWG 4/0")]
  AWG_4_0,

  [Description("250 kcmil")]
  KCMIL_250,

  [Description("300 kcmil")]
  KCMIL_300,

  [Description("350 kcmil")]
  KCMIL_350,

  [Description("400 kcmil")]
  KCMIL_400,

  [Description("500 kcmil")]
  KCMIL_500,

  [Description("600 kcmil")]
  KCMIL_600,

  [Description("700 kcmil")]
  KCMIL_700,

  [Description("750 kcmil")]
  KCMIL_750,

  [Description("800 kcmil")]
  KCMIL_800,

  [Description("900 kcmil")]
  KCMIL_900,

  [Description("1000 kcmil")]
  KCMIL_1000,

  [Description("1250 kcmil")]
  KCMIL_1250,

  [Description("1500 kcmil")]
  KCMIL_1500,

  [Description("1750 kcmil")]
  KCMIL_1750,

  [Description("2000 kcmil")]
  KCMIL_2000,

  // Values that the control-panel part 085 uses.
  AWG_7,
  /// <summary>
  /// AWG_7 and AWG_5 come after KCMIL_2000, so enum order no longer follows size here. Neither
  /// appears in the CableDataUl tables, so GetCrossSectionMm2ForAwg returns 0 for them.
  /// </summary>
  AWG_5,
}
