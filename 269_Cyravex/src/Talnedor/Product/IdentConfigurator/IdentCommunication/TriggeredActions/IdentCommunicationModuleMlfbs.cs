/*
 * Works out which communication module article numbers an Ident communication device may offer,
 * and runs again when "CommunicationPage" or "ConnectionType" changes. The candidates come from
 * one of two sources: every article of the current device type when no reader article number
 * resolves, or the modules the service wrapper lists for that reader. Both sets then pass the
 * connection-type filter and the device-type filter, in that order. The reader is resolved from
 * the solution graph and the current device, not from the model passed in. Show keeps the option
 * visible only when a module is wanted and a candidate remains.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions;

internal class IdentCommunicationModuleMlfbs : CommunicationModuleMlfbsBase
{
    /// <summary>
    /// Kept only to resolve the reader article number in GetReaderMlfb.
    /// </summary>
    private readonly ISolutionGraph _solutionGraph;
    private readonly Device _currentDevice;

    public IdentCommunicationModuleMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer)
    {
        _solutionGraph = solutionGraph;
        _currentDevice = currentDevice;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "CommunicationPage";
            yield return "ConnectionType";
        }
    }

    protected override IEnumerable<string> GetAvailableValues(IGraph model, string readerMlfb)
    {
        if (readerMlfb == null)
        {
            // The flag and filter-mode arguments are passed as they stand; the result is every
            // article of the current device type, before any module filtering.
            var allMlfbs = ServiceWrapper.ProductService.GetArticlesForDeviceType(_currentDevice.DeviceTypeId, false, default(EditionsFilterMode), false);
            // The connection-type filter builds and sorts lists at once, while the device-type
            // filter is a lazy Where, so the product service is asked about each remaining article
            // only when the result is enumerated.
            return GetFilteredByDeviceType(GetFilteredByConnectionType(model, allMlfbs));
        }

        var communicationMlfbs = ServiceWrapper.GetCommunicationModuleMlfbs(readerMlfb).ToList();
        return GetFilteredByDeviceType(GetFilteredByConnectionType(model, communicationMlfbs));
    }

    private IEnumerable<string> GetFilteredByConnectionType(IGraph model, IEnumerable<string> allArticles)
    {
        var connectionOption = CommonStructureHelper.GetConnectionTypeOption(model);
        // Only articles in the "CommunicationModule" group are kept; the IO-Link masters are a
        // subset of these.
        var commModules = allArticles.Where(IsCommunicationModule).ToList();
        var ioLinkMasters = commModules.Where(IsIoLinkMaster).ToList();

        // With no connection type chosen the result is empty, so Show hides the option.
        if (!connectionOption.HasValue)
            return Enumerable.Empty<string>();

        // The Siemens IO-Link master connection type offers only IO-Link master modules, and any
        // other value offers the complement. For example, with modules A (IoLinkMaster) and B,
        // this choice gives [A] and any other gives [B].
        if (connectionOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster"))
            return GetSortedCommunicationMlfbs(ioLinkMasters);

        var notIoLinkMasters = commModules.Except(ioLinkMasters).ToList();
        return GetSortedCommunicationMlfbs(notIoLinkMasters);
    }

    private IEnumerable<string> GetFilteredByDeviceType(IEnumerable<string> mlfbs)
    {
        return mlfbs.Where(HasAllowedDeviceType);
    }

    /// <summary>
    /// The model parameter is ignored, because the reader comes from the solution graph.
    /// </summary>
    protected override string GetReaderMlfb(IGraph model)
    {
        return IdentCommunicationHelper.GetReaderMlfb(_solutionGraph, ServiceWrapper.ProductService, _currentDevice);
    }

    private bool HasAllowedDeviceType(string mlfb)
    {
        var deviceType = CommunicationModuleDeviceTypeHelper.GetPreferableDeviceType(mlfb, ServiceWrapper.ProductService);
        // The comparison is exact, so only articles whose preferred device type is
        // "IdentCommunication" pass.
        return deviceType == "IdentCommunication";
    }

    private bool IsCommunicationModule(string mlfb)
    {
        return ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "CommunicationModule");
    }

    private bool IsIoLinkMaster(string mlfb)
    {
        return ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "IoLinkMaster");
    }

    protected override bool Show(bool communicationModuleSelected, string readerMlfb, IEnumerable<string> availableValues)
    {
        // The reader article number is not used; visibility depends only on the module flag and a
        // non-empty candidate list.
        return communicationModuleSelected && availableValues.Any();
    }
}
