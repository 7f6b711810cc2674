/*
 * Creates infeed and load feeder groups in a graph and reports them back through
 * CreateLoadFeederGroupInfo. Subclasses assign the type fields in their constructors and implement
 * two hooks that fill the groups. CreateNewInfeedWithLoadFeeder makes an infeed under the target
 * group with a feeder inside it, CreateNewInfeed makes only the infeed, and CreateNewLoadFeeder
 * adds a feeder to an existing infeed. The two feeder methods navigate as requested and write the
 * new feeder id into the infeed's navigation sorting key.
 */
using Cyravex.Plugin;
using Cyravex.Shared;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public abstract class LoadFeederGroupCreatorBase : ILoadFeederGroupCreator
    {
        protected readonly INameService m_NameService;
        protected readonly INavigationService m_NavigationService;
        protected readonly string m_GroupName;
        protected readonly string m_LoadDeviceName;
        protected readonly string m_ControlsGroupName;
        protected readonly string m_InfeedGroupName;
        protected readonly ICpdStatistics m_Statistics;
        /// <summary>
        /// The base constructor leaves these four type fields unset, so subclasses must assign them
        /// before any create call.
        /// </summary>
        protected PluginDeviceType m_ElectricalLoadDeviceType;
        protected ExtensibleGroupType m_LoadFeederExtensibleGroupType;
        protected ExtensibleGroupType m_InfeedExtensibleGroupType;
        protected ExtensibleGroupType m_FeederDeviceType;

        protected LoadFeederGroupCreatorBase(INameService nameService, INavigationService navigationService, string loadFeederGroupName,
            string loadDeviceName, string controlsGroupName, string infeedGroupName, ICpdStatistics statistics)
        {
            m_NameService = nameService;
            m_NavigationService = navigationService;
            m_GroupName = loadFeederGroupName;
            m_LoadDeviceName = loadDeviceName;
            m_ControlsGroupName = controlsGroupName;
            m_InfeedGroupName = infeedGroupName;
            m_Statistics = statistics;
        }
        /// <summary>
        /// Builds a load feeder inside the given group; the result's group and device drive
        /// navigation and output.
        /// </summary>
        protected abstract LoadFeederGroupCreatorResultObjects CreateLoadFeederInternal(CreateLoadFeederGroupInfo info, IGroup infeedGroup, IGraph graph);

        protected abstract LoadFeederGroupCreatorResultObjects CreateInfeedInternal(CreateLoadFeederGroupInfo info, IGroup infeedGroup, IGraph graph);

        public IReadOnlyGroup CreateNewInfeedWithLoadFeeder(CreateLoadFeederGroupInfo info, IGraph graph)
        {
            if (info == null)
            {
                return null;
            }

            // A null graph or target yields a null writer. The null-conditionals then skip
            // creation and pass a null group to the hook.
            var groupWithLoadFeederToCreateIn = graph?.GetWriter(info.GroupToCreateIn);
            var infeedGroup = groupWithLoadFeederToCreateIn?.CreateGroup(m_NameService.CreateName(groupWithLoadFeederToCreateIn, m_InfeedGroupName), m_InfeedExtensibleGroupType);
            infeedGroup?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            var returnValues = CreateLoadFeederInternal(info, infeedGroup, graph);

            Navigate(info, m_NavigationService, infeedGroup, returnValues.ExtensibleGroup, returnValues.Device);
            // OutputInfo must be set before the next line reads the feeder id from it. The new
            // infeed holds one feeder, so the key is set to that id rather than appended.
            info.SetOutputInfo(infeedGroup, returnValues.ExtensibleGroup);
            infeedGroup?.SetProperty(Constants.NavigationSortingKey, info.OutputInfo.LoadFeederGroup.Id);
            return infeedGroup;
        }

        public IReadOnlyGroup CreateNewInfeed(CreateLoadFeederGroupInfo info, IGraph graph)
        {
            if (info == null)
            {
                return null;
            }

            var groupToCreateIn = graph?.GetWriter(info.GroupToCreateIn);
            var infeedGroup = groupToCreateIn?.CreateGroup(m_NameService.CreateName(groupToCreateIn, m_InfeedGroupName), m_InfeedExtensibleGroupType);
            infeedGroup?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            var returnValues = CreateInfeedInternal(info, infeedGroup, graph);

            // There is no navigation or sorting key here, since no load feeder was created.
            info.SetOutputInfo(infeedGroup, returnValues.ExtensibleGroup);
            return infeedGroup;
        }

        public IReadOnlyGroup CreateNewLoadFeeder(CreateLoadFeederGroupInfo info, IGraph graph)
        {
            // There is no early return on a null info here; it reaches the hook, and the method
            // then returns null.
            var groupToCreateIn = graph?.GetWriter(info?.GroupToCreateIn);
            var returnValues = CreateLoadFeederInternal(info, groupToCreateIn, graph);

            Navigate(info, m_NavigationService, groupToCreateIn, returnValues.ExtensibleGroup, returnValues.Device);
            info?.SetOutputInfo(groupToCreateIn, returnValues.ExtensibleGroup);
            // The key lists feeder ids separated by semicolons. An existing key "a" plus new id
            // "b" becomes "a;b", and an empty or missing key becomes "b".
            var navigationSortingKey = groupToCreateIn?.GetProperty(Constants.NavigationSortingKey);
            if (!string.IsNullOrEmpty(navigationSortingKey))
            {
                navigationSortingKey += ";";
            }
            navigationSortingKey += info?.OutputInfo.LoadFeederGroup.Id;
            groupToCreateIn?.SetProperty(Constants.NavigationSortingKey, navigationSortingKey);
            return info?.OutputInfo.LoadFeederGroup;
        }

        protected virtual void Navigate(CreateLoadFeederGroupInfo parameter, INavigationService navigationService, IReadOnlyGroup infeedGroup, IReadOnlyGroup group, IReadOnlyDevice loadDevice)
        {
            // Chooses what to open from the target: the load device, the feeder group or the
            // infeed. None, a null info or any other value opens nothing.
            switch (parameter?.NavigationTarget)
            {
                case NavigationTarget.None:
                    break;
                case NavigationTarget.ElectricalLoadConfigurator:
                    navigationService?.Navigate(loadDevice);
                    break;
                case NavigationTarget.LoadFeederGroup:
                    navigationService?.Navigate(group);
                    break;
                case NavigationTarget.InfeedGroup:
                    navigationService?.Navigate(infeedGroup);
                    break;
            }
        }
    }
}
