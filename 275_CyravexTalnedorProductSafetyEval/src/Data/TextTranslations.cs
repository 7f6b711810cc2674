/*
 * A read-only view over a text dictionary whose spare capacity is trimmed once it has been
 * wrapped.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

public class TextTranslations : ReadOnlyDictionary<string, string>
{
    public TextTranslations(Dictionary<string, string> dictionary)
        : base(dictionary)
    {
        // The view wraps this same dictionary rather than a copy, so later changes by the caller
        // still show through it.
        dictionary.TrimExcess();
    }
}
