/*
 * Works out which communication endpoints a reader can be attached to, offers them as the values
 * of the ident communication option, then puts back the endpoint already connected to the current
 * device if it is still offered. Execute looks up the option and has GetCommunicationModuleIds
 * walk every device in the solution graph. It passes the resulting ids to
 * SetAvailableValuesAndTrySelectValue. The walk needs the reader article number from the derived
 * class's GetReaderMlfb; without one nothing is offered. Ident communication devices qualify
 * through their stored connection-type selection, and other devices qualify through modules
 * plugged in their racks that still have room for a reader.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using static Cyravex.Talnedor.Product.IdentConfigurator.Common.CommonConstants;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

/// <summary>
/// Base class of a triggered action to determine the available communication devices that can be connected at an ident.
/// </summary>
internal abstract class IdentCommunicationDevices : CommonSystemTriggeredAction
{
    #region Protected methods

    /// <summary>
    /// Gets the article number of the selected ident.
    /// </summary>
    /// <param name="model">The current configurator model.</param>
    /// <returns>The reader MLFB.</returns>
    protected abstract string? GetReaderMlfb(IGraph model);

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="IdentCommunicationDevices"/> class.
    /// </summary>
    protected IdentCommunicationDevices(
        ServiceWrapper serviceWrapper,
        IModelInitializer modelInitializer,
        ISolutionGraph? solutionGraph,
        Device currentDevice)
        : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
    {
        var identCommunicationOption = model.GetIdentCommunicationDeviceOption();
        var communicationModules = GetCommunicationModuleIds(model, identCommunicationOption);
        SetAvailableValuesAndTrySelectValue(identCommunicationOption, communicationModules);

        // The connection recorded for the current device decides the final value: when it is empty
        // or not among the offered values the option is cleared, otherwise it is set, so whatever
        // value was chosen while the list was being filled is overwritten either way.
        var selectedCommunicationId = GetConnectedDeviceId(ConnectionTypes.IdentCommunication);
        if (string.IsNullOrEmpty(selectedCommunicationId) || !identCommunicationOption.AvailableValues.Contains(selectedCommunicationId))
        {
            identCommunicationOption.ClearValue();
        }
        else if (identCommunicationOption.AvailableValues.Contains(selectedCommunicationId))
        {
            identCommunicationOption.Value = selectedCommunicationId;
        }
    }

    /// <summary>
    /// This is an iterator, so the graph walk runs only when the caller enumerates the result, and
    /// the option's HasValue and Value are read at that moment rather than when the method is
    /// called.
    /// </summary>
    private IEnumerable<string> GetCommunicationModuleIds(IGraph model, UserSelectionConfiguratorOptionalString identCommunicationOption)
    {
        var reader = GetReaderMlfb(model);

        if (reader is null)
        {
            yield break;
        }

        // Allowed modules are the module numbers the service lists for this reader plus those the
        // context maps for the communication module article group.
        var allowedModules = ServiceWrapper.GetCommunicationModuleMlfbs(reader)
                                           .Concat(GetMlfbsFromContext(model, CommunicationModuleArticleGroup))
                                           .ToList();

        // Non-module connection types are cut to their last dot segment so they compare equal to
        // connection-type tree ids treated the same way by GetNameFromTreeId.
        var allowedNonModules = ServiceWrapper.GetNonModuleConnectionTypes(reader)
                                              .Select(GetNameFromTreeId)
                                              .ToList();

        var devices = SolutionGraph.GetIdentifiables<Device>();

        foreach (var device in devices)
        {
            // Ident communication devices are judged by the connection type stored in their user
            // selections; every other device is judged by its plugged rack modules.
            if (device.DeviceTypeId == DeviceTypes.IdentificationSystems.IdentCommunication)
            {
                // Either read the preset or the user selected communication type
                // first search for non module connection types
                var userSelections = device.GetUserSelections(_ => [])?.ToList() ?? [];
                // A device with no user selections is skipped and contributes nothing.
                if (userSelections.Any())
                {
                    // First requires an entry whose key ends with the connection-type name; if the
                    // selections lack one, the call throws.
                    var connectionType = userSelections.First(item => item.Key.EndsWith(CommonStructureNames.CommunicationPage.ConnectionType));
                    if (connectionType.Value is not null)
                    {
                        // When the connection type itself names an allowed non-module connection,
                        // the ident device is offered directly.
                        if (allowedNonModules.Contains(GetNameFromTreeId(connectionType.Value)))
                        {
                            // only for connections without communication module
                            yield return device.Id;
                        }
                        else if (connectionType.Value == "RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule")
                        {
                            // The first unplugged, ordered article in the communication module
                            // group is taken as the module, and it counts only if it is also in
                            // the allowed module list.
                            var communicationModule = device.GetArticlesUnpluggedWithOrderOnly(SolutionGraph).FirstOrDefault(article => ServiceWrapper.ProductService.IsMemberOfArticleGroup(article.Mlfb, CommunicationModuleArticleGroup));
                            if (communicationModule is not null && allowedModules.Contains(communicationModule.Mlfb))
                            {
                                // The module already chosen in the option stays offered whatever
                                // its remaining capacity, so the current choice is not dropped
                                // from its own list.
                                if (identCommunicationOption.HasValue && communicationModule.Id == identCommunicationOption.Value)
                                {
                                    yield return communicationModule.Id;
                                }
                                else
                                {
                                    var maxReaders = IoLinkBusinessHelper.GetMaxReadersCount(ServiceWrapper.ProductService, SolutionGraph, communicationModule);
                                    var connections = IoLinkBusinessHelper.GetConnectedReaders(ServiceWrapper.ProductService, SolutionGraph, communicationModule).ToList();
                                    // A module that already serves the current device is offered
                                    // even when full. For example, with a maximum of 2 readers and
                                    // 2 connections, one of them from the current device, it is
                                    // yielded here but not by the capacity check below.
                                    if (connections.Any(c => c.Source!.Id == CurrentDevice.Id))
                                    {
                                        yield return communicationModule.Id;
                                    }

                                    if (maxReaders > connections.Count)
                                    {
                                        // only for connections with communication module but free addresses or addition ports on communication module
                                        yield return communicationModule.Id;
                                    }
                                }
                            }
                        }
                        else if (connectionType.Value == "RfidConfigurator.CommunicationPage.ConnectionType.Other")
                        {
                            // For the Other connection type, the actual connection comes from the
                            // separate non-module connection selection, which is then checked
                            // against the allowed non-module types.
                            var nonModuleConnection = userSelections.First(item => item.Key.EndsWith(CommonStructureNames.CommunicationPage.NonModuleConnection));
                            if (nonModuleConnection.Value is not null && allowedNonModules.Contains(GetNameFromTreeId(nonModuleConnection.Value)))
                            {
                                // only for connections without communication module
                                yield return device.Id;
                            }
                        }
                    }
                }
            }
            else
            {
                // has to change option to module as soon as a module is plugged
                var modules = device.GetArticlesAllPluggedInRacks(SolutionGraph);
                // Only rack modules whose article number is in the allowed module list are
                // considered.
                foreach (var module in modules.Where(a => allowedModules.Contains(a.Mlfb)))
                {
                    if (identCommunicationOption.HasValue && module.Id == identCommunicationOption.Value)
                    {
                        yield return module.Id;
                    }
                    else
                    {
                        var maxReaders = IoLinkBusinessHelper.GetMaxReadersCount(ServiceWrapper.ProductService, SolutionGraph, module);
                        var connectedReaders = IoLinkBusinessHelper.GetConnectedReaders(ServiceWrapper.ProductService, SolutionGraph, module).Count();
                        // A free reader slot is required, for example a maximum of 4 readers with
                        // 3 connected passes, while 4 of 4 does not.
                        if (maxReaders > connectedReaders)
                        {
                            // Modules outside the IO-Link master group need only the free slot;
                            // IO-Link masters also need enough free address space for this reader.
                            // For example, 16 free against a reader needing 32 leaves the module
                            // out.
                            if (!ServiceWrapper.IsMemberOfArticleGroup(module.Mlfb, IoLinkMasterArticleGroup))
                            {
                                yield return module.Id;
                            }
                            else
                            {
                                var availableAddressSpace = IoLinkBusinessHelper.GetAvailableAddressSpace(ServiceWrapper.ProductService, SolutionGraph, module);
                                var addressSpace = IoLinkBusinessHelper.GetAddressSpace(ServiceWrapper.ProductService, reader);
                                if (availableAddressSpace >= addressSpace)
                                {
                                    yield return module.Id;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the text after the last dot, for example "A.B.C" gives "C"; an id without dots is
    /// returned unchanged.
    /// </summary>
    private static string GetNameFromTreeId(string treeId)
    {
        return treeId.Split('.').Last();
    }

    #endregion
}
