/*
 * Builds configuration input builders for a line module. Each public method first resolves the
 * line module through the DC link that the project assigns to the device, and returns null if
 * either one is missing. It then picks a set of order numbers, gathers context values, and wraps
 * everything in a ConfigInputBuilder with a LineModuleConfigInputBuilderBehaviour. The variants
 * differ only in where the order numbers come from: the module's stored configuration, the caller,
 * or, for a start configuration, the previously stored articles with the base type as fallback.
 * The context values are the DC link's certificate and the module's parallel connection count.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using System.Globalization;

namespace Desktop.Converter.Infrastructure.Factories.LineModule;

public sealed class LineModuleConfigInputBuilderFactory : ILineModuleConfigInputBuilderFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForLineModules _dbAdapterForLineModules;
    private readonly IConfigContextMapper _configContextMapper;
    private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;

    public LineModuleConfigInputBuilderFactory(
        IReadOnlyProject project,
        IDBAdapterForLineModules dbAdapterForLineModules,
        IConfigContextMapper configContextMapper,
        IDCLinkForLineModuleFactory dcLinkForLineModuleFactory)
    {
        _project = project;
        _dbAdapterForLineModules = dbAdapterForLineModules;
        _configContextMapper = configContextMapper;
        _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
    }

    /// <summary>
    /// Uses the order numbers stored on the line module. When none are stored, an OrderNumbers with
    /// all three parts null is passed instead, so the behaviour always receives an instance.
    /// </summary>
    public IConfigInputBuilder GetLineModuleInputBuilder(string lineModuleId, IConfigInputFromController input, CultureInfo cultureInfo)
    {
        Precondition.IsNotNull(lineModuleId, nameof(lineModuleId));
        Precondition.IsNotNull(cultureInfo, nameof(cultureInfo));
        
        var dcLink = _project.GetDCLinkByDevice(lineModuleId);
        var lineModule = dcLink?.GetLineModuleById(lineModuleId);
        if (lineModule == null)
        {
            return null;
        }

        var lineModuleOrderNumbers = lineModule.GetOrderNumbersForConfiguration() ?? new OrderNumbers(null, null, null);
        // dcLink cannot be null here: a null link leaves lineModule null, and the method has
        // already returned in that case.
        var configInputContexts = CollectConfigContextValuesForLineModule(lineModule, dcLink.Id);
        return new ConfigInputBuilder(
            new LineModuleConfigInputBuilderBehaviour(_dbAdapterForLineModules, lineModuleOrderNumbers, input, configInputContexts, cultureInfo)
        );
    }
    
    /// <summary>
    /// Passes the caller's order numbers on unchanged, even when they are null.
    /// GetCombiLineModuleInputBuilder does the same but replaces null with an empty OrderNumbers.
    /// </summary>
    public IConfigInputBuilder GetLineModuleInputBuilder(
        string lineModuleId,
        IOrderNumbers orderNumbers,
        IConfigInputFromController input,
        CultureInfo cultureInfo)
    {
        Precondition.IsNotNull(lineModuleId, nameof(lineModuleId));
        Precondition.IsNotNull(cultureInfo, nameof(cultureInfo));
        
        var dcLink = _project.GetDCLinkByDevice(lineModuleId);
        var lineModule = dcLink?.GetLineModuleById(lineModuleId);
        if (lineModule == null)
        {
            return null;
        }
        
        var configInputContexts = CollectConfigContextValuesForLineModule(lineModule, dcLink.Id);
        return new ConfigInputBuilder(
            new LineModuleConfigInputBuilderBehaviour(_dbAdapterForLineModules, orderNumbers, input, configInputContexts, cultureInfo)
        );
    }

    public IConfigInputBuilder GetLineModuleInputBuilder4StartConfig(
        string lineModuleId,
        IConfigInputFromController input,
        string baseTypeOrderNumber,
        CultureInfo cultureInfo)
    {
        Precondition.IsNotNull(lineModuleId, nameof(lineModuleId));
        Precondition.IsNotNull(cultureInfo, nameof(cultureInfo));
        
        var dcLink = _project.GetDCLinkByDevice(lineModuleId);
        var lineModule = dcLink?.GetLineModuleById(lineModuleId);
        if (lineModule == null)
        {
            return null;
        }
        
        // Suppose the stored articles hold primary product P and one additional product E with
        // quantity 2. The builder then gets product P, expansions [E×2] and the base type. With no
        // stored articles it gets the base type as product, an empty list and the base type again.
        var (product, expansionModules) = GetPreviousProductOrderNumbers(lineModule);
        var lineModuleOrderNumbers =  new OrderNumbers(product ?? baseTypeOrderNumber, expansionModules, baseTypeOrderNumber);
        
        var configInputContexts = CollectConfigContextValuesForLineModule(lineModule, dcLink.Id);
        return new ConfigInputBuilder(
            new LineModuleConfigInputBuilderBehaviour(_dbAdapterForLineModules, lineModuleOrderNumbers, input, configInputContexts, cultureInfo)
        );
    }
    
    public IConfigInputBuilder GetCombiLineModuleInputBuilder(
        string lineModuleId,
        IOrderNumbers orderNumbers,
        IConfigInputFromController input,
        CultureInfo cultureInfo)
    {
        Precondition.IsNotNull(lineModuleId, nameof(lineModuleId));
        Precondition.IsNotNull(cultureInfo, nameof(cultureInfo));
        
        var dcLink = _project.GetDCLinkByDevice(lineModuleId);
        var lineModule = dcLink?.GetLineModuleById(lineModuleId);
        if (lineModule == null)
        {
            return null;
        }
        
        var configInputContexts = CollectConfigContextValuesForLineModule(lineModule, dcLink.Id);
        return new ConfigInputBuilder(
            new LineModuleConfigInputBuilderBehaviour(_dbAdapterForLineModules, orderNumbers ?? new OrderNumbers(null, null, null), input, configInputContexts, cultureInfo)
        );
    }
    
    /// <summary>
    /// The certificates entry is added only when the DIM spec provider reports a value that is not
    /// None. The parallel line module count is always added. Each key is added once per call, so
    /// Dictionary.Add never meets a duplicate key here.
    /// </summary>
    private Dictionary<string, object> CollectConfigContextValuesForLineModule(IReadOnlyLineModule lineModule, string dcLinkId)
    {
        var configInputContexts = new Dictionary<string, object>();

        var certificate = _dcLinkForLineModuleFactory.GetDimSpecProvider(dcLinkId).ProductCertificates;
        if (certificate.HasValue && certificate != ProductCertificates.None)
        {
            configInputContexts.Add(ConfigContextList.Certificates,
                _configContextMapper.GeneralInputsConfigContexts.Certificates(certificate.Value));
        }
        
        var numberOfParallelLineModules = lineModule.GetNumberOfParallelConnections();
        configInputContexts.Add(ConfigContextList.NumberOfParallelLineModules, numberOfParallelLineModules);

        return configInputContexts;
    }

    /// <summary>
    /// Returns product order number and a list of order numbers with quantities for expansion modules.
    /// In combi also returns the Line Module in the list.
    /// </summary>
    private static (string, List<IOrderNumberWithQuantity>) GetPreviousProductOrderNumbers(IReadOnlyBaseConverter converter)
    {
        // With no converter article stored yet the product order number is null, so the caller
        // falls back to the base type.
        var articles = converter.GetArticles();
        // If several articles are marked PrimaryProduct, only the first one's order number is
        // used. With none, the result is null.
        var productArticle = articles
            .FirstOrDefault(product => product.Type == ArticleType.PrimaryProduct)?.OrderNumber;
        
        var expansionModules = new List<IOrderNumberWithQuantity>();
        if (articles.Any(product => product.Type == ArticleType.AdditionalProduct))
        {
            // Each additional product article becomes one entry in article order, holding only its
            // order number and quantity. The first two constructor arguments are left null.
            foreach (var expansionModule in articles.Where(product =>
                             product.Type == ArticleType.AdditionalProduct))
            {
                expansionModules.Add(new OrderNumberWithQuantity(null, null, expansionModule.OrderNumber,
                    expansionModule.Quantity));
            }
        }

        return (productArticle, expansionModules);
    }
}
