/*
 * Base class that binds an IntegerOption to the UI. The display fields are read straight from the
 * option. Subclasses implement Value and can override Min, Max and Step to narrow the allowed
 * range. It has no decimal-places setting because values are whole numbers.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal abstract class IntegerOptionViewModelBase : ViewModelBase
{
    protected readonly IUpdateHandler UpdateHandler;

    protected IntegerOptionViewModelBase(IntegerOption option, IUpdateHandler updateHandler)
    {
        Option = option;
        UpdateHandler = updateHandler;
    }

    public abstract int Value { get; set; }

    public string Description => Option.Description;

    public bool Enabled => Option.Enabled;

    public string Footer => Option.Footer;

    /// <summary>
    /// Whitespace-only text counts as no description.
    /// </summary>
    public bool HasDescription => !string.IsNullOrWhiteSpace(Description);

    public string Header => Option.Header;

    public virtual int Max => Option.Max;

    public virtual int Min => Option.Min;

    public virtual int Step => Option.Step;

    protected IntegerOption Option { get; }

    public bool Visible => Option.Visible;
}
