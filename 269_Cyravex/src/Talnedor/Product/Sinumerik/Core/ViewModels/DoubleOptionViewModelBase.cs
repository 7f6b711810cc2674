/*
 * Base class that binds a DoubleOption to the UI. Header, description, footer, enabled and visible
 * are read straight from the option on each access. Subclasses implement Value, and they can
 * override the range, step and decimal places to narrow what the option allows.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal abstract class DoubleOptionViewModelBase : ViewModelBase
{
    /// <summary>
    /// Kept for subclasses, which use it when Value is written.
    /// </summary>
    protected readonly IUpdateHandler UpdateHandler;

    protected DoubleOptionViewModelBase(DoubleOption option, IUpdateHandler updateHandler)
    {
        Option = option;
        UpdateHandler = updateHandler;
    }

    public abstract double Value { get; set; }

    public string Description => Option.Description;

    public bool Enabled => Option.Enabled;

    public string Footer => Option.Footer;

    /// <summary>
    /// False for null, empty or whitespace-only text, so a blank description counts as absent.
    /// </summary>
    public bool HasDescription => !string.IsNullOrWhiteSpace(Description);

    public string Header => Option.Header;

    public virtual double Max => Option.Max;

    public virtual double Min => Option.Min;

    public virtual double Step => Option.Step;

    public virtual int DecimalPlaces => Option.DecimalPlaces;

    protected DoubleOption Option { get; }

    public bool Visible => Option.Visible;
}
