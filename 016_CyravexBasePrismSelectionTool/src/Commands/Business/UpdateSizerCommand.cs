/*
 * Merges a sizer result held in SubGraph into SolutionGraph below LinkedSizerProjectDevice.
 * ExecuteInternal takes the first project of the subgraph, copies SizerStatus and the encrypted
 * configuration onto the linked device, then picks a target project. With no devices or no
 * articles, the old sizer project is removed and the count is set to "0". Otherwise the old
 * project is cleared of unreferenced devices, or a new locked child of CurrentProject is created,
 * and a "Sizer" connection is made. Sub devices are then matched by ReferenceId and reused, or
 * copied in as new. The facts are the linked device plus every placed device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.DriveTechnology;
using Cyravex.Graph;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class UpdateSizerCommand : BusinessCommand
{
    #region Constants

    private const string UpdateSizer = "SGA.UpdateSizer";
    /// <summary>
    /// nameof(UpdateSizer) yields "UpdateSizer", so the text id is "UpdateSizer.Sizer", not
    /// "SGA.UpdateSizer.Sizer".
    /// </summary>
    private const string SizerProjectNameId = $"{nameof(UpdateSizer)}.Sizer";
    /// <summary>
    /// The device count is stored as a string, so zero devices is written as "0".
    /// </summary>
    private const string WithoutSizerDevices = "0";

    #endregion

    #region Properties

    protected override string CommandActionContext => UpdateSizer;
    public Project? CurrentProject { private get; set; }
    public Device? LinkedSizerProjectDevice { get; set; }
    public ISolutionGraph? SubGraph { private get; set; }
    public string? EncryptedConfiguration { get; set; }

    #endregion

    #region Methods

    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected override bool CanExecuteInternal(object parameter)
    {
        return SolutionGraph != null;
    }

    protected override bool CheckExecuteParameter(object? parameter)
    {
        if (SubGraph == null)
        {
            throw new CommandException($"{nameof(SubGraph)} not set as command property");
        }

        if (CurrentProject == null)
        {
            throw new CommandException("Can not find the current project");
        }

        return true;
    }

    /// <summary>
    /// An existing project is not emptied completely: its devices that carry a ReferenceId stay, so
    /// they can be matched and reused.
    /// </summary>
    private Project CreateEmptyProjectForSizerDevices(Project? sizerProject)
    {
        if (sizerProject == null)
        {
            return CreateSizerChildProject();
        }

        return RemoveDevices(sizerProject);
    }

    private Project CreateSizerChildProject()
    {
        Solution solution = SolutionGraph!.GetSolution();
        IEnumerable<string> projectNames = GetProjectNames(solution);
        string sizerProjectBaseName = TextAppComponent!.GetText(SizerProjectNameId);
        // The base name from the text component is made unique against the names gathered from the
        // whole solution tree, using the "{0}_{1}" pattern.
        Project project = SolutionFactory.CreateProject(NameHelper.CreateUniqueName(sizerProjectBaseName, "{0}_{1}", projectNames, false));
        project.SetProperty("Locked", bool.TrueString);
        ProjectHelper.AddProject(SolutionGraph!, CurrentProject!, project);
        return project;
    }

    private void CreateSizerConnection(Project projectWithSizerDevices)
    {
        // Only the first outgoing "Sizer" connection counts. If one exists, nothing is added,
        // whichever project it points to.
        IEnumerable<Connection> sizerConnections = ConnectionHelper.GetDirectOutgoingConnections(SolutionGraph!, LinkedSizerProjectDevice!, conn => conn.ConnectionType == "Sizer");
        var sizerConnection = sizerConnections.FirstOrDefault();
        if (sizerConnection != null)
        {
            return;
        }

        Connection connection = SolutionFactory.CreateConnection();
        connection.ConnectionType = "Sizer";
        ConnectionHelper.Add(SolutionGraph!, connection, LinkedSizerProjectDevice!, projectWithSizerDevices);
    }

    private IEnumerable<Device> CreateSizerDevicesWithArticles(IEnumerable<Device> subDevices, Project project, ISolutionGraph subGraph)
    {
        List<Device> projectDevices = ProjectHelper.GetDevices(SolutionGraph!, project).ToList();
        List<Device> usedReferencedDevices = new();
        List<Device> devicesToAdd = new();

        foreach (Device subDevice in subDevices)
        {
            // A sub device without a ReferenceId is always copied in as a new device.
            if (!subDevice.ContainsKey("ReferenceId"))
            {
                Device newSubDevice = CreateSubDeviceInSolution(subGraph, subDevice, project);
                devicesToAdd.Add(newSubDevice);
            }
            else
            {
                var subDeviceReferenceId = subDevice.GetStringProperty("ReferenceId");

                var referenceDevice = projectDevices.FirstOrDefault(refDevice => refDevice.ContainsKey("ReferenceId") && (refDevice["ReferenceId"] as string) == subDeviceReferenceId);

                // If the presence of the CPU key differs, a fresh copy is made instead. The old
                // device is then not in usedReferencedDevices and is removed below.
                if (referenceDevice != null && !IsCpuTypeChanged(subDevice, referenceDevice))
                {
                    if (!referenceDevice.Name.Equals(subDevice.Name))
                    {
                        referenceDevice.Name = subDevice.Name;
                    }

                    usedReferencedDevices.Add(referenceDevice);
                    UpdateReferenceDevice(subGraph, subDevice, referenceDevice);
                    devicesToAdd.Add(referenceDevice);
                }
                else
                {
                    Device newSubDevice = CreateSubDeviceInSolution(subGraph, subDevice, project);
                    devicesToAdd.Add(newSubDevice);
                }
            }
        }

        // Removes every device of the target project that no sub device reused.
        SolutionGraph!.Remove(projectDevices.Except(usedReferencedDevices));

        return devicesToAdd;
    }

    /// <summary>
    /// True only when exactly one of the two objects has the key. The values are not compared, so
    /// two different values under the key count as unchanged.
    /// </summary>
    private static bool IsCpuTypeChanged(IBusinessObject subDevice, IBusinessObject referenceDevice)
    {
        const string configurationKey = "SizerBasisCpuMlfb";
        return subDevice.ContainsKey(configurationKey) && !referenceDevice.ContainsKey(configurationKey)
               || !subDevice.ContainsKey(configurationKey) && referenceDevice.ContainsKey(configurationKey);
    }

    private Device CreateSubDeviceInSolution(ISolutionGraph subGraph, INode subDevice, Project project)
    {
        // Copies what is reachable from the sub device over outgoing edges, takes its first root
        // Device and attaches the copy to the project through an association.
        IGraph newGraph = subGraph.CreateSubGraphFromOutgoingEdges(subDevice);
        Device? newDevice = newGraph.GetRootNodesOfType<Device>().FirstOrDefault();
        IdentifiableAssociation association = SolutionFactory.CreateIdentifiableAssociation(project, newDevice!);
        SolutionGraph!.AddSubGraph(newGraph, association);
        return newDevice!;
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        ISolutionGraph subGraph = SubGraph!;
        Solution solution = subGraph.GetSolution();
        // First() throws if the subgraph holds no project.
        Project project = subGraph.GetProjects(solution).First();
        List<Device> subDevices = subGraph.GetDevices(project).ToList();
        // This query is lazy; it is first run by the Any call in GetProjectForSizerDevices.
        IEnumerable<Article> allArticles = subDevices.SelectMany(device => subGraph.GetArticles(device));
        var devicesCount = subDevices.Count;

        // Status and configuration are copied onto the linked device even when no sizer devices
        // follow.
        bool validSizerConfiguration = solution.GetBooleanProperty("SizerStatus");
        LinkedSizerProjectDevice?.SetProperty("SizerStatus", validSizerConfiguration);
        LinkedSizerProjectDevice?.SetProperty("SizerConfiguration", EncryptedConfiguration);

        Project? projectForSizerDevices = GetProjectForSizerDevices(devicesCount, allArticles);
        // Union drops duplicates, so the linked device appears once even if it also comes back
        // from the sizer devices.
        IEnumerable<Device> changedDevices = Enumerable.Repeat(LinkedSizerProjectDevice!, 1);
        if (projectForSizerDevices != null)
        {
            List<Device> sizerDevices = CreateSizerDevicesWithArticles(subDevices, projectForSizerDevices, subGraph).ToList();
            changedDevices = changedDevices.Union(sizerDevices);
        }

        TransactionContext transactionContext = new(UpdateSizer);
        return new() { TransactionContext = transactionContext, Facts = changedDevices };
    }

    private Project? GetProjectForSizerDevices(int subDevicesCount, IEnumerable<Article> subModules)
    {
        Project? oldSizerProject = DriveTechnologyHelper.GetGroupForSizerDevices(SolutionGraph!, LinkedSizerProjectDevice!);

        // Zero devices, or devices without a single article, means the sizer project is removed
        // instead of filled.
        if (subDevicesCount == 0 || !subModules.Any())
        {
            if (oldSizerProject != null)
            {
                SolutionGraph!.Remove(oldSizerProject);
            }

            LinkedSizerProjectDevice?.SetProperty("SizerDevicesCount", WithoutSizerDevices);
            return null;
        }

        Project newProject = CreateEmptyProjectForSizerDevices(oldSizerProject);
        // The same count goes on both project and linked device; for example, 3 devices gives "3".
        newProject.SetProperty("SizerDevicesCount", subDevicesCount.ToString());
        LinkedSizerProjectDevice?.SetProperty("SizerDevicesCount", subDevicesCount.ToString());
        CreateSizerConnection(newProject);
        return newProject;
    }

    /// <summary>
    /// Collects the given project's name and, recursively, the names of all its descendant
    /// projects. ExecuteInternal's path passes the Solution here.
    /// </summary>
    private IEnumerable<string> GetProjectNames(Project project)
    {
        List<string> projectNames = new() { project.Name };
        foreach (Project childProject in ProjectHelper.GetProjects(SolutionGraph!, project))
        {
            if (!ProjectHelper.GetProjects(SolutionGraph!, childProject).Any())
            {
                projectNames.Add(childProject.Name);
            }
            else
            {
                projectNames.AddRange(GetProjectNames(childProject));
            }
        }

        return projectNames;
    }

    private Project RemoveDevices(Project sizerProject)
    {
        List<Device> childDevices = ProjectHelper.GetDevices(SolutionGraph!, sizerProject).ToList();
        // Devices with a ReferenceId are kept so CreateSizerDevicesWithArticles can match them.
        var devicesWithReference = childDevices.Where(device => device.ContainsKey("ReferenceId"));
        SolutionGraph!.Remove(childDevices.Except(devicesWithReference));
        return sizerProject;
    }

    /// <summary>
    /// Replaces the sizer-made content of a reused device with the sub device's articles, unless
    /// the sub device has the CPU key, in which case it is left as it is. Racks are excluded from
    /// the new articles. The new CPU goes into the slot that held the old CPU, and the other
    /// articles are added to the device directly.
    /// </summary>
    private void UpdateReferenceDevice(ISolutionGraph subGraph, Device subDevice, Device referenceDevice)
    {
        const string configurationKey = "SizerBasisCpuMlfb";

        if (subDevice.ContainsKey(configurationKey))
        {
            return;
        }

        List<Article> subModules = subDevice.GetArticlesAllWithOrderOnly<Article>(subGraph, false).Where(article => !ProductService.IsMemberOfArticleGroup(article.Mlfb, "Rack")).ToList();
        List<Article> slotPluggedModules = referenceDevice.GetArticlesAllPluggedInRacks<Article>(SolutionGraph!).Where(article => article.ContainsKey("CreatedBySizer")).ToList();
        List<Accessory> accessories = SolutionGraph!.GetAccessories(referenceDevice).Where(article => article.ContainsKey("CreatedBySizer")).ToList();
        SolutionGraph!.Remove(accessories);

        Slot? cpuSlot = slotPluggedModules.FirstOrDefault(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu")).GetSlotIncoming(SolutionGraph!);
        Article? cpuModule = subModules.FirstOrDefault(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu"));
        SolutionGraph!.Remove(slotPluggedModules);
        cpuSlot!.Add(cpuModule!, SolutionGraph!);
        Article[] otherArticles = subModules.Except(new[] { cpuModule! }).ToArray();
        referenceDevice!.Add(otherArticles, SolutionGraph!);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(cpuModule!, SolutionGraph!, ProductService!);
    }
    #endregion
}
