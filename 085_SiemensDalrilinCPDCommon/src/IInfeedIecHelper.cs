using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using System;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Provides operations for <see cref="InfeedIecModel" />s.
    /// </summary>
    public interface IInfeedIecCreateHelper
    {
        /// <summary>
        /// Creates the infeed in the given group; the overload with a graph does this inside an
        /// existing edit.
        /// </summary>
        InfeedIecModel CreateNewInfeed(IReadOnlyGroup groupToCreateIn, string source);

        /// <summary>
        /// Uses the graph the caller passes in instead of opening its own edit.
        /// </summary>
        InfeedIecModel CreateNewInfeed(IGraph graph, IReadOnlyGroup groupToCreateIn, string source);

        /// <summary>
        /// Returns a command that creates a load feeder; when no infeed is given, the target comes
        /// from the arguments.
        /// </summary>
        ICpdPluginCommand<LoadFeederIecModel> GetCreateLoadFeederInInfeedCommand(CreateLoadFeederArgs args, InfeedIecModel infeed = null);

        /// <summary>
        /// Creates the PlantConfigurationDevice in the load taking additionally into account user interaction on mtp errors, if any.
        /// </summary>
        /// <param name="serviceContainer"> A <see cref="ICpdServiceContainer"/> for getting the service instances.</param>
        /// <param name="group"> A <see cref="IReadOnlyGroup"/> (load group), in which to create the device.</param>
        /// <param name="plantConfiguratorName">User entered name of the plant configuration device (load group).</param>
        /// <returns>
        /// The created lineside device.
        /// </returns>
        IDevice CreatePlantConfigurationDevice(ICpdServiceContainer serviceContainer, IReadOnlyGroup group, string plantConfiguratorName);
    }

    /// <summary>
    /// Read access to IEC infeed models and to their parent groups.
    /// </summary>
    public interface IInfeedIecGetHelper
    {
        /// <summary>
        /// Returns the infeed data model of an infeed group
        /// </summary>
        /// <param name="infeedGroup">The infeed group for which the infeed data model should be retrieved</param>
        /// <returns>The infeed data model</returns>
        InfeedIecModel GetInfeedFromInfeedGroup(IReadOnlyGroup infeedGroup);

        /// <summary>
        /// Finds the infeed that contains the group.
        /// </summary>
        InfeedIecModel GetInfeedParent(IReadOnlyGroup group);

        /// <summary>
        /// Finds the infeed that contains the feeder.
        /// </summary>
        InfeedIecModel GetInfeedParent(IFeederIec feeder);

        /// <summary>
        /// Returns the group of the parent infeed instead of its model.
        /// </summary>
        IReadOnlyGroup GetInfeedParentGroup(IReadOnlyGroup group);

        /// <summary>
        /// Gets only the infeed settings, without building the whole infeed model.
        /// </summary>
        IInfeedIec GetInfeedSettings(IReadOnlyGroup group);

        IInfeedIec GetInfeedSettings(IFeederIec feeder);

        /// <summary>
        /// Builds infeed models for each of the given groups.
        /// </summary>
        IEnumerable<InfeedIecModel> GetInfeedList(IEnumerable<IReadOnlyGroup> groups);

        /// <summary>
        /// Builds infeed models from the whole graph.
        /// </summary>
        IEnumerable<InfeedIecModel> GetInfeedList(IReadOnlyGraph graph);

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
        IEnumerable<InfeedIecModel> GetInfeedList(IReadOnlyGroup group);

        /// <summary>
        /// Builds the load group model for the given load group.
        /// </summary>
        LoadGroupIecModel GetLoadGroupModel(IReadOnlyGroup loadGroup);

        /// <summary>
        /// Retrieves the name of the Load group (station name) of the given infeed.
        /// </summary>
        /// <param name="loadGroup">The current load group.</param>
        /// <returns>List of Stations.</returns>
        string GetLoadGroupStationName(IReadOnlyGroup loadGroup);

        /// <summary>
        /// Returns station details for the load group, in addition to its station name.
        /// </summary>
        string GetLoadGroupStationDetails(IReadOnlyGroup loadGroup);
    }

    /// <summary>
    /// Combines the create, get and remove helpers and adds the move, copy, clone and dialog
    /// operations.
    /// </summary>
    public interface IInfeedIecHelper : IInfeedIecCreateHelper, IInfeedIecRemoveHelper, IInfeedIecGetHelper
    {
        /// <summary>
        /// Moves existing load feeder groups under the given infeed within the caller's graph edit.
        /// </summary>
        void MoveFeedersToInfeed(InfeedIecModel infeed, IEnumerable<IReadOnlyGroup> loadFeederGroups, IGraph graph);

        /// <summary>
        /// Adds a controls group to a load feeder, or resets the existing one.
        /// </summary>
        void AddOrResetControlsGroupToLoadFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph);

        void SaveInfeedSettings(InfeedIecModel infeed);

        /// <summary>
        /// Command version of SaveInfeedSettings, so saving can run in its own transaction.
        /// </summary>
        ICpdPluginCommand GetSaveInfeedSettingsCommand(InfeedIecModel infeed);

        /// <summary>
        /// Copies, rather than moves, the load feeders and returns the new load feeder models.
        /// </summary>
        IReadOnlyCollection<LoadFeederIecModel> CopyLoadFeedersToInfeed(IGraph graph, InfeedIecModel infeed, IEnumerable<IReadOnlyGroup> loadFeederGroups);

        /// <summary>
        /// Clones the infeed within the given graph edit and returns the clone.
        /// </summary>
        InfeedIecModel CloneInfeed(IGraph graph, InfeedIecModel infeed);

        /// <summary>
        /// Raises InfeedSettingsChanged with the old and the new settings.
        /// </summary>
        void RaiseInfeedSettingsChanged(IFeederIec source, IInfeedIec oldsettings, IInfeedIec newSettings, IGraph graphAccessor);

        /// <summary>
        /// Shows the add-feeder dialog and passes the selected feeder groups to the callback.
        /// </summary>
        void ShowAddFeederDialog(
            IReadOnlyGroup infeedGroup,
            string source,
            Action<IGraph, IEnumerable<IFeederGroup>> onSelectedAction);

        /// <summary>
        /// Same, with a disabler for while a transaction is running.
        /// </summary>
        void ShowAddFeederDialog(
            IReadOnlyGroup infeedGroup,
            Disabler transactionRunningDisabler,
            string source,
            Action<IGraph, IEnumerable<IFeederGroup>> onSelectedAction);

        /// <summary>
        /// Same, using the caller's graph and reporting whether the user cancelled.
        /// </summary>
        void ShowAddFeederDialog(
            IReadOnlyGroup infeedGroup,
                IGraph accessor,
                string source,
                out bool wasCancelled,
                Action<IGraph, IEnumerable<IFeederGroup>> onSelectedAction);

        /// <summary>
        /// Registers the project tree listener
        /// </summary>
        /// <param name="projectTreeListener">Project tree listener to register</param>
        void RegisterProjectTreeListener(IProjectTreeListener projectTreeListener);

        /// <summary>
        /// Raised when the IEC infeed settings change.
        /// </summary>
        event EventHandler<SettingsChangedEventArgs<IInfeedIec>> InfeedSettingsChanged;
    }

    /// <summary>
    /// Removal operations for IEC infeeds and their load feeders.
    /// </summary>
    public interface IInfeedIecRemoveHelper
    {
        void RemoveLoadFeedersFromInfeed(IEnumerable<IReadOnlyGroup> loadFeederGroups);

        /// <summary>
        /// Takes base infeed models, so it accepts any infeed model type.
        /// </summary>
        void RemoveInfeeds(IEnumerable<InfeedBaseModel> infeeds);

        /// <summary>
        /// Removes the controls group and its accessories from a load feeder; this is the reverse
        /// of AddOrResetControlsGroupToLoadFeeder.
        /// </summary>
        void RemoveControlsGroupAndAccessoriesFromLoadFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph);
    }
}
