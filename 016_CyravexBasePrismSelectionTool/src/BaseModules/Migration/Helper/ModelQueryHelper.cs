/*
 * Searches trees of option groups for the item with a given id. The single-item search checks the
 * item itself, then searches an option group's children depth-first, then looks among the values
 * of a values option. The sequence overload returns the first hit across several roots, and
 * GetBoolValue reads the value of a boolean option, giving false when the id is missing or belongs
 * to another kind of option.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public static class ModelQueryHelper
{
    public static bool GetBoolValue(IEnumerable<OptionGroup> option, Ids optionId)
    {
        return GetIdentifiable(option, optionId) is BooleanOption opt ? opt.Value : false;
    }

    public static TextIdentifiable GetIdentifiable(TextIdentifiable textIdentifiable, Ids id)
    {
        ArgumentNullException.ThrowIfNull(textIdentifiable, nameof(textIdentifiable));

        if (textIdentifiable.Id == id)
        {
            return textIdentifiable;
        }

        if (textIdentifiable is OptionGroup optionGroup)
        {
            foreach (var subIdentifiable in optionGroup.Identifiables)
            {
                var result = GetIdentifiable(subIdentifiable, id);
                if (result != null)
                {
                    return result;
                }
            }
        }

        // A group whose children held no match also falls through to here, and it gets null unless
        // it is also a values option.
        if (textIdentifiable is not ValuesOption<ISelectionOption> ddOption)
        {
            return null;
        }

        // Cast throws InvalidCastException if a value is not a TextIdentifiable.
        return ddOption.Values.Cast<TextIdentifiable>().FirstOrDefault(i => i.Id == id);
    }

    public static TextIdentifiable GetIdentifiable(this IEnumerable<TextIdentifiable> identifiables, Ids id)
    {
        // Select is lazy, so the search stops at the first root that yields a match.
        return identifiables.Select(identifiable => GetIdentifiable(identifiable, id)).Where(i => i != null).FirstOrDefault();
    }
}
