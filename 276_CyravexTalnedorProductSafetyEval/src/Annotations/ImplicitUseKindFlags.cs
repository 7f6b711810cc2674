/*
 * Flag set of implicit-use kinds; Default combines Access, Assign and
 * InstantiatedWithFixedConstructorSignature into 7, which leaves out
 * InstantiatedNoFixedConstructorSignature, 8.
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;

[Flags]
public enum ImplicitUseKindFlags
{
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    Access = 1,
    Assign = 2,
    InstantiatedWithFixedConstructorSignature = 4,
    InstantiatedNoFixedConstructorSignature = 8
}
