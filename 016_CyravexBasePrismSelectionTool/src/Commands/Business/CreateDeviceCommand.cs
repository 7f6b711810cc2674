/*
 * Creates a device of DeviceType in the Target project and names it through BusinessCommandHelper
 * in the current culture. A NonExistingSolution target first triggers a FileNewCommand so a real
 * solution exists. An ExtensibleGroup target leads to trial creations on a cloned graph, walking
 * up the parent projects until one accepts the device. The result carries a DevicesCreatedMessage,
 * a DevicesRemovedMessage for undo, and facts made of any new solution, the device and
 * GetAdditionalFacts. Subclasses extend creation through OnDeviceCreated and GetAdditionalFacts,
 * and NavigateAfterCreation opens the device properties afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Collections;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Transaction;
using JetBrains.Annotations;
using IDeviceFactory = Cyravex.Business.SelectionTool.Services.IDeviceFactory;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateDeviceCommand : BusinessCommand
    {
        private const string DeviceCreate = "SGA.DeviceCreate";

        /// <summary>
        /// Resolved from the ServiceLocator on every access, not cached.
        /// </summary>
        [NotNull]
        protected IAppSettings AppSettings
        {
            get { return ServiceLocator.GetInstance<IAppSettings>(); }
        }

        private IProjectTreeItemConverter ProjectTreeItemConverter
        {
            get { return ServiceLocator.GetInstance<IProjectTreeItemConverter>(); }
        }

        [NotNull]
        protected override string CommandActionContext
        {
            get { return "create device of type '" + DeviceType + "'"; }
        }


        /// <summary>
        /// Assigned by the private CreateDevice only when it builds into the real SolutionGraph, so
        /// trial creations on a clone never replace it.
        /// </summary>
        [CanBeNull]
        public Device CreatedDevice { get; private set; }

        [CanBeNull]
        public string DeviceType { get; set; }

        [CanBeNull]
        public string OptionalTextId { get; set; }

        [CanBeNull]
        public Project Target { get; set; }

        /// <summary>
        /// When false, ActionAfterTransactionContextAction returns without navigating.
        /// </summary>
        public bool NavigateAfterCreation { get; set; }

        protected override void ActionAfterTransactionContextAction()
        {
            if (!NavigateAfterCreation)
                return;
            var productService = ServiceLocator.GetInstance<Windows.SelectionTool.IProductApplicationService>();
            GoToAppModuleHelper.GoToDeviceProperties(this, CreatedDevice, SolutionGraph, productService,
                StateMachineClientBusiness, StateMachineClientApplication);
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            // A missing Target is logged as an error but is not fatal: the default project is
            // used, and false is returned only when there is none.
            if (null == Target)
            {
                GLog.Error(this, new CommandException("project not set as command property"));
                Project solution = SolutionGraph.GetDefaultProject();
                if (null == solution)
                {
                    GLog.Error(this, new CommandException("solution could not be found"));
                    return false;
                }

                Target = solution;
            }

            if (null == Target)
                throw new CommandException("target is null");

            if (String.IsNullOrEmpty(DeviceType))
                throw new CommandException("device type not set as command property");

            // The device type must be known to ProductService as a device family, otherwise
            // execution is aborted with an exception.
            if (null == ProductService.GetDeviceFamily(DeviceType))
                throw new CommandException("Unknown device type '" + DeviceType + "' in create device command.");

            return true;
        }

        [NotNull]
        private Device CreateDevice([NotNull] string adjustedDeviceName, [NotNull] Project target, [NotNull] ISolutionGraph graph)
        {
            var factory = DeviceFactoryService.GetFactory(DeviceType, graph);
            Device device = factory.CreateDevice(target, adjustedDeviceName);

            // A device the factory created without an editor gets its parent's editor.
            if (!BusinessCommandHelper.HasEditor(device))
            {
                BusinessCommandHelper.AddParentEditor(graph, device);
            }

            // Reference equality separates the real graph from the clones used by
            // FindValidTargetId. Only a real creation sets CreatedDevice and fires the
            // OnDeviceCreated hook, so subclass side effects never run on a clone.
            if (graph == SolutionGraph)
            {
                CreatedDevice = device;
                OnDeviceCreated(factory);
            }

            return device;
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            List<object> addedObjects = new List<object>();
            // The placeholder solution is swapped for a real one, and that solution becomes the
            // first fact.
            if (Target is NonExistingSolution nonExistingSolution)
            {
                Solution solution = CreateSolution(nonExistingSolution.Name);
                addedObjects.Add(solution);
                Target = solution;
            }

            var name = BusinessCommandHelper.CreateDeviceName(ProductService, SolutionGraph,
                Target,
                DeviceType, LocaleAppComponent.CurrentCulture, OptionalTextId);
            var adjustedName = BusinessCommandHelper.AdjustDeviceName(SolutionGraph, Target, name, "");

            if (Target is ExtensibleGroup)
            {
                // Trial devices are built on a clone so that testing the group never changes the
                // real graph.
                var graphClone = (ISolutionGraph) SolutionGraph.Clone();

                //try creating a new device in the parent project to test whether the extensible group allows the addition
                var targetId = FindValidTargetId(Target.Id, graphClone);
                // The id found on the clone is looked up again in the real graph, which relies on
                // the clone keeping the same ids.
                Target = SolutionGraph.GetIdentifiable<Project>(targetId);
            }

            CreatedDevice = CreateDevice(adjustedName, Target, SolutionGraph);

            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, CreatedDevice);

            var msg = new DevicesCreatedMessage(this, new[] {CreatedDevice});
            // Undo is signalled as removal of the same device.
            var undoMsg = new DevicesRemovedMessage(this, new[] {CreatedDevice});
            var transactionContext = new TransactionContext(DeviceCreate, msg, undoMsg);

            addedObjects.Add(CreatedDevice);
            return new CommandResult
            {
                Facts = addedObjects.Concat(GetAdditionalFacts()),
                TransactionContext = transactionContext
            };
        }

        /// <summary>
        /// Walks the target and then its Project ancestors on the clone. The first node that is not
        /// an ExtensibleGroup is returned at once. For a group, a test device is created in it and
        /// checked against the project tree modifier and the group permission, and the first group
        /// that accepts is returned. Null is returned when no candidate qualifies.
        /// </summary>
        private string FindValidTargetId(string targetId, ISolutionGraph graphClone)
        {
            //get parents of targetId as well
            var identifiable = graphClone.GetNode(targetId) as Identifiable;
            // Yield places the node itself ahead of its parents, so the target is tested before
            // any ancestor.
            var allParents = identifiable.Yield().Concat(graphClone.GetParents<Project>(identifiable));
            foreach (var parent in allParents)
            {
                if (!(parent is ExtensibleGroup extensibleGroup))
                    return parent.Id;

                var name = BusinessCommandHelper.CreateDeviceName(ProductService, graphClone,
                    extensibleGroup,
                    DeviceType, LocaleAppComponent.CurrentCulture, OptionalTextId);
                var adjustedName = BusinessCommandHelper.AdjustDeviceName(graphClone, extensibleGroup, name, "");

                var createdDevice = CreateDevice(adjustedName, extensibleGroup, graphClone);
                var permission = GetExtensibleGroupPermission(extensibleGroup);
                var treeModifier = GetTreeModifierForProject(extensibleGroup);
                var projectTreeItems = CommandHelper.ConvertProjectTreeItemsFromCommandParameter(createdDevice, ProjectTreeItemConverter).ToList();
                // Both moving inside and pasting must be allowed for the test device's tree items.
                var canMoveInside = treeModifier.CanMoveInside(projectTreeItems) && treeModifier.CanPaste(projectTreeItems);
                // When the first converted tree item is not a group, the group permission check
                // counts as passed.
                var canMoveInsideGroup = !(projectTreeItems.FirstOrDefault() is IProjectTreeGroup group) || permission.CanMoveInside(group);
                if (canMoveInside && canMoveInsideGroup)
                    return parent.Id;
            }

            return null;
        }

        [Pure]
        private Solution CreateSolution([NotNull] string name)
        {
            // The solution is created inside a transaction without an inclusive new project, and
            // the name is passed as the command parameter.
            new Commands.Applications.FileNewCommand
            {
                InclusiveNewProject = false,
                InTransaction = true
            }.Execute(name);
            // The new solution is read back from the graph after the command runs.
            return SolutionGraph.GetSolution();
        }

        [NotNull, ItemNotNull]
        protected virtual IEnumerable<Identifiable> GetAdditionalFacts()
        {
            // Default is no extra facts; subclasses override this to report further created
            // objects.
            return Enumerable.Empty<Identifiable>();
        }

        protected virtual void OnDeviceCreated(IDeviceFactory factory)
        {
        }

        /// <summary>
        /// Marks a solution that does not exist yet. ExecuteInternal replaces it with a real
        /// solution of the same name before creating the device.
        /// </summary>
        public class NonExistingSolution : Solution
        {
            public NonExistingSolution(string name) : base(name)
            {
            }
        }
    }
}
