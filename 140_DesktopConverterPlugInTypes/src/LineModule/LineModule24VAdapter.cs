/*
 * Finds the articles in a line-module device that draw 24 V and, for chassis constructions, gives
 * each one that lacks a 24 V network interface a DC 24 V interface. Articles are read from the
 * graph handed to SetTstDependencies, so that call must come before any lookup, while writes go
 * through the graph passed to Set24VPortsInTransaction. An article counts as a consumer if it is
 * an additional product, or if its order number, looked up in the line-module database, marks it
 * as an AIM or VSM with 24 V consumption. Lookup results are cached per order number.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Common.PlugIn;

namespace Desktop.Converter.PlugIn.Types.LineModule;

public sealed class LineModule24VAdapter : ILineModule24VAdapter
{
    /// <summary>
    /// Read-only graph used for every device lookup; it stays null until SetTstDependencies runs
    /// and is dereferenced with ! in each lookup, so it must be set first.
    /// </summary>
    private IReadOnlyGraph? _graph;
    private readonly IDBAdapterForLineModules _dbAdapterForLineModule;
    /// <summary>
    /// Each cache maps a hyphen-free order number to whether it consumes 24 V; AIM and VSM answers
    /// are kept apart so the same number checked against both tables cannot mix results.
    /// </summary>
    private readonly TimeBasedObjectCache<string, bool> _vsmHasConsumptionCache;
    private readonly TimeBasedObjectCache<string, bool> _aimHasConsumptionCache;

    public LineModule24VAdapter(IDBAdapterForLineModules dbAdapterForLineModule)
    {
        _dbAdapterForLineModule = dbAdapterForLineModule;
        _vsmHasConsumptionCache = new TimeBasedObjectCache<string, bool>();
        _aimHasConsumptionCache = new TimeBasedObjectCache<string, bool>();
    }

    public void SetTstDependencies(IReadOnlyGraph graph)
    {
        _graph = graph;
    }

    /// <summary>
    /// Sets 24V ports for the given device if the logic for the 24V ports applies.
    /// </summary>
    /// <param name="deviceId">The device to set the 24V ports for.</param>
    public void Set24VPortsInTransaction(IGraph graph, string deviceId, TypeOfConstruction typeOfConstruction)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentException.ThrowIfNullOrEmpty(deviceId);
        // Non-chassis constructions get no 24 V ports, and the method returns before any device
        // lookup.
        if (!typeOfConstruction.IsChassis())
        {
            return;
        }

        // Materialised first so the filter and its database lookups finish before the loop starts
        // writing to the graph.
        IReadOnlyArticle[] articlesWith24VConsumption = GetArticlesWith24VConsumption(deviceId).ToArray();

        foreach (IReadOnlyArticle article in articlesWith24VConsumption)
        {
            // Articles that already report a 24 V interface are skipped, so a repeated call does
            // not add a second one for them.
            if (!article.Has24VNetworkInterface())
            {
                graph.GetWriter(article).CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
            }
        }
    }

    /// <summary>
    /// Gets a mapping for ids to mlfbs for all AIM modules in the line module 
    /// that need a 24 V connection because they consume that voltage.
    /// </summary>
    /// <exception cref="InvalidOperationException"></exception>
    public IEnumerable<LineModule24VConsumerInfo> GetActiveInterfaceModules(string deviceId)
    {
        // Because this method is an iterator, the null check and device lookup run only when
        // enumeration starts; a missing device then throws InvalidOperationException.
        ArgumentNullException.ThrowIfNull(deviceId);

        IReadOnlyArticle[] aimArticles = (_graph!.GetDevice(deviceId) ?? throw new InvalidOperationException($"Could not find line module with id {deviceId}"))
                                              .GetAllArticles()
                                              .Where(IsAimWith24VConsumption)
                                              .ToArray();

        foreach (IReadOnlyArticle article in aimArticles)
        {
            yield return new LineModule24VConsumerInfo(article.Id, article.Mlfb);
        }
    }

    /// <summary>
    /// Gets a mapping for ids to mlfbs for all VSMs in the line module 
    /// that consume 24V voltage.
    /// </summary>
    /// <exception cref="InvalidOperationException"></exception>
    public IEnumerable<LineModule24VConsumerInfo> GetVoltageSensingModules(string deviceId)
    {
        // Same deferred behaviour as GetActiveInterfaceModules, but filtered with the VSM test.
        ArgumentNullException.ThrowIfNull(deviceId);

        IReadOnlyArticle[] vsmArticles = (_graph!.GetDevice(deviceId) ?? throw new InvalidOperationException($"Could not find line module with id {deviceId}"))
                                              .GetAllArticles()
                                              .Where(IsVsmWith24VConsumption)
                                              .ToArray();

        foreach (IReadOnlyArticle article in vsmArticles)
        {
            yield return new LineModule24VConsumerInfo(article.Id, article.Mlfb);
        }
    }

    private IEnumerable<IReadOnlyArticle> GetArticlesWith24VConsumption(string deviceId)
    {
        // Additional products count without a database check; with ||, the AIM lookup runs only
        // for other articles, and the VSM lookup only when the AIM test is false.
        return (_graph!.GetDevice(deviceId) ?? throw new InvalidOperationException($"Could not find line module with id {deviceId}"))
                        .GetAllArticles()
                        .Where(x => x.GetArticleType() == ArticleType.AdditionalProduct
                                    || IsAimWith24VConsumption(x)
                                    || IsVsmWith24VConsumption(x));
    }

    private bool IsAimWith24VConsumption(IReadOnlyArticle article)
    {
        string orderNumber = ArticleWithQuantity.RemoveHyphens(article.Mlfb);
        // Empty order numbers bypass both the cache and the database and count as no consumption.
        if (string.IsNullOrEmpty(orderNumber))
        {
            return false;
        }

        return _aimHasConsumptionCache.GetOrCreate(orderNumber, () =>
        {
            // An unknown order number yields null, which is cached as false.
            ActiveInterfaceModuleData? orderNumberInfo = _dbAdapterForLineModule.GetActiveInterfaceModule(orderNumber, null);
            if (orderNumberInfo == null)
            {
                return false;
            }

            // Any recorded value counts, zero included: an AIM whose 24 V consumption is stored as
            // 0 still returns true.
            return orderNumberInfo.ElectronicsCurrentConsumption24V.HasValue;
        });
    }

    private bool IsVsmWith24VConsumption(IReadOnlyArticle article)
    {
        string orderNumber = ArticleWithQuantity.RemoveHyphens(article.Mlfb);
        if (string.IsNullOrEmpty(orderNumber))
        {
            return false;
        }

        return _vsmHasConsumptionCache.GetOrCreate(orderNumber, () =>
        {
            VoltageSensingModuleData? orderNumberInfo = _dbAdapterForLineModule.GetVoltageSensingModule(orderNumber, null);
            if (orderNumberInfo == null)
            {
                return false;
            }

            // Unlike the AIM test, the stored value must be non-zero: a VSM recorded with 0
            // returns false, and one with any other value returns true.
            return orderNumberInfo.ElectronicsCurrentConsumption24V.Value != 0;
        });
    }
}
