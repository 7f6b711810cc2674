/*
 * Resets the power cable group and shows parts of it again, reacting to changes in the connection,
 * article-number and cable options. Execute first hides every list in the group and the group
 * itself. It then asks SpecialReaders whether the selected reader qualifies, and only then shows
 * the group again. Depending on the pre-assembled cable choice it shows one kind of cable list,
 * then updates the no-cables information.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using static Cyravex.Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper;
using static Cyravex.Talnedor.Product.IdentConfigurator.Helper.CodeReaderHelper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class PowerCables : PowerCablesBase
{
    private readonly SpecialReaders _specialReaders;

    public PowerCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph,
      Device currentDevice)
      : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
        _specialReaders = new SpecialReaders(serviceWrapper);
    }

    /// <summary>
    /// The option names yielded here are the ones this action reacts to. They include the group's
    /// own cable options, so the shown lists follow the user's cable choice.
    /// </summary>
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ConnectionType";
            yield return "ReaderCommunicationType";
            yield return "NonModuleConnection";
            yield return "CodeReaderMlfb";
            yield return "CommunicationModuleMlfb";
            yield return "ConnectionBlockMlfb";
            yield return "PowerCableGroup";
            yield return "PreassembledCables";
            yield return "UsePreassembledCable";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var readerMlfb = GetReaderMlfb(model);
        var powerCableGroup = GetPowerCableGroup(model);

        // Hiding everything first means no cable list stays visible after the reader stops
        // qualifying.
        HideAllListsOfCableGroup(model, powerCableGroup);
        powerCableGroup.Visible = false;

        // This early return also skips UpdateNoCablesInformation, so a hidden group gets no
        // no-cables update.
        if (_specialReaders.UseSpecialReaderLogic (model) == false)
        {
            return;
        }

        powerCableGroup.Visible = true;

        var usePreassembledCableOption = GetUsePreassembledCableOption(model, powerCableGroup);
        // When the pre-assembled choice has no value, neither list is shown, but the no-cables
        // information below is still updated.
        if (usePreassembledCableOption.HasValue)
        {
            if (usePreassembledCableOption.Value)
            {
                ShowPreassembledCables(model, powerCableGroup, readerMlfb);
            }
            else
            {
                ShowUnassembledCables(model, powerCableGroup, readerMlfb);
            }
        }
        UpdateNoCablesInformation(model, powerCableGroup);
    }

    private string GetReaderMlfb(IGraph model) => GetSelectedMobileOrStationaryReader(model);
}
