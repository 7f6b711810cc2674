using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

/// <summary>
/// An equipment tag (unit or location) as the wizard offers it; whether it is selected lives in the manager.
/// </summary>
internal class EquipmentTagModel
{
    private readonly IUpdateHandler _updateHandler;
    private readonly Manager _manager;

    public EquipmentTagModel(EquipmentTag tag, IUpdateHandler updateHandler, Manager manager)
    {
        Tag = tag;
        _updateHandler = updateHandler;
        _manager = manager;
    }

    public EquipmentTag Tag { get; }

    public string Guid => Tag.Guid;

    public string Identifier => Tag.Identifier;

    public bool IsSelected
    {
        get => _manager.GetIsTagSelected(Tag);
        set
        {
            _manager.SetIsTagSelected(Tag, value);
            _updateHandler.Updated();
        }
    }
}
