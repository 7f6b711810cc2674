/*
 * Holds the state of a tooltip that lists a power group's regenerative continuous power and
 * maximum power. Show decides which of the two lines appear and whether the tooltip shows at all.
 * Hide only switches the tooltip off. All setters are private, so these two methods are the only
 * way to change the state once the object is built.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower;

public class PowerGroupRegenerativeTooltipModel : BindableBase
{
    /// <summary>
    /// Starts hidden, with both values empty and set to the "ID_NotAvailable" text.
    /// </summary>
    public PowerGroupRegenerativeTooltipModel()
    {
        this._showTooltip = false;
        this._showRegenerativeContinuousPower = false;
        this._showRegenerativeMaxPower = false;
        this._regenerativeContinuousPower = new NumericOutputValue((double?)null, UnitGroupId.None, "ID_NotAvailable");
        this._regenerativeMaxPower = new NumericOutputValue((double?)null, UnitGroupId.None, "ID_NotAvailable");
    }
    private bool _showTooltip;
    public bool ShowTooltip
    {
        get => this._showTooltip;
        private set => SetProperty(ref _showTooltip, value);
    }

    private bool _showRegenerativeContinuousPower;
    public bool ShowRegenerativeContinuousPower
    {
        get => this._showRegenerativeContinuousPower;
        private set => SetProperty(ref _showRegenerativeContinuousPower, value);
    }

    private bool _showRegenerativeMaxPower;
    public bool ShowRegenerativeMaxPower
    {
        get => this._showRegenerativeMaxPower;
        private set => SetProperty(ref _showRegenerativeMaxPower, value);
    }

    private NumericOutputValue _regenerativeContinuousPower;
    public NumericOutputValue RegenerativeContinuousPower
    {
        get => this._regenerativeContinuousPower;
        private set => SetProperty(ref _regenerativeContinuousPower, value);
    }
    private NumericOutputValue _regenerativeMaxPower;
    public NumericOutputValue RegenerativeMaxPower
    {
        get => this._regenerativeMaxPower;
        private set => SetProperty(ref _regenerativeMaxPower, value);
    }

    internal void Show(NumericOutputValue regenerativeContinuousPower, NumericOutputValue regenerativeMaxPower)
    {
        // A line is shown only when its value exists and is above zero. For example, a continuous
        // power of 0 and a max power of 3.2 shows only the max line.
        this.ShowRegenerativeContinuousPower = regenerativeContinuousPower.DomainValue.HasValue && Siemens.Sizer.Significance.Compare.Double.IsGreater(regenerativeContinuousPower.DomainValue.Value,0);
        this.ShowRegenerativeMaxPower = regenerativeMaxPower.DomainValue.HasValue && Siemens.Sizer.Significance.Compare.Double.IsGreater(regenerativeMaxPower.DomainValue.Value,0);
        // Reads the backing fields just set above, so it must come after those two lines.
        this.ShowTooltip = this._showRegenerativeContinuousPower || this._showRegenerativeMaxPower;
        this.RegenerativeContinuousPower = regenerativeContinuousPower;
        this.RegenerativeMaxPower = regenerativeMaxPower;
    }

    /// <summary>
    /// Only the overall flag is cleared. The line flags and values keep their last state until the
    /// next Show.
    /// </summary>
    internal void Hide()
    {
        this.ShowTooltip = false;
    }
}
