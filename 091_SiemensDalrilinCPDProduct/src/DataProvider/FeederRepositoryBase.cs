/*
 * Keeps one in-memory feeder model per control-devices group, keyed by the group Id. A feeder is
 * stored in its graph group as serialized text under FeederPropertyId. CreateFeeder adds a child
 * group and writes a default feeder into it at once. GetFeeders either scans a whole graph for
 * groups of the configured type, or takes the first feeder group under one load-feeder group.
 * Models seen for the first time are built and cached; cached ones are refreshed from the stored
 * text. SaveFeeder writes a model back through the graph's writer. Subclasses supply the
 * serialization, defaults and load lookup for their standard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.DataProvider
{
    public abstract class FeederRepositoryBase<TFeederInterface, TFeederModel>
        where TFeederInterface : class, ICpdFeeder
        where TFeederModel : FeederModelBase, TFeederInterface, new()
    {
        /// <summary>
        /// Entries are only added, overwritten in CreateFeeder, or all dropped by DeleteAllFeeders.
        /// A model therefore stays shared across calls until the cache is cleared.
        /// </summary>
        private readonly Dictionary<string, TFeederModel> m_FeederDictionary = new Dictionary<string, TFeederModel>();
        /// <summary>
        /// The same group type is used both to create new control-devices groups and to find
        /// existing ones in a graph.
        /// </summary>
        private readonly ExtensibleGroupType m_ControlDevicesGroupType;

        public IStandard Standard { get; }

        protected FeederRepositoryBase(IStandard standard, ExtensibleGroupType controlDevicesGroupType)
        {
            Standard = standard;
            m_ControlDevicesGroupType = controlDevicesGroupType;
        }

        /// <summary>
        /// Returns null instead of throwing when the group is null or the name is null or empty.
        /// The new group also records the parent's Id and the plugin version name.
        /// </summary>
        public TFeederInterface CreateFeeder(IGroup loadFeederGroup, string name)
        {
            if (loadFeederGroup == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            IExtensibleGroup controlDevicesGroup = loadFeederGroup.CreateGroup(name, m_ControlDevicesGroupType);
            controlDevicesGroup.SetProperty(Constants.LoadFeederGroupIdKey, loadFeederGroup.Id);
            controlDevicesGroup.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            // The new group has no serialized feeder yet, so this builds a default feeder, which
            // is saved straight away so the group always carries one. The feeder is added to
            // the cache here, so later lookups return this same instance.
            var feeder = CreateFeederModel(controlDevicesGroup);
            // The indexer replaces any entry with the same Id, where Add would throw.
            m_FeederDictionary[controlDevicesGroup.Id] = feeder;

            SaveFeederInternal(feeder, controlDevicesGroup);
            return feeder;
        }

        /// <summary>
        /// Only the cache is cleared; serialized feeders in graphs are kept. The next GetFeeders
        /// call rebuilds the models from that text.
        /// </summary>
        public void DeleteAllFeeders()
        {
            m_FeederDictionary.Clear();
        }

        /// <summary>
        /// Unlike the group overload, this throws ArgumentNullException at once for a null graph.
        /// Every returned model, including one just built, is then reloaded from the stored text of
        /// its group in this graph.
        /// </summary>
        public IEnumerable<TFeederInterface> GetFeeders(IReadOnlyGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            var controlDevices = GetFeedersInternal(graph);

            foreach (var controlDevice in controlDevices)
            {
                // The group is looked up again by Id so the model points at this graph's instance.
                // The cast yields null if the result is not an extensible group.
                var newControlDevicesGroup =
                    graph.GetGroup(controlDevice.ControlDevicesGroup.Id) as IReadOnlyExtensibleGroup;
                UpdateFeederFromGroup(controlDevice, newControlDevicesGroup);
            }

            return controlDevices;
        }

        /// <summary>
        /// As an iterator, this method runs nothing, including the null assertion, until the result
        /// is enumerated. It yields at most one model, for the first child that Standard recognizes
        /// as a feeder group, and nothing if no child matches.
        /// </summary>
        public IEnumerable<TFeederInterface> GetFeeders(IReadOnlyGroup loadFeederGroup)
        {
            ArgumentValidator.AssertNotNull(() => loadFeederGroup);

            var controlDevicesGroup =
                loadFeederGroup.GetGroups().FirstOrDefault(Standard.IsFeederGroup) as IReadOnlyExtensibleGroup;
            if (controlDevicesGroup != null)
            {
                // A cached model is refreshed from its group. Otherwise a new one is built and
                // added; Add cannot hit a duplicate here because the lookup just failed.
                if (m_FeederDictionary.TryGetValue(controlDevicesGroup.Id, out var model))
                {
                    UpdateFeederFromGroup(model, controlDevicesGroup);
                }
                else
                {
                    model = CreateFeederModel(controlDevicesGroup);
                    m_FeederDictionary.Add(controlDevicesGroup.Id, model);
                }

                yield return model;
            }
        }

        /// <summary>
        /// GetWriter gives a writable container for the feeder's group in the given graph. Only the
        /// stored text changes; the cache is not touched.
        /// </summary>
        public void SaveFeeder(TFeederInterface feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            var controlDevicesGroup = graph.GetWriter(feeder.ControlDevicesGroup);
            SaveFeederInternal(feeder, controlDevicesGroup);
        }

        private void SaveFeederInternal(TFeederInterface feeder, IPropertyContainer controlDevicesGroup)
        {
            var serializedFeeder = SerializeFeeder(feeder);
            controlDevicesGroup.SetProperty(Constants.FeederPropertyId, serializedFeeder);
        }

        /// <summary>
        /// Stored text leads to deserialization; no text gives a new model with default settings.
        /// In both cases the group is attached afterwards, so the deserialized model gets the group
        /// and its load after it is built.
        /// </summary>
        private TFeederModel CreateFeederModel(IReadOnlyExtensibleGroup controlDevicesGroup)
        {
            TFeederModel feeder;
            var serializedData = controlDevicesGroup.GetProperty(Constants.FeederPropertyId);
            if (serializedData != null)
            {
                //there is a serialized feeder present in the graph
                feeder = DeserializeFeeder(serializedData);
            }
            else
            {
                //no serialized feeder, create a new one    
                feeder = new TFeederModel();
                InitFeederDefaultSettings(feeder);
            }

            feeder.ControlDevicesGroup = controlDevicesGroup;

            SetElectricalLoadProperty(feeder, controlDevicesGroup);

            return feeder;
        }

        private IEnumerable<IReadOnlyExtensibleGroup> GetAllControlDevicesGroupsInGraph(IReadOnlyGraph graph)
        {
            return graph.GetExtensibleGroups(m_ControlDevicesGroupType);
        }

        /// <summary>
        /// The groups are collected into a list before the loop. The result is a read-only wrapper
        /// over a new list, in the order the graph returns the groups.
        /// </summary>
        private IEnumerable<TFeederModel> GetFeedersInternal(IReadOnlyGraph graph)
        {
            var controlDevicesGroups = GetAllControlDevicesGroupsInGraph(graph).ToList();

            var feeders = new List<TFeederModel>();
            foreach (var cdGroup in controlDevicesGroups)
            {
                if (!m_FeederDictionary.ContainsKey(cdGroup.Id))
                {
                    m_FeederDictionary.Add(cdGroup.Id, CreateFeederModel(cdGroup));
                }

                feeders.Add(m_FeederDictionary[cdGroup.Id]);
            }

            return feeders.AsReadOnly();
        }

        /// <summary>
        /// The group is assigned first because the stored text is read through the model's
        /// ControlDevicesGroup property rather than through the parameter.
        /// </summary>
        private void UpdateFeederFromGroup(TFeederModel feeder, IReadOnlyExtensibleGroup controlDevicesGroup)
        {
            feeder.ControlDevicesGroup = controlDevicesGroup;

            var serializedData = feeder.ControlDevicesGroup.GetProperty(Constants.FeederPropertyId);
            UpdateFeederFromSerialization(feeder, serializedData);
        }

        /// <summary>
        /// Hooks each standard-specific subclass implements; the base calls them from
        /// CreateFeederModel, SaveFeederInternal and UpdateFeederFromGroup.
        /// </summary>
        protected abstract void InitFeederDefaultSettings(TFeederModel feeder);

        protected abstract void SetElectricalLoadProperty(TFeederModel feeder, IReadOnlyGroup controlDevicesGroup);

        protected abstract string SerializeFeeder(TFeederInterface feeder);

        protected abstract TFeederModel DeserializeFeeder(string serializedFeeder);

        protected abstract void UpdateFeederFromSerialization(TFeederModel feeder, string serializedFeeder);
    }
}
