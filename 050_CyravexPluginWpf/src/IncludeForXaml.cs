using System.Diagnostics;
// All the following classes are needed to link the projects correctly
using Cyravex.Base.Windows.SelectionTool.Converters;

namespace Cyravex.Plugin.Wpf;

/// <summary>
/// The typeof reference makes the build keep the converters assembly referenced.
/// </summary>
[DebuggerVisualizer(typeof(GreaterOrEqualConverter))]
// ReSharper disable once UnusedType.Global
class IncludeForXaml
{
    IncludeForXaml()
    {
    }
}
