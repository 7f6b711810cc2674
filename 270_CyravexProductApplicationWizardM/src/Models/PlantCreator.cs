using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

/// <summary>
/// Turns the wizard's controllers into devices of the project group: a central controller becomes an S7-1500
/// device, a distributed one an ET 200SP device, each with its chosen CPU and memory card.
/// </summary>
internal class PlantCreator
{
    private readonly ApplicationWizardModel _model;
    private readonly IReadOnlyGroup _group;

    public PlantCreator(ApplicationWizardModel model, IResolver resolver, IReadOnlyGroup group)
    {
        _model = model;
        _group = group;
    }

    /// <summary>The devices that <see cref="Create"/> would make, as they stand now.</summary>
    public IEnumerable<PreviewDevice> Preview()
    {
        return _model.GetControllers()
            .Select(c => new PreviewDevice(
                c.Name,
                c.Type == ControllerType.Central ? DeviceTypes.Controller.S1500 : DeviceTypes.Controller.Et200_Sp,
                new[] { c.Cpu, c.MemoryCard }.Where(mlfb => !string.IsNullOrEmpty(mlfb)).ToList()))
            .ToList();
    }

    /// <summary>Creates the devices in one transaction of the project.</summary>
    public void Create()
    {
        var devices = Preview();
        new PluginDelegateCommand((graph, _) =>
        {
            var group = graph.GetWriter(_group);
            foreach (var preview in devices)
            {
                var device = group.CreateDevice(preview.DeviceTypeId, preview.Name);
                foreach (var mlfb in preview.Articles)
                {
                    device.CreateArticle(mlfb);
                }
            }
        }).Execute(null);
    }

    internal sealed record PreviewDevice(string Name, string DeviceTypeId, IReadOnlyList<string> Articles);
}
