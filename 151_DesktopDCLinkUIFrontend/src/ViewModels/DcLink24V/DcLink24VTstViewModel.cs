/*
 * Exposes the 24 V consumers of a multi-axis group as a bindable list of nodes, along with the
 * group's name. Initialize subscribes to both controller events before starting the controller,
 * and Deinitialize undoes these steps in reverse order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V;

public sealed class DcLink24VTstViewModel(ITst24VController tst24VController) : BindableBase, IViewModel
{
    private readonly ITst24VController _controller = tst24VController;

    public string MultiAxisGroupName => _controller.MultiAxisGroupName;

    /// <summary>
    /// Starts as an empty list and is never reassigned after construction, so bindings stay
    /// attached to this one instance.
    /// </summary>
    public BindingList<NodeViewModel> Consumers { get; private set; } = [];

    public void Initialize()
    {
        _controller.ConsumersChanged += OnConsumersChanged;
        _controller.MultiAxisGroupNameChanged += OnMultiAxisGroupNameChanged;
        _controller.Initialize();
    }

    public void Deinitialize()
    {
        _controller.Deinitialize();
        _controller.MultiAxisGroupNameChanged -= OnMultiAxisGroupNameChanged;
        _controller.ConsumersChanged -= OnConsumersChanged;
    }

    private void OnMultiAxisGroupNameChanged(object sender, System.EventArgs e) => OnPropertyChanged(nameof(MultiAxisGroupName));

    private void OnConsumersChanged(object sender, System.EventArgs e)
    {
        // Select is lazy, so ToNodeViewModel runs only while the items are being added.
        var convert30 = _controller.Consumers.Select(x => x.ToNodeViewModel());

        // The contents are replaced in place, so the list's own change events update the view
        // without a property change.
        Consumers.Clear();
        Consumers.AddRange(convert30);
    }
}
