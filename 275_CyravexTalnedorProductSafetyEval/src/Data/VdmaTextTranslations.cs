/*
 * Read-only map from two-letter language code to that language's text translations for one
 * constraint category.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Contains dictionaries for all languages of one constraint category (e. g. hierarchy).
/// </summary>
public class VdmaTextTranslations : ReadOnlyDictionary<string, TextTranslations>
{
    public VdmaTextTranslations(Dictionary<string, TextTranslations> dictionary) : base(dictionary)
    {
        // Trims the caller's dictionary, which this instance wraps rather than copies, so later
        // changes to it still show through.
        dictionary.TrimExcess();
    }

    /// <summary>
    /// Keys here ignore case; the other constructor keeps whatever comparer the passed dictionary
    /// uses.
    /// </summary>
    public VdmaTextTranslations() : base(new Dictionary<string, TextTranslations>(StringComparer.InvariantCultureIgnoreCase))
    {
    }

    public bool TryGetLanguageDictionary(string twoLetterIsoName, out TextTranslations dictionary)
    {
        return TryGetValue(twoLetterIsoName, out dictionary!);
    }
}
