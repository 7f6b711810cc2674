/*
 * Public boolean option whose second constructor passes a default value and an optional display
 * name to the base.
 */
using Cyravex.Annotations;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;

namespace Cyravex.Base.SelectionEngine.Options;

[PublicAPI]
public class BoolOption : BaseBoolOption
{
    public BoolOption()
    {}

    public BoolOption(bool defaultValue, string displayName = "") : base(defaultValue, displayName)
    {
    }
}
