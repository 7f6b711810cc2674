// Choice among the members of an enum, an option of the Sinumerik configurators (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

/// <summary>
/// Offers every member of <typeparamref name="TEnum"/>; subclasses map the chosen member to and from the model.
/// </summary>
public abstract class EnumOption<TEnum> : Option where TEnum : struct
{
    protected EnumOption(ILocalizationService localizationService) : base(localizationService)
    {
    }

    protected abstract TEnum GetValue();

    protected abstract void SetValue(TEnum value);

    public TEnum Value
    {
        get => GetValue();
        set => SetValue(value);
    }

    public virtual IEnumerable<TEnum> Values => Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
}
