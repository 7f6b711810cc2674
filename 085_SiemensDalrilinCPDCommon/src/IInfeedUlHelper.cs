using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using System;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// UL counterpart of the IEC infeed helper, kept in a single interface.
    /// </summary>
    public interface IInfeedUlHelper
    {
        /// <summary>
        /// Creates the infeed in the given group; the graph overload uses an existing edit.
        /// </summary>
        InfeedUlModel CreateNewInfeed(IReadOnlyGroup groupToCreateIn, string source);

        InfeedUlModel CreateNewInfeed(IGraph graph, IReadOnlyGroup groupToCreateIn, string source);

        /// <summary>
        /// Returns a command that creates a load feeder; when no infeed is given, the target comes
        /// from the arguments.
        /// </summary>
        ICpdPluginCommand<LoadFeederUlModel> GetCreateLoadFeederInInfeedCommand(CreateLoadFeederArgs args, InfeedUlModel infeed = null);

        /// <summary>
        /// Returns the infeed data model of an infeed group
        /// </summary>
        /// <param name="infeedGroup">The infeed group for which the infeed data model should be retrieved</param>
        /// <returns>The infeed data model</returns>
        InfeedUlModel GetInfeedFromInfeedGroup(IReadOnlyGroup infeedGroup);

        /// <summary>
        /// Finds the infeed that contains the group.
        /// </summary>
        InfeedUlModel GetInfeedParent(IReadOnlyGroup group);

        InfeedUlModel GetInfeedParent(IFeederUl feeder);

        /// <summary>
        /// Returns the group of the parent infeed.
        /// </summary>
        IReadOnlyGroup GetInfeedParentGroup(IReadOnlyGroup group);

        /// <summary>
        /// Gets only the infeed settings for the group.
        /// </summary>
        IInfeedUl GetInfeedSettings(IReadOnlyGroup group);

        IInfeedUl GetInfeedSettings(IFeederUl feeder);

        /// <summary>
        /// Builds infeed models for each of the given groups.
        /// </summary>
        IEnumerable<InfeedUlModel> GetInfeedList(IEnumerable<IReadOnlyGroup> groups);

        /// <summary>
        /// Builds infeed models from the whole graph.
        /// </summary>
        IEnumerable<InfeedUlModel> GetInfeedList(IReadOnlyGraph graph);

        /// <summary>
        /// Gets the infeed list from a specific group.
        /// </summary>
        /// <param name="group">The group, from which to get the infeed list.</param>
        /// <returns>The list of infeeds.</returns>
        /// <exception cref="InvalidOperationException">The <param name="group"> is null!</param></exception>
        /// <remarks>
        /// This function (re)creates the infeed models from the configured devices.
        /// Therefore, this function should not be called too often...
        /// </remarks>
        IEnumerable<InfeedUlModel> GetInfeedList(IReadOnlyGroup group);

        /// <summary>
        /// Moves load feeder groups under the infeed within the caller's graph edit.
        /// </summary>
        void MoveFeedersToInfeed(InfeedUlModel infeed, IEnumerable<IReadOnlyGroup> loadFeederGroups, IGraph graph);

        /// <summary>
        /// Removes the given load feeder groups from their infeed.
        /// </summary>
        void RemoveLoadFeedersFromInfeed(IEnumerable<IReadOnlyGroup> loadFeederGroups);

        /// <summary>
        /// Takes base infeed models, so it accepts any infeed model type.
        /// </summary>
        void RemoveInfeeds(IEnumerable<InfeedBaseModel> infeeds);

        /// <summary>
        /// Reverse of AddOrResetControlsGroupToLoadFeeder.
        /// </summary>
        void RemoveControlsGroupAndAccessoriesFromLoadFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph);

        /// <summary>
        /// Adds a controls group to a load feeder, or resets the existing one.
        /// </summary>
        void AddOrResetControlsGroupToLoadFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph);

        void SaveInfeedSettings(InfeedUlModel infeed);

        /// <summary>
        /// Command version of SaveInfeedSettings.
        /// </summary>
        ICpdPluginCommand GetSaveInfeedSettingsCommand(InfeedUlModel infeed);

        /// <summary>
        /// Copies the load feeders and returns the new models.
        /// </summary>
        IReadOnlyCollection<LoadFeederUlModel> CopyLoadFeedersToInfeed(IGraph graph, InfeedUlModel infeed, IEnumerable<IReadOnlyGroup> loadFeederGroups);

        /// <summary>
        /// Clones the infeed within the given graph edit.
        /// </summary>
        InfeedUlModel CloneInfeed(IGraph graph, InfeedUlModel infeed);

        /// <summary>
        /// Raises the settings event when a feeder is the source of the change.
        /// </summary>
        void RaiseInfeedSettingsChanged(
            IFeederUl source,
            IInfeedUl oldsettings,
            IInfeedUl newSettings,
            IGraph graphAccessor);

        /// <summary>
        /// Overload for when a load is the source of the change.
        /// </summary>
        void RaiseInfeedSettingsChanged(
            IElectricalLoadUl source,
            IInfeedUl oldsettings,
            IInfeedUl newSettings,
            IGraph graphAccessor);

        /// <summary>
        /// Unlike the IEC helper, the callback receives load feeder models.
        /// </summary>
        void ShowAddFeederDialog(
            IReadOnlyGroup infeedGroup,
            string source,
            Action<IGraph, IEnumerable<LoadFeederUlModel>> onSelectedAction);

        /// <summary>
        /// Same, with a disabler for while a transaction is running.
        /// </summary>
        void ShowAddFeederDialog(
            IReadOnlyGroup infeedGroup,
            Disabler transactionDisabler,
            string source,
            Action<IGraph, IEnumerable<LoadFeederUlModel>> onSelectedAction);

        /// <summary>
        /// Same, using the caller's graph and reporting whether the user cancelled.
        /// </summary>
        void ShowAddFeederDialog(
            IReadOnlyGroup infeedGroup,
            IGraph accessor,
            string source,
            out bool wasCancelled,
            Action<IGraph, IEnumerable<LoadFeederUlModel>> onSelectedAction);

        /// <summary>
        /// Raised when the UL infeed settings change.
        /// </summary>
        event EventHandler<SettingsChangedEventArgs<IInfeedUl>> InfeedSettingsChanged;
    }
}
