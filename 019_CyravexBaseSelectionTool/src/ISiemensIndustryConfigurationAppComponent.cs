/*
 * Exposes caller attributes as key-value pairs, plus HasValues and IsActive flags.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool
{
  public interface ISiemensIndustryConfigurationAppComponent
  {
    IEnumerable<KeyValuePair<string, string>> CallerAttributes { get; }
    bool HasValues { get; }
    bool IsActive { get; }
  }
}
