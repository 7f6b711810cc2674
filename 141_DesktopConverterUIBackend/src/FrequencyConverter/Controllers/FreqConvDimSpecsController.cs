/*
 * Extends the dimension-spec controller with the axis's current load group. It registers for load
 * notifications on the axis id and refreshes the group before each spec update. Dimension specs
 * are reported changed whenever the group's id differs.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class FreqConvDimSpecsController : BaseDimSpecsController
{
    private readonly IAxis _axis;

    protected ILoadGroup? LoadGroup
    {
        get;
        set;
    }

    private readonly HashSet<int> _loadNotifications =
    [
        60000,
        60003
    ];

    /// <summary>
    /// The base receives the converter present at construction. RefreshLoadGroup then sets the
    /// initial group, which may raise OnDimSpecsChanged before anyone listens.
    /// </summary>
    public FreqConvDimSpecsController(IChangeObserver changeObserver, IAxis axis) : base(changeObserver, axis.GetFrequencyConverter())
    {
        _axis = axis;
        RefreshLoadGroup();
    }

    protected override void UpdateDimSpecs()
    {
        RefreshLoadGroup();
        // The group is refreshed first, so the base update already sees the current load group.
        base.UpdateDimSpecs();
    }

    private void RefreshLoadGroup()
    {
        var loadGroup = _axis.GetLoadAdapter()?.GetLoadGroup();
        // Compared by id only. A missing adapter or group yields a null id, so null to null causes
        // no event, while a new group object with the same id is not stored.
        if (LoadGroup?.Id != loadGroup?.Id)
        {
            LoadGroup = loadGroup;
            OnDimSpecsChanged();
        }
    }

    public override void Initialize()
    {
        // Add load listener
        ChangeObserver.Register(this, _axis.Id, _loadNotifications);

        // Load registration is added before base initialization, on the axis id rather than the
        // converter's.
        base.Initialize();
    }
}
