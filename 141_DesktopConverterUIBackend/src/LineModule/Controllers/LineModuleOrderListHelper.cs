/*
 * Builds the localized description text for a line-module article in an order list. The public
 * GetArticleDescription4LineModule picks a path by article type. Primary products are looked up in
 * the line-module database and described from series, rated power and, for combi modules,
 * motor-module currents. Additional products are resolved through the project's DC link and a
 * synchronous configuration request, whose secondary order numbers carry the text. All unit
 * conversion goes through one shared static unit-globalization instance.
 */
using System.Globalization;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using System.Linq;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
  public class LineModuleOrderListHelper
  {
    #region Fields

    /// <summary>
    /// Created once when the type is initialized and shared by every call; it turns a raw rating
    /// into a (value, unit) pair for a unit group.
    /// </summary>
    private static readonly IUnitGlobalization UnitGlobalization = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();

    #endregion

    #region Methods

    /// <summary>
    /// Gets the article  description.
    /// </summary>
    /// <param name="articleType">Type of the article.</param>
    /// <param name="project">The project.</param>
    /// <param name="article">The article.</param>
    /// <param name="articleOrderNumber">The article order number.</param>
    /// <param name="getConfiguration">The get configuration.</param>
    /// <param name="db">The database adapter for line modules.</param>
    public static string GetArticleDescription4LineModule(
      ArticleType articleType,
      IProject project,
      IReadOnlyArticle article,
      string articleOrderNumber,
      IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
      IDBAdapterForLineModules db,
      ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
      ISizerGlobalization sizerGlobalization,
      CultureInfo cultureInfo)
    {
      // Article types other than primary and additional products get an empty string.
      switch (articleType)
      {
        case ArticleType.PrimaryProduct:
          return GetArticleDescription4LineModule(articleOrderNumber, db, sizerGlobalization, cultureInfo);

        case ArticleType.AdditionalProduct:
          return GetArticleDescription4AdditionalProduct(project, article, articleOrderNumber, getConfiguration, lineModuleConfigInputBuilderFactory, cultureInfo);

        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Gets the article description 4 line module.
    /// </summary>
    /// <param name="articleOrderNumber">The article order number.</param>
    /// <param name="dbAdapterForLineModules">The database adapter for line modules.</param>
    /// <returns>
    /// The article description 4 line module.
    /// </returns>
    private static string GetArticleDescription4LineModule(
      string articleOrderNumber,
      IDBAdapterForLineModules dbAdapterForLineModules,
      ISizerGlobalization sizerGlobalization,
      CultureInfo cultureInfo)
    {
      // A null or empty order number yields null, not the empty string used for other article
      // types, so callers must handle both.
      if (string.IsNullOrEmpty(articleOrderNumber))
        return null;

      // The same RemoveHyphens normalization is applied in the additional-product path before
      // matching, so both paths compare against the same form of the number.
      string baseOrderNumber = ArticleWithQuantity.RemoveHyphens(articleOrderNumber);
      var moduleData = dbAdapterForLineModules.GetLineModuleByOrderNumber(baseOrderNumber);

      if (moduleData == null)
      {
        // An unknown order number still gives display text, the translated not-available message.
        return sizerGlobalization.GetTranslatedText("ID_Product_Not_Available", cultureInfo);
      }

      var powerInfo = new System.Text.StringBuilder();
      powerInfo.Append(sizerGlobalization.GetTranslatedText("ID_RatedPower", cultureInfo));
      (string value, string unit) = UnitGlobalization.ConvertValueToOptimalUnit(moduleData.ElectricalData.RatedPower, UnitGroupId.PowerLargeAppShortLN);
      var translatedPowerUnit = sizerGlobalization.GetTranslatedText(unit, cultureInfo);
      powerInfo.Append($" {value} {translatedPowerUnit}");

      if (moduleData is CombiProductData combiModuleData)
      {
        // The unit from motor module 1 is translated once and written after every current; for
        // modules 2 to 4 only the converted value is kept.
        var (valueCMI1, unitCurrent) = UnitGlobalization.ConvertValueToOptimalUnit(combiModuleData.CombiCombinationsData.CombiMotorModule1.RatedCurrent, UnitGroupId.Current);
        var valueCMI2 = UnitGlobalization.ConvertValueToOptimalUnit(combiModuleData.CombiCombinationsData.CombiMotorModule2.RatedCurrent, UnitGroupId.Current).value;
        var valueCMI3 = UnitGlobalization.ConvertValueToOptimalUnit(combiModuleData.CombiCombinationsData.CombiMotorModule3.RatedCurrent, UnitGroupId.Current).value;
        var translatedCurrentUnit = sizerGlobalization.GetTranslatedText(unitCurrent, cultureInfo);

        var currentInfo = new System.Text.StringBuilder();

        currentInfo.Append(sizerGlobalization.GetTranslatedText("Sizer_ID_LineModule_Combi_RatedCurrents", cultureInfo));
        currentInfo.Append($" {valueCMI1} {translatedCurrentUnit}");
        currentInfo.Append($" {valueCMI2} {translatedCurrentUnit}");
        currentInfo.Append($" {valueCMI3} {translatedCurrentUnit}");
        // Motor modules 1 to 3 are read without null checks, while module 4 is optional and
        // appended only when present.
        if (combiModuleData.CombiCombinationsData.CombiMotorModule4 != null)
        {
          var valueCMI4 = UnitGlobalization.ConvertValueToOptimalUnit(combiModuleData.CombiCombinationsData.CombiMotorModule4.RatedCurrent, UnitGroupId.Current).value;
          currentInfo.Append($" {valueCMI4} {translatedCurrentUnit}");
        }

        // Combi result: translated series and power-module label joined by a space, then the power
        // part and the current part, each after a comma and space.
        return
          new System.Text.StringBuilder()
            .Append($"{sizerGlobalization.GetTranslatedText(moduleData.GeneralData.Series, cultureInfo)} ")
            .Append($"{sizerGlobalization.GetTranslatedText("Sizer_ID_LineModule_Combi_PowerModule", cultureInfo)}, ")
            .Append($"{powerInfo.ToString()}, ")
            .Append($"{currentInfo.ToString()}").ToString();
      }
      else
      {
        // Non-combi result: translated series, series description and power part joined by comma
        // and space.
        return
          new System.Text.StringBuilder()
            .Append($"{sizerGlobalization.GetTranslatedText(moduleData.GeneralData.Series, cultureInfo)}, ")
            .Append($"{sizerGlobalization.GetTranslatedText(moduleData.GeneralData.SeriesDescription, cultureInfo)}, ")
            .Append(powerInfo.ToString()).ToString();
      }
    }

    /// <summary>
    /// Gets the article description for additional products
    /// </summary>
    /// <param name="project">The project.</param>
    /// <param name="article">The article.</param>
    /// <param name="articleOrderNumber">The article order number.</param>
    /// <param name="getConfiguration">The get configuration.</param>
    /// <returns>
    /// The article description for additional products.
    /// </returns>
    private static string GetArticleDescription4AdditionalProduct(IProject project, IReadOnlyArticle article, string articleOrderNumber, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, CultureInfo cultureInfo)
    {
      var deviceId = article.GetDevice().Id;
      IDCLink dcLink = project.GetDCLinkByDevice(deviceId);
      // Prefers the line module whose id equals the article's device id and otherwise falls back
      // to the first line module of the DC link; with none, the text is empty.
      var lineModule = dcLink.GetLineModuleById(deviceId) ?? dcLink.GetLineModules().FirstOrDefault();
      if (lineModule == null)
      {
        return string.Empty;
      }

      // The builder uses the resolved module's id, so the fallback module decides which
      // configuration is queried.
      IConfigInputBuilder lineModuleConfigInputBuilder = lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(lineModule.Id, null, cultureInfo);
      string orderNumber = ArticleWithQuantity.RemoveHyphens(articleOrderNumber);

      GetConfigurationInput? _configInput = new GetConfigurationInput(lineModuleConfigInputBuilder, Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.ConfigurationUseCase.Other);
      // A null service or null response leaves the result null, and the check below turns that, a
      // missing status or any state other than Ok into an empty string.
      IConfiguration? getConfigurationResult = getConfiguration?.RequestSync(_configInput)?.Configuration;
      if (getConfigurationResult is null or { ResultStatus: null or { State: not ResultState.Ok } })
      {
        return string.Empty;
      }

      // string.Equals matches the normalized number ordinally and case-sensitively; null comes
      // back when the lists are missing or no entry matches.
      return getConfigurationResult?.OrderNumbers?.SecondaryOrderNumbers?.FirstOrDefault(o => o.OrderNumber.Equals(orderNumber))?.ArticleText;
    }

    #endregion
  }
}
