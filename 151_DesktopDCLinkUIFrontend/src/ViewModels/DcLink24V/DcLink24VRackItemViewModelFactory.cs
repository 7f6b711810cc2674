/*
 * Specializes the rack item factory for the 24 V view. Each override builds the item through the
 * base factory, then returns a copy whose image path is switched to the opened variant and which
 * carries a DcLink24VInfoViewModel. The bridge info for an item is looked up by item id in a
 * dictionary that Update24VInfos replaces as a whole. Update24VInfos must therefore run before
 * items are created for their infos to show; items without an entry get the default. Whether the
 * 24 V info is visible depends on the item kind and, for line and motor modules, on the
 * construction type.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Shared.DCLink.DomainServices.Arrangement;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V;

public sealed class DcLink24VRackItemViewModelFactory : RackItemViewModelFactory
{
    /// <summary>
    /// Passed to every info view model except the splitter's, which gets a command that does
    /// nothing.
    /// </summary>
    private readonly DelegateCommand<TwinBridgeId> _createConsumerGroupCommand;

    /// <summary>
    /// Starts empty, so lookups made before Update24VInfos return the default instead of failing.
    /// </summary>
    private IReadOnlyDictionary<string, ConsumerBridgeInfo> _bridgeInfos = ImmutableDictionary<string, ConsumerBridgeInfo>.Empty;

    public DcLink24VRackItemViewModelFactory(ISizerGlobalization globalization, DelegateCommand<TwinBridgeId> createConsumerGroupCommand)
        : base(globalization) =>
        _createConsumerGroupCommand = createConsumerGroupCommand;

    /// <summary>
    /// Keeps the given dictionary reference and replaces the previous one entirely.
    /// </summary>
    public void Update24VInfos(IReadOnlyDictionary<string, ConsumerBridgeInfo> bridgeInfos) => _bridgeInfos = bridgeInfos;

    protected override BrakingModuleViewModel CreateBrakingModule(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item, PositionInfo position)
    {
        // GetValueOrDefault returns the default when the item id has no entry.
        var map = _bridgeInfos.GetValueOrDefault(item.Id);
        var block = base.CreateBrakingModule(item, position);

        // The with expression copies the base record, so only the image path and the 24 V info
        // differ from what the base factory built.
        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(item.TerminalAdapterPosition, Visibility.Visible, map, _createConsumerGroupCommand),
               };
    }

    protected override CapacitorModuleViewModel CreateCapacitorModule(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item, PositionInfo position)
    {
        var map = _bridgeInfos.GetValueOrDefault(item.Id);
        var block = base.CreateCapacitorModule(item, position);

        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(item.TerminalAdapterPosition, Visibility.Visible, map, _createConsumerGroupCommand),
               };
    }

    protected override ClearanceViewModel CreateClearance(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item, PositionInfo position)
    {
        var map = _bridgeInfos.GetValueOrDefault(item.Id);

        // The info is visible only for adapter clearances. Clearances pass no terminal adapter
        // position.
        var visibility = item.TypeInfo.SubType is ClearanceType.Adapter ? Visibility.Visible : Visibility.Collapsed;
        var block = base.CreateClearance(item, position);

        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(null, visibility, map, _createConsumerGroupCommand),
               };
    }

    protected override CombiViewModel CreateCombi(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item, PositionInfo position)
    {
        var map = _bridgeInfos.GetValueOrDefault(item.Id);
        var block = base.CreateCombi(item, position);

        // For combi items the info is always collapsed and has no position, though the map and
        // command are still passed.
        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(null, Visibility.Collapsed, map, _createConsumerGroupCommand),
               };
    }

    protected override ControlSupplyModuleViewModel CreateControlSupplyModule(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item, PositionInfo position)
    {
        var map = _bridgeInfos.GetValueOrDefault(item.Id);
        var block = base.CreateControlSupplyModule(item, position);

        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(item.TerminalAdapterPosition, Visibility.Visible, map, _createConsumerGroupCommand),
               };
    }

    protected override LineModuleViewModel CreateLineModule(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item, PositionInfo position)
    {
        var map = _bridgeInfos.GetValueOrDefault(item.Id);
        // Chassis construction hides the 24 V info; any other construction shows it. Motor modules
        // follow the same rule.
        var visibility = item.TypeInfo.TypeOfConstruction.IsChassis() ? Visibility.Collapsed : Visibility.Visible;
        var block = base.CreateLineModule(item, position);

        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(item.TerminalAdapterPosition, visibility, map, _createConsumerGroupCommand),
               };
    }

    protected override MotorModuleViewModel CreateMotorModule(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item, PositionInfo position)
    {
        var map = _bridgeInfos.GetValueOrDefault(item.Id);
        var visibility = item.TypeInfo.TypeOfConstruction.IsChassis() ? Visibility.Collapsed : Visibility.Visible;
        var block = base.CreateMotorModule(item, position);

        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(item.TerminalAdapterPosition, visibility, map, _createConsumerGroupCommand),
               };
    }

    protected override SplitterViewModel CreateSplitter(Shared.DCLink.DomainModel.Arrangement.ArrangementItem item)
    {
        // Splitters skip the map lookup and get a collapsed info with a no-op command, so nothing
        // on them can create a consumer group.
        var block = base.CreateSplitter(item);

        return block with
               {
                   ImagePath = ArrangementImagePathFactory.ToOpened(block.ImagePath),
                   DcLink24VInfo = new DcLink24VInfoViewModel(null, Visibility.Collapsed, null, new DelegateCommand<TwinBridgeId>(_ => { })),
               };
    }
}
