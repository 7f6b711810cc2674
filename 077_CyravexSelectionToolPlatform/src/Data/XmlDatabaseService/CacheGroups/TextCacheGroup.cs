// Missing from the first commit: the language-dependent caches of the product database (texts, program texts, technical header and value texts); XmlDatabaseService builds a new group when the culture changes.
using System.Globalization;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;
using Cyravex.TechnicalValuesTransformer.Core;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.CacheGroups;

internal class TextCacheGroup
{
    public TextCacheGroup(CultureInfo culture, IXmlResourceService xmlResourceService, IDataSourceExtension dataSourceExtension)
    {
        var technicalDataFactory = new TechnicalDataFactory();
        TextsCache = new TextsCache(culture, xmlResourceService, dataSourceExtension);
        TextsProgramCache = new TextsProgramCache(culture, xmlResourceService);
        TechnicalHeaderTextsCache = new TechnicalHeaderTextsCache(xmlResourceService, technicalDataFactory);
        TechnicalValueTextsCache = new TechnicalValueTextsCache(culture, xmlResourceService, technicalDataFactory);
    }

    public TextsCache TextsCache { get; }

    public TextsProgramCache TextsProgramCache { get; }

    public TechnicalHeaderTextsCache TechnicalHeaderTextsCache { get; }

    public TechnicalValueTextsCache TechnicalValueTextsCache { get; }
}
