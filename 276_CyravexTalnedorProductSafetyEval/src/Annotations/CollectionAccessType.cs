/*
 * Flag set for collection access; UpdatedContent is 6, so it includes the ModifyExistingContent
 * bit, 2.
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;

[Flags]
public enum CollectionAccessType
{
    None = 0,
    Read = 1,
    ModifyExistingContent = 2,
    UpdatedContent = 6,
}
