/*
 * Creates control-supply-module devices in a project. A name is obtained from the name service and
 * a device of the CSM device type is created. If creation succeeds, the device gets a primary
 * article container and an empty consumer-group container, then its sizer version and terminal
 * adapter position are stored.
 */
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Desktop.DCLink.PlugIn.Types.CsmDevice;

/// <summary>
/// The CsmDeviceFactory creates the ControlSupplyModules.
/// </summary>
public sealed class CsmDeviceFactory(
    INameService nameService,
    IWriteVersionInfo versionWriter,
    IDbAdapterForCsm dbAdapterForCsm)
    : PluginDeviceFactory
{
    /// <summary>
    /// This creates a new control-supply-module and sets its properties and adds a
    /// default-LogicalPort.
    /// </summary>
    /// <param name="project">The project group to use.</param>
    /// <param name="name">The name to use.</param>
    /// <returns>The created device.</returns>
    public override IDevice? CreateDevice(IGroup project, string name)
    {
        // A null project yields null instead of throwing.
        if (project == null)
            return null;

        string newName = nameService.CreateName(project, name);

        IDevice device = project.CreateDevice(CsmDeviceType.SizerDeviceTypeId.ToString(), newName);
        // When the project returns no device, no containers or properties are set and null is
        // passed back.
        if (device != null)
        {
            CreatePrimaryArticle(device);
            SetDefaultProperties(device);
        }
        return device;

    }

    private void CreatePrimaryArticle(IDevice device)
    {
        // The primary article's order number is the default CSM entry from the database adapter.
        var articleNumber = dbAdapterForCsm.GetDefaultCsmData().OrderNumber;
        var container = device.CreateContainer("ControlSupplyModule");
        var article = new ArticleWithQuantity(articleNumber, ArticleType.Contributing, 1, null);
        container.StoreOneArticleInArticleContainer(article, true, null, null);
        // ControlSupplyModule looks both containers up by type name with Single, so each must
        // exist exactly once.
        device.CreateContainer("Csm24VConsumerGroup");
    }

    private void SetDefaultProperties(IDevice device)
    {
        //sizer version
        versionWriter.SetCurrentSizerVersion(new SizerDevice(device.Id));
        //terminaladapter position
        device.StoreEnum("TerminalAdapterPosition", TerminalAdapterPosition.Left);
    }
}
