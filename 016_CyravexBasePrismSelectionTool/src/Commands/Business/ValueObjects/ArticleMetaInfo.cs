/*
 * A value struct grouping an article's Mlfb, a multiplier, accessory strings and a property
 * dictionary; the debugger display shows Mlfb and Multiplier.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

[DebuggerDisplay("Mlfb={" + nameof(Mlfb) + "}, " + nameof(Multiplier) + "={" + nameof(Multiplier) + "}")]
public struct ArticleMetaInfo
{
    public IEnumerable<string> Accessories { get; set; }
    public string Mlfb { get; set; }
    public int Multiplier { get; set; }
    public Dictionary<string, object> Properties { get; set; }
}
