// Choice among a list of ids, an option of the Sinumerik configurators (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

/// <summary>
/// Subclasses supply the offered ids and map the chosen id to and from the model.
/// </summary>
public abstract class ListOption : Option
{
    protected ListOption(ILocalizationService localizationService) : base(localizationService)
    {
    }

    protected abstract string GetValue();

    protected abstract IEnumerable<string> GetValues();

    protected abstract void SetValue(string value);

    /// <summary>
    /// Null when the stored id is none of the offered values; setting null clears the selection.
    /// </summary>
    public ListValue Value
    {
        get
        {
            var id = GetValue();
            return Values.FirstOrDefault(v => v.Id == id);
        }
        set => SetValue(value?.Id);
    }

    public IEnumerable<ListValue> Values => GetValues().Select(id => new ListValue(id));
}
