using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Command to update the slaves of an AS-i network on a given project, creating / removing devices with articles.
/// </summary>
/// <seealso cref="T:Commands.Business.BusinessCommand" />
public class UpdateAsiSlavesCommand : BusinessCommand
{
    #region Constants

    /// <summary>
    /// The UpdateAsiSlaves.
    /// </summary>
    private const string UpdateAsiSlaves = "SGA.UpdateAsiSlaves";

    /// <summary>
    /// The format of an usi device.
    /// </summary>
    private const string UniqueFormat = "{0}_{1}";

    #endregion

    #region Fields

    /// <summary>
    /// The project created for external slaves.
    /// </summary>
    private Project _slaveProject;

    #endregion

    #region Overrides

    /// <summary>
    ///     Context for command transaction.
    /// </summary>
    /// <value>
    ///     The command action context.
    /// </value>
    protected override string CommandActionContext => UpdateAsiSlaves;

    #endregion

    #region Properties

    /// <summary>
    ///     Gets or sets the master article.
    /// </summary>
    public Article MasterArticle { get; set; }

    /// <summary>
    ///     Gets or sets the slaves to add.
    /// </summary>
    /// <value>The slaves to add.</value>
    public IEnumerable<ArticleWithAccessories> SlavesToAdd { get; set; }

    /// <summary>
    ///     Gets or sets the slaves to remove.
    /// </summary>
    public IEnumerable<Article> SlavesToRemove { get; set; }

    /// <summary>
    ///     Gets or sets the target project.
    /// </summary>
    /// <value>The target project.</value>
    public Project TargetProject { get; set; }

    #endregion

    #region Overrides

    /// <summary>
    ///     An optional action after the command was executed.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
    }

    /// <summary>
    ///     Define if the command can be actually executed.
    /// </summary>
    /// <returns>
    ///     True if command can be executed, otherwise false.
    /// </returns>
    protected override bool CanExecuteInternal(object? parameter) => true;

    /// <summary>
    ///     Checks the execute parameter.
    /// </summary>
    /// <param name="parameter">The execute parameter. Raise an exception if incorrect.
    /// If not needed then no parameter should be passed.</param>
    /// <exception cref="T:Commands.Exceptions.CommandException">
    ///     Parameter is incorrect.
    /// </exception>
    protected override bool CheckExecuteParameter(object? parameter)
    {
        // SlavesToAdd and SlavesToRemove must both be set, because Any() on a null sequence throws
        // before the command's own message is reached.
        if (!SlavesToAdd.Any() && !SlavesToRemove.Any())
        {
            throw new CommandException("No Articles to add or remove");
        }

        if (TargetProject == null)
        {
            throw new CommandException("target project is not set");
        }

        return true;
    }

    /// <summary>
    ///     Executes this command, performing the actions necessary that defines this command.
    /// </summary>
    /// <returns>
    ///     Returns a CommandResult if the command executes successfully, otherwise null.
    /// </returns>
    /// <exception cref="T:Base.Prism.SelectionTool.CommandException"></exception>
    protected override CommandResult ExecuteInternal(object? parameter)
    {
        // An AS-i network already attached to the master is reused; a new one is created only when
        // the master has none.
        var existingMasterNetwork =
            MasterArticle.GetNetworks(SolutionGraph)
                .FirstOrDefault(network => network.NetworkType == "AsInterface");

        var masterNetwork = existingMasterNetwork ?? CreateAndConnectMasterNetwork();

        // The slave project has to be resolved before removals and additions, since new slave
        // devices are created in _slaveProject.
        CreateOrGetAsInterfaceDevicesProject(masterNetwork);

        if (SlavesToRemove.Any())
        {
            RemoveRedundantDevicesWithArticles();
        }

        if (SlavesToAdd.Any())
        {
            // The whole lazy sequence is consumed by ForEach, so each device is created and
            // connected one by one.
            CreateMissingAsiDevicesWithArticles().ForEach(article => ConnectArticleToMasterNetwork(article, masterNetwork));
        }

        var transactionContext = new TransactionContext(UpdateAsiSlaves);
        var result = new CommandResult
        {
            TransactionContext = transactionContext,
            Facts = new object[] { TargetProject, masterNetwork }
        };

        return result;
    }

    #endregion

    /// <summary>
    ///     Connects the given article to the given master network.
    /// </summary>
    /// <param name="article">The article to be connected to the master network.</param>
    /// <param name="masterNetwork">The network to be connected to the article.</param>
    private void ConnectArticleToMasterNetwork(Article article, Network masterNetwork)
    {
        // An article without an AS-i interface is left unconnected and raises no error.
        var networkInterface = article.GetNetworkInterfaces(SolutionGraph)
            .FirstOrDefault(networkInterface => networkInterface.NetworkType == "AsInterface");

        if (networkInterface == null)
        {
            return;
        }

        NetworkHelper.Connect(SolutionGraph, networkInterface, masterNetwork);
    }

    /// <summary>
    ///     Creates the master network and connects the given master article to it.
    /// </summary>
    /// <returns>The produced master network.</returns>
    private Network CreateAndConnectMasterNetwork()
    {
        var masterNetwork = SolutionFactory.CreateNetwork("AsInterface");

        // Existing AS-i network names are passed in so that the new name differs from all of them,
        // using the "{0}_{1}" format.
        var existingNames = NetworkHelper.GetNetworks(SolutionGraph, "AsInterface")
            .Select(item => item.Name);

        var masterNetworkName = CreateAsiUniqueName(existingNames);
        masterNetwork.Name = masterNetworkName;

        SolutionGraph.GetSolution()!.Add(masterNetwork, SolutionGraph);

        ConnectArticleToMasterNetwork(MasterArticle, masterNetwork);

        return masterNetwork;
    }

    /// <summary>
    ///     Creates the unique master network name.
    /// </summary>
    /// <param name="existingNames">The existing Names.</param>
    /// <returns>The unique as interface name.</returns>
    private string CreateAsiUniqueName(IEnumerable<string> existingNames)
    {
        var networkWithMasterName = ProductService.GetText("AsInterface", LocaleAppComponent.CurrentCulture);
        var uniqueName = NameHelper.CreateUniqueName(networkWithMasterName, UniqueFormat, existingNames, false);
        return uniqueName;
    }

    private IEnumerable<Article> CreateMissingAsiDevicesWithArticles()
    {
        foreach (var articleWithAccessories in SlavesToAdd)
        {
            // Device names are read again on every pass, so each new device sees the names of the
            // devices created before it in this loop.
            var asIntefaceDeviceFactory = DeviceFactoryService.GetFactory("AsInterface", SolutionGraph);
            var existingNames = SolutionGraph.GetDevices(_slaveProject).Select(item => item.Name);
            var deviceName = CreateAsiUniqueName(existingNames);

            asIntefaceDeviceFactory.CreateDevice(_slaveProject, deviceName);
            var newAsiSlaveArticle = asIntefaceDeviceFactory.AddArticle(articleWithAccessories.Mlfb);
            asIntefaceDeviceFactory.AddAccessories(newAsiSlaveArticle, articleWithAccessories.AccessoryMlfbs);

            // Because this is an iterator, nothing is created until the sequence is enumerated.
            yield return newAsiSlaveArticle;
        }
    }

    /// <summary>
    ///     Creates or gets the projects for as interface devices.
    /// </summary>
    /// <param name="masterNetwork">The master network.</param>
    private void CreateOrGetAsInterfaceDevicesProject(Network masterNetwork)
    {
        // If the network already has slaves, the project of the first slave is reused; otherwise a
        // new project is created under TargetProject.
        var allDevicesInNetwork = NetworkHelper.GetSlaveNetworkInterfaces(SolutionGraph, masterNetwork)
            .Select(networkInterface => NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface)).ToList();

        if (!allDevicesInNetwork.Any())
        {
            // Project for new ASi Devices needs to be created.
            var existingProjectsNames = ProjectHelper.GetProjects(SolutionGraph, TargetProject)
                .Select(item => item.Name);
            var projectName = CreateProjectName(existingProjectsNames);
            _slaveProject = SolutionFactory.CreateProject(projectName);
            ProjectHelper.AddProject(SolutionGraph, TargetProject, _slaveProject);
            return;
        }

        var article = allDevicesInNetwork.FirstOrDefault();
        _slaveProject = SolutionGraph.GetProject(article)!;
    }

    /// <summary>
    ///     Creates the name for the new project.
    /// </summary>
    /// <param name="existingProjectsNames">The existing device names.</param>
    /// <returns>The name for the new project as string.</returns>
    private string CreateProjectName(IEnumerable<string> existingProjectsNames)
    {
        var masterName = CreateAsiUniqueName(existingProjectsNames);
        var device = SolutionGraph.GetDevice(MasterArticle)!;
        // The project name combines the unique AS-i name with the master's device name and is cut
        // to 100 characters with an ellipsis.
        return BusinessCommandHelper.AddCharacterEllipsis(masterName + " " + device.Name, 100);
    }

    /// <summary>
    ///     Gets the name of a device without the formatted name of the master.
    /// </summary>
    /// <param name="name">The incoming name.</param>
    /// <param name="formattedMasterName">Formatted name of the master.</param>
    /// <returns>The incoming string without the masterName.</returns>
    private static string GetNameWithoutMasterName(string name, string formattedMasterName)
    {
        if (!name.Contains(formattedMasterName))
        {
            return name;
        }

        // When the name is no longer than the master name, it is returned unchanged, which keeps
        // Substring from getting a length of zero or less.
        if (name.Length <= formattedMasterName.Length)
        {
            return name;
        }

        // Removes a suffix the length of the master name, e.g. "Slave1AsInterface" with
        // "AsInterface" gives "Slave1"; it assumes the match is at the end.
        return name.Substring(0, name.Length - formattedMasterName.Length);
    }

    /// <summary>
    ///     Removes the redundant articles.
    /// </summary>
    private void RemoveRedundantDevicesWithArticles()
    {
        // Each removed slave article is resolved to its device, and the whole device is taken out
        // of the graph.
        var devicesToRemove = SlavesToRemove.Select(slaveToRemove => SolutionGraph.GetDevice(slaveToRemove)!);
        foreach (var device in devicesToRemove)
        {
            SolutionGraph.Remove(device);
        }
    }
}
