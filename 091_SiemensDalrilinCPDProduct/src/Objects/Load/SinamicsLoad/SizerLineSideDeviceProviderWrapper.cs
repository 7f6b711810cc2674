using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

/// <summary>
/// Wrapper around the SIZER line side device provider. <see cref="GetLineSideDevice"/> and <see cref="GetLineSideDevices"/> don't throw anymore.
/// </summary>
public class SizerLineSideDeviceProviderWrapper : IFrequencyConverterDeviceProvider, ILineSideDeviceProvider
{
    private readonly ILineSideDeviceProvider m_ActualSizerDeviceProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="SizerLineSideDeviceProviderWrapper"/> class.
    /// </summary>
    /// <param name="actualSizerDeviceProvider">The SIZER line side device provider instance to wrap.</param>
    public SizerLineSideDeviceProviderWrapper(ILineSideDeviceProvider actualSizerDeviceProvider)
    {
        m_ActualSizerDeviceProvider = actualSizerDeviceProvider;
        // Inner provider events are re-raised from this wrapper's own events, keeping the original
        // sender; subscribers of either see the same changes.
        m_ActualSizerDeviceProvider.LineSideDeviceChanged += (sender, args) => { LineSideDeviceChanged?.Invoke(sender, args); };
        m_ActualSizerDeviceProvider.LineSideDeviceRemoved += (sender, args) => { LineSideDeviceRemoved?.Invoke(sender, args); };
    }

    /// <inheritdoc />
    public string Source => m_ActualSizerDeviceProvider.Source;

    /// <inheritdoc />
    public bool CanCreateLineSideDevice => m_ActualSizerDeviceProvider.CanCreateLineSideDevice;

    /// <inheritdoc />
    public event EventHandler<LinesideEventArgs> LineSideDeviceChanged;

    /// <inheritdoc />
    public event EventHandler<LinesideEventArgs> LineSideDeviceRemoved;

    /// <inheritdoc />
    public void OnGraphChange(IGraph graph, GraphChangeSet changes)
    {
        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => changes);

        // Removals are handled first so a device deleted and recreated in one change set is
        // reported as removed before changed.
        ReactToRemovedArticle(graph, changes);
        ReactToChangedArticleMlfb(graph, changes);
        ReactToCreatedSizerDeviceFromRegisteredAxis(graph, changes);
    }

    /// <inheritdoc />
    public ILineSideDevice GetLineSideDevice(string id)
    {
        try
        {
            return m_ActualSizerDeviceProvider.GetLineSideDevice(id);
        }
        catch
        {
            return null;
        }
    }

    /// <inheritdoc />
    public IEnumerable<ILineSideDevice> GetLineSideDevices()
    {
        try
        {
            return m_ActualSizerDeviceProvider.GetLineSideDevices();
        }
        catch (Exception e)
        {
            CPDLogger.Error(e, "Error while getting line side devices from SIZER.");
            // Unlike GetLineSideDevice, failures are logged before returning an empty list.
            return Array.Empty<ILineSideDevice>();
        }
    }

    /// <inheritdoc />
    public void RaiseLineSideDeviceChanged(LinesideEventArgs linesideEventArgs)
    {
        LineSideDeviceChanged?.Invoke(this, linesideEventArgs);
    }

    /// <inheritdoc />
    public void RaiseLineSideDeviceRemoved(LinesideEventArgs linesideEventArgs)
    {
        LineSideDeviceRemoved?.Invoke(this, linesideEventArgs);
    }

    /// <inheritdoc />
    public IReadOnlyAccessor CreateLineSideDevice(IGraph graph)
    {
        return m_ActualSizerDeviceProvider.CreateLineSideDevice(graph);
    }

    /// <summary>
    /// Reacts to changes on a changed article mlfb by raising a change event for the corresponding line side device.
    /// </summary>
    private void ReactToChangedArticleMlfb(IGraph graph, GraphChangeSet changes)
    {
        // Several created articles can share one device; the set ensures one change event per
        // device.
        var reactedObjects = new HashSet<string>();
        foreach (var createdArticle in changes.CreatedArticles)
        {
            IReadOnlyAccessor accessor = createdArticle;
            var lineSideClonedFromArticle = createdArticle.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).FirstOrDefault();
            if (lineSideClonedFromArticle is null)
            {
                // When the article itself has no line side connection, its device is checked and
                // becomes the id that is looked up.
                accessor = createdArticle.GetDevice();
                lineSideClonedFromArticle = (accessor as IReadOnlyDevice)?.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).FirstOrDefault();
            }

            if (lineSideClonedFromArticle is not null && reactedObjects.Add(accessor.Id))
            {
                var lineSideDevice = GetLineSideDevices().FirstOrDefault(x => x.Accessor.Id == accessor.Id);
                if (lineSideDevice is not null)
                {
                    RaiseLineSideDeviceChanged(new TransactionalLineSideEventArgs(lineSideDevice, graph, true));
                }
            }
        }
    }

    /// <summary>
    /// Reacts to any removed items by raising an removed event for the corresponding line side device.
    /// </summary>
    private void ReactToRemovedArticle(IGraph graph, GraphChangeSet changes)
    {
        HashSet<string> reactedDeviceIds = null;
        foreach (var removedArticle in changes.RemovedArticles)
        {
            // The set is only allocated when there is at least one removed article.
            reactedDeviceIds ??= new HashSet<string>();
            var removedDevice = removedArticle.ArticleContainer?.GetDevice() ?? removedArticle.Device;
            if (removedDevice is null || !reactedDeviceIds.Add(removedDevice.Id))
            {
                continue;
            }

            // SIZERs method GetDevice() will return the SolutionLine instead if it was the only one.
            // Since the Events get triggered after the deletion, checking for existing connected line side device provides the most accurate result.
            if (removedDevice.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).FirstOrDefault() is not null)
            {
                // The device is already removed, so an EmptyDrive built from it carries the id in
                // the event.
                RaiseLineSideDeviceRemoved(new TransactionalLineSideEventArgs(new EmptyDrive(removedDevice), graph, false));
            }
        }
    }

    /// <summary>
    /// Reacts to created axis groups containing the registered drive component by patching the axis group to have direct line side device logical connection.
    /// </summary>
    private void ReactToCreatedSizerDeviceFromRegisteredAxis(IGraph graph, GraphChangeSet changes)
    {
        // Group changes are only relevant when articles were created in the same change set.
        if (changes.CreatedArticles.IsEmpty())
        {
            return;
        }

        foreach (var group in changes.GroupChanges.Select(c => c.Group).DistinctBy(g => g.Id))
        {
            var lineSideClonedFromArticle = group.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).FirstOrDefault();
            if (lineSideClonedFromArticle is not null)
            {
                var lineSideDevice = GetLineSideDevices().FirstOrDefault(x => x.Accessor.GetParentGroupOrSelfIfGroup().Id == group.Id);
                if (lineSideDevice is not null)
                {
                    var driveDevice = graph.GetDevice(lineSideClonedFromArticle.Source.Id);
                    // The existing connection is replaced by one from the drive device straight to
                    // the line side device, then a change is raised so listeners update.
                    lineSideClonedFromArticle.Disconnect();
                    driveDevice.LogicalConnectTo(lineSideDevice.Accessor, LineSideDeviceConstants.LineSideConnectionId, Cyravex.Plugin.ConnectionType.User).Name = "CPD_LineSideDevice";
                    RaiseLineSideDeviceChanged(new TransactionalLineSideEventArgs(lineSideDevice, graph, true));
                }
            }
        }
    }
}

/// <summary>
/// Wrapper class for the <see cref="LinesideEventArgs"/> to add information if a transaction wrapped the change or not.
/// </summary>
public class TransactionalLineSideEventArgs : LinesideEventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TransactionalLineSideEventArgs"/> class.
    /// </summary>
    /// <param name="lineSideDevice">The processed line side device.</param>
    /// <param name="graph">The Graph that was passed into the update method of the ILineSideDeviceProvider</param>
    /// <param name="isMlfbChange">Determines if the event was triggered by an change of the SIZER identifiers of any devices.</param>
    public TransactionalLineSideEventArgs(ILineSideDevice lineSideDevice, IGraph graph, bool isMlfbChange = false)
        : base(lineSideDevice)
    {
        Graph = graph;
        IsMlfbChange = isMlfbChange;
    }

    /// <summary>
    /// Gets the Graph that was passed into the update method of the ILineSideDeviceProvider
    /// </summary>
    public IGraph Graph { get; }

    /// <summary>
    /// Gets a value indicating whether the event was triggered by an change of the SIZER identifiers of any devices.
    /// </summary>
    public bool IsMlfbChange { get; }
}
