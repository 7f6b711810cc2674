/*
 * Stores main switch configurations as serialized models in a property of dedicated groups under
 * an infeed group, and manages the main switch device inside each such group. CreateMainSwitch
 * makes the group and writes a fresh model into it. GetMainSwitch and GetAllMainSwitches read that
 * property back through InitMainSwitchObj, which attaches the source group to the model as its
 * Accessor. The one-argument SaveMainSwitch, CreateMainSwitchArticleDevice and
 * RemoveMainSwitchArticle all find the group again through that Accessor. All graph changes are
 * made on writers obtained from IGraph.GetWriter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Constants = Siemens.Dalrilin.CPD.Common.Constants;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitchRepositoryBase<TMainSwitchInterface, TMainSwitchModel>
        where TMainSwitchInterface : class, IMainSwitch
        where TMainSwitchModel : MainSwitchModel, TMainSwitchInterface, new()
    {
        /// <summary>
        /// Used only to reach the backend DeviceFactory when a 3VA device is created.
        /// </summary>
        private readonly ICpdServiceContainer m_Service;

        protected readonly INameService m_NameService;

        protected MainSwitchRepositoryBase(ICpdServiceContainer service)
        {
            // Both fields come from the same container. A null service leaves m_NameService null,
            // so CreateMainSwitch and CreateMainSwitchArticleDevice need a non-null service
            // because they call it directly.
            m_NameService = service?.Backend.NameService;
            m_Service = service;
        }

        public TMainSwitchInterface CreateMainSwitch(IReadOnlyGroup infeedGroup, IGraph graph)
        {
            // With a null graph the ?. chain yields no writer and no group. In that case no
            // property is written and the returned model has a null Accessor, as long as the name
            // service accepts a null writer.
            var writableInfeed = graph?.GetWriter(infeedGroup);
            var newGroupName = m_NameService.CreateName(writableInfeed, "MainSwitch");
            var extensibleGroup = writableInfeed?.CreateGroup(newGroupName, CpdGroupTypes.MainSwitchConfig);

            var newMainSwitchModel = new TMainSwitchModel();
            // The whole model lives in one serialized property. The plugin version name is written
            // beside it only here; SaveMainSwitch later rewrites the model but leaves the version
            // alone.
            var mainSwitchModelSerialized = Serializer.Instance.Serialize(newMainSwitchModel);
            extensibleGroup?.SetProperty(Constants.MainSwitchPropertyId, mainSwitchModelSerialized);
            extensibleGroup?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName); //PMD 704.10.200.5
            // Linking the model to its group is what lets the one-argument save and the device
            // methods locate the group later.
            newMainSwitchModel.Accessor = extensibleGroup;

            return newMainSwitchModel;
        }

        public IReadOnlyCollection<TMainSwitchInterface> GetAllMainSwitches(IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            var allMainSwitchGroups = GetAllMainSwitchGroupsFromGraph(graph);
            var allMainSwitches = new List<TMainSwitchInterface>();
            foreach (var mainSwitchGroup in allMainSwitchGroups)
            {
                // Null results are skipped, so the list can be shorter than the number of matching
                // groups.
                var mainSwitch = InitMainSwitchObj(mainSwitchGroup);
                if (mainSwitch != null)
                    allMainSwitches.Add(mainSwitch);
            }
            return allMainSwitches;
        }

        public IReadOnlyCollection<IReadOnlyDevice> GetAllMainSwitchDevices(IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            var allMainSwitchGroups = GetAllMainSwitchGroupsFromGraph(graph);
            var allMainSwitches = new List<IReadOnlyDevice>();

            foreach (var mainSwitchGroup in allMainSwitchGroups)
            {
                // Only the first device of each group is taken. Groups without a device contribute
                // nothing, so the list can hold fewer entries than there are main switch groups.
                var device = mainSwitchGroup.GetDevices().FirstOrDefault();
                if (device != null)
                    allMainSwitches.Add(device);
            }
            return allMainSwitches;
        }

        public TMainSwitchInterface GetMainSwitch(IReadOnlyGroup infeedGroup)
        {
            // Returns null when infeedGroup is null or has no child group of main switch type. If
            // there are several, the first in GetGroups order is used.
            var mainSwitchGroup = infeedGroup?.GetGroups().FirstOrDefault(MainSwitchConfigGroupType.IsMainSwitchGroup);
            return mainSwitchGroup == null ? null : InitMainSwitchObj(mainSwitchGroup);
        }

        public void SaveMainSwitch(TMainSwitchInterface mainSwitch, IReadOnlyGroup mainSwitchGroup, IGraph graph)
        {
            // Instances that are not TMainSwitchModel are ignored, as is a null graph. Only the
            // model property is overwritten.
            if (mainSwitch is TMainSwitchModel mainSwitchModel)
            {
                var writableGroup = graph?.GetWriter(mainSwitchGroup);
                var mainSwitchModelSerialized = Serializer.Instance.Serialize(mainSwitchModel);
                writableGroup?.SetProperty(Constants.MainSwitchPropertyId, mainSwitchModelSerialized);
            }
        }

        public void SaveMainSwitch(TMainSwitchInterface mainSwitch, IGraph graph)
        {
            if (mainSwitch is TMainSwitchModel mainSwitchModel)
            {
                // Uses the group that was attached when the model was created or loaded.
                var mainSwitchGroup = mainSwitchModel.Accessor as IReadOnlyGroup;
                SaveMainSwitch(mainSwitch, mainSwitchGroup, graph);
            }
        }

        public void DeleteMainSwitch(IReadOnlyGroup mainSwitchGroup, IGraph graph)
        {
            // Does nothing when graph is null.
            graph?.Remove(mainSwitchGroup);
        }

        public IReadOnlyGroup GetMainSwitchGroup(IReadOnlyGroup infeedGroup)
        {
            // Same lookup as GetMainSwitch, but returns the group itself, which fits the group
            // parameter of SaveMainSwitch and DeleteMainSwitch.
            return infeedGroup?.GetGroups().FirstOrDefault(MainSwitchConfigGroupType.IsMainSwitchGroup);
        }

        public IDevice CreateMainSwitchArticleDevice(TMainSwitchInterface mainSwitch, string mlfb, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            //RemovePreviousDevice first
            RemoveMainSwitchArticle(mainSwitch, graph);

            // The old device is already gone at this point, so a null or empty mlfb clears the
            // main switch device and returns null.
            if (string.IsNullOrEmpty(mlfb))
                return null;

            if (mainSwitch is TMainSwitchModel mainSwitchModel)
            {
                var writableMsGroup = graph.GetWriter(mainSwitchModel.Accessor as IReadOnlyGroup);

                DeviceType deviceType = null;
                // The prefix match ignores case. "3va…" selects the 3VA breaker type and "3LD…"
                // the plugin 3LD type. Any other prefix leaves deviceType null, so null is
                // returned after the old device was removed.
                if (mlfb.StartsWith("3VA", StringComparison.OrdinalIgnoreCase))
                    deviceType = DeviceType.MoldedCaseCircuitBreakers3Va;
                else if (mlfb.StartsWith("3LD", StringComparison.OrdinalIgnoreCase))
                    deviceType = CpdDeviceTypes.MainSwitch3LD;

                IDevice newDevice = null;
                // A PluginDeviceType is created directly in the group. Its validation regex
                // accepts exactly this mlfb, and its one new article is flagged as the main
                // module.
                if (deviceType is PluginDeviceType pluginDeviceType) //3LD
                {
                    var newName = m_NameService.CreateName(writableMsGroup, "MainSwitch");
                    newDevice = writableMsGroup.CreateDevice(pluginDeviceType, newName);
                    newDevice.SetProperty(Constants.MlfbValidationRegexKey, CreateRegexExactMatch(mlfb));
                    newDevice.CreateArticle(mlfb).SetProperty(Constants.ArticleMainModuleKey, bool.TrueString); //PMD 704.11.201.5
                }
                else if (deviceType != null && deviceType.Equals(DeviceType.MoldedCaseCircuitBreakers3Va)) //3VA
                {
                    var newName = m_NameService.CreateName(writableMsGroup, "MainSwitch");
                    // The 3VA device is built by the backend factory from the mlfb. Its regex lets
                    // the last four characters vary, and only the first article gets the main
                    // module flag.
                    newDevice = m_Service.Backend.DeviceFactory.CreateDevice(DeviceType.MoldedCaseCircuitBreakers3Va, newName, writableMsGroup, new[] { mlfb });
                    newDevice.SetProperty(Constants.MlfbValidationRegexKey, Create3VARegex(mlfb));
                    newDevice.GetArticles().FirstOrDefault()?.SetProperty(Constants.ArticleMainModuleKey, bool.TrueString); //PMD 704.11.201.5
                }
                return newDevice;
            }
            return null;
        }

        /// <summary>
        /// Remove the complete Device
        /// </summary>
        public void RemoveMainSwitchArticle(TMainSwitchInterface mainSwitch, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            if (mainSwitch is TMainSwitchModel mainSwitchModel)
            {
                var writableMsGroup = graph.GetWriter(mainSwitchModel.Accessor as IReadOnlyGroup);
                // Removes only the first nested device that passes IsMainSwitchDevice; any further
                // such device stays.
                var deviceToRemove = writableMsGroup.GetAllNestedDevices().FirstOrDefault(MainSwitchDeviceType.IsMainSwitchDevice);
                if (deviceToRemove != null)
                {
                    writableMsGroup.Remove(deviceToRemove);
                }
            }
        }

        /// <summary>
        /// Remove the specified Device
        /// </summary>
        public void RemoveMainSwitchArticle(TMainSwitchInterface mainSwitch, IReadOnlyDevice device, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            if (mainSwitch is TMainSwitchModel mainSwitchModel)
            {
                var readableMsGroup = graph.GetWriter(mainSwitchModel.Accessor as IReadOnlyGroup);
                // The given device is removed as passed in; a null device does nothing.
                if (device != null)
                {
                    readableMsGroup.Remove(device);
                }
            }
        }

        private static TMainSwitchInterface InitMainSwitchObj(IReadOnlyGroup mainSwitchGroup)
        {
            var mainSwitchSerialized = mainSwitchGroup.GetProperty(Constants.MainSwitchPropertyId);
            // Reads the single serialized property. The model gets this group as its Accessor, so
            // it can be saved back to the same place.
            var mainSwitchModelDeserialized = Serializer.Instance.Deserialize<TMainSwitchModel>(mainSwitchSerialized);
            mainSwitchModelDeserialized.Accessor = mainSwitchGroup;
            return mainSwitchModelDeserialized;
        }

        private static IEnumerable<IGroup> GetAllMainSwitchGroupsFromGraph(IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            // The group list is copied first; the filter itself runs only when the caller
            // enumerates the result.
            return graph.GetGroups().ToList().Where(MainSwitchConfigGroupType.IsMainSwitchGroup);
        }

        //Create a Regex like "3VA21 25HS4..-.AC20" (take out 4 last the digits for a custom name
        private static string Create3VARegex(string mlfb)
        {
            // mlfb needs at least four characters, or String.Remove throws. Example: "3VA1234ABCD"
            // becomes "^3VA1234....$", where each dot matches any one character.
            var rearangedMlfb = mlfb.Remove(mlfb.Length - 4);
            return $"^{rearangedMlfb}....$";
        }

        private static string CreateRegexExactMatch(string mlfb)
        {
            // Example: "3LD1234" gives "^3LD1234$", so only that whole string matches.
            return $"^{mlfb}$";
        }
    }
}
