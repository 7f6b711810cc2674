/*
 * Wraps one IVdma data set for the catalog, exposing its info, use cases and texts and letting its
 * files be removed from user storage. Program texts come from the localization service and ignore
 * culture, while texts keyed by data-set ids go through the data set's own LocalizeText with an
 * explicit culture.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

internal class VdmaCatalogModel
{
    private readonly ILocalization _localization;
    private readonly IVdma _vdma;
    private readonly IVdmaCollection _vdmaCollection;
    private readonly ITranslatorFactory _translatorFactory;
    private readonly IFileExchange _fileExchange;

    public VdmaCatalogModel(
        ILocalization localization,
        IVdma vdma,
        IVdmaCollection vdmaCollection,
        ITranslatorFactory translatorFactory,
        IFileExchange fileExchange)
    {
        _localization = localization;
        _vdma = vdma;
        _vdmaCollection = vdmaCollection;
        _translatorFactory = translatorFactory;
        _fileExchange = fileExchange;
    }

    public string AdditionalInfoUrl => _vdma.Info.Url;

    public string DbFileName => _vdma.Info.DbFileName;

    public bool IsBuiltIn => _vdma.IsBuiltIn;

    public IEnumerable<UseCase> UseCases => _vdma.UseCases;

    public string Description()
    {
        // The description is a translated text filled with the data set's version.
        return _translatorFactory.ForText("SafetyEvaluation.VdmaDescription", _vdma.Info.Version).Text;
    }

    public string ProgramText(string id)
    {
        return _localization.GetText(id);
    }

    public void RemoveVdma()
    {
        // Both the sanitized and the broken database file are removed from user storage before
        // anything else happens.
        _fileExchange.RemoveFromUserStorage(_vdma.Info.SanitizedDbFileName);
        _fileExchange.RemoveFromUserStorage(_vdma.Info.BrokenDbFileName);
        // Reload runs only after both removals, so it sees storage without these two files.
        _vdmaCollection.Reload();
    }

    public string VdmaText(string id, CultureInfo culture)
    {
        return _vdma.LocalizeText(id, culture);
    }
}
