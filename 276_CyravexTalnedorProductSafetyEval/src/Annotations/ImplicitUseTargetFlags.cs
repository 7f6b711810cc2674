/*
 * Flag set of implicit-use targets; WithMembers is 3, Itself plus Members, and Default equals
 * Itself.
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;

[Flags]
public enum ImplicitUseTargetFlags
{
    Default = Itself,
    Itself = 1,
    Members = 2,
    WithMembers = Itself | Members
}
