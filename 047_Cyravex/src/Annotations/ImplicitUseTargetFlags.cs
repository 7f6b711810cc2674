using System;

namespace Cyravex.Annotations;

/// <summary>
/// Describes which parts of a symbol are used implicitly.
/// </summary>
[Flags]
public enum ImplicitUseTargetFlags
{
    /// <summary>
    /// The symbol itself.
    /// </summary>
    Default = Itself,

    /// <summary>
    /// The symbol itself.
    /// </summary>
    Itself = 1,

    /// <summary>
    /// The members of the symbol.
    /// </summary>
    Members = 2,

    /// <summary>
    /// The symbol itself and its members.
    /// </summary>
    WithMembers = Itself | Members
}
