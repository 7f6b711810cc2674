/*
 * Holds one script's source, location and whether it runs as an ES module or as a classic script.
 */
using System.Text.RegularExpressions;

namespace Bravaza.CSharpV8.Scripting;

public sealed partial class Script
{
    [GeneratedRegex("^\\s*//\\s*@\\s*legacy\\b", RegexOptions.Compiled)]
    private static partial Regex LegacyRegex();

    public Script(string code, string location, bool isModule)
    {
        Code = code;
        IsModule = isModule;
        Location = location;
    }

    public Script(string code, string location)
    {
        Code = code;
        IsModule = !LegacyRegex().IsMatch(code);
        Location = location;
    }

    public string Code { get; }
    public string Location { get; }
    public bool IsModule { get; }
}
