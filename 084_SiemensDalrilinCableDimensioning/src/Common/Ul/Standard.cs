using System.ComponentModel;

namespace Siemens.Dalrilin.CableDimensioning.Common.Ul;

/// <summary>
/// The default value is NFPA79. NEC70 has no Description label.
/// </summary>
public enum Standard
{
  [Description("NFPA 79")]
  NFPA79,

  [Description("UL 508A")]
  UL508,

  NEC70  // new element, which was missing in Frontend enum
}
