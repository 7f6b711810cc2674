/*
 * Builds the provider that reports which control modes the converter on an axis supports. Create
 * reads the axis drive type from the portfolio and resolves the order number of the axis's
 * selected converter. It passes that number to a motor-module provider for multi-axis drives, or
 * to a frequency-converter provider otherwise. The order number is found by walking from the axis
 * to its converter, then to the article container of the matching type, then to that container's
 * articles, and finally to the primary product among them.
 */
using Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;
using System;
using System.Linq;

namespace Shared.Converter.Infrastructure.Factories;

public class ConverterSupportedControlModesProviderFactory : ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider>
{
    private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }
    private IDBAdapterForMotorModules DbAdapterForMotorModules { get; }
    private IDBAdapterForPortfolioSelection DbAdapterForPortfolioSelection { get; }
    private IReadOnlyPortfolioPersistence PortfolioPersistence { get; }
    private IReadOnlyArticlePersistence ReadOnlyArticlePersistence { get; }
    private IReadOnlyArticleObjectManager ReadOnlyArticleObjectManager { get; }
    private IReadOnlyAxisObjectManager ReadOnlyAxisObjectManager { get; }

    /// <summary>
    /// All seven dependencies are stored as given, with no null checks. The motor-module adapter is
    /// only handed on for multi-axis drives and the frequency-converter adapter only for the
    /// others.
    /// </summary>
    public ConverterSupportedControlModesProviderFactory(IDBAdapterForFreqConv dbAdapterForFreqConv,
                                                         IDBAdapterForMotorModules dbAdapterForMotorModules,
                                                         IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection,
                                                         IReadOnlyPortfolioPersistence portfolioPersistence,
                                                         IReadOnlyArticlePersistence readOnlyArticlePersistence,
                                                         IReadOnlyArticleObjectManager readOnlyArticleObjectManager,
                                                         IReadOnlyAxisObjectManager readOnlyAxisObjectManager)
    {
        DbAdapterForFreqConv = dbAdapterForFreqConv;
        DbAdapterForMotorModules = dbAdapterForMotorModules;
        DbAdapterForPortfolioSelection = dbAdapterForPortfolioSelection;
        PortfolioPersistence = portfolioPersistence;
        ReadOnlyArticlePersistence = readOnlyArticlePersistence;
        ReadOnlyArticleObjectManager = readOnlyArticleObjectManager;
        ReadOnlyAxisObjectManager = readOnlyAxisObjectManager;
    }

    public ISupportedControlModesProvider Create(SizerAxis axis)
    {
        // The drive type is read once and used both to choose the article container type and to
        // choose the provider class, so the two choices always agree.
        var axisDriveType = PortfolioPersistence.GetAxisDriveType(axis);
        var orderNumber = GetSelectedConverterOrderPrimaryOrderNumber(axis, axisDriveType);
        // Every drive type other than MultiAxis, including any value added later, falls through to
        // the frequency-converter provider.
        if (axisDriveType == PersistedAxisDriveType.MultiAxis)
        {
            return new MoMoSupportedControlModesProvider(DbAdapterForMotorModules, DbAdapterForPortfolioSelection, orderNumber);
        }
        return new FcSupportedControlModesProvider(DbAdapterForFreqConv, DbAdapterForPortfolioSelection, orderNumber);
    }

    /// <summary>
    /// Returns an empty string when the axis has no converter, when the converter has no container
    /// of the wanted type, or when that container holds no articles. The chosen provider then
    /// receives an empty order number.
    /// </summary>
    private string GetSelectedConverterOrderPrimaryOrderNumber(SizerAxis axis, PersistedAxisDriveType driveType)
    {
        var converter = ReadOnlyAxisObjectManager.GetConverter(axis);
        if (converter == null)
        {
            return string.Empty;
        }

        // For example, a MultiAxis drive looks for the "MotorModule" container, while any other
        // drive type looks for "Inverter".
        var converterTypeControlDrive = driveType == PersistedAxisDriveType.MultiAxis ? "MotorModule" : "Inverter";
        var converterTypeArticleContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(converter, converterTypeControlDrive);
        if (converterTypeArticleContainer == null)
        {
            return string.Empty;
        }

        var converterTypeArticles = ReadOnlyArticleObjectManager.GetArticles(converter, converterTypeArticleContainer.ObjectId);
        if (converterTypeArticles.Count == 0)
        {
            return string.Empty;
        }

        // The articles are restored from persistence and the first one whose Type is
        // PrimaryProduct is taken. If several match, the order returned by RestoreArticles decides
        // which one is used, and only its OrderNumber is kept.
        return ArticleWithQuantityMapper.ToDomain(
            ReadOnlyArticlePersistence.RestoreArticles(converterTypeArticles)
            .FirstOrDefault(x => x.Type == PersistedArticleType.PrimaryProduct)).OrderNumber;
    }
}
