/*
 * Builds the head section of a geared synchronous motor report: a type-description block, an
 * article-number table and an article list with icon. Shared state (FormatHelper, Axis) comes from
 * GearedMotorDataInitializer. The device, image lookup, description and render function are kept
 * from constructor arguments. Every collector that needs the device returns null when it is
 * absent, and the article number comes from AbstractMotorOrDriveSystemDataCollector in both the
 * table and the list.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Helpers;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Printing.DataCollector;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.PlanetaryGear
{
    public class GearedMotorReportHeadData(IServiceBase<GetGearedMotorDetailsInput,GetGearedMotorDetailsResult> detailsService,
        IGearedArticleDescription gearedArticleDescription,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger,
        IReadOnlyAxis axis,
        ISS_GetImageId getImageId,
        ISizerGlobalization sizerGlobalization,
        Func<Func<object>, double, byte[]> renderToByteArray,
        IReadOnlyDevice device,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) 
        : GearedMotorDataInitializer(detailsService, configResultsProviderFactory, loadDataProviderFactory,
            formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory), IReportHeadData
    {
        /// <summary>
        /// Get-only and set once in construction, so a non-null check on it holds for the rest of a
        /// call.
        /// </summary>
        private IReadOnlyDevice Device { get; } = device;
        private ISS_GetImageId GetImageId { get; } = getImageId;
        private ISizerGlobalization SizerGlobalization { get; } = sizerGlobalization;
        private readonly IGearedArticleDescription _gearedArticleDescription = gearedArticleDescription;
        /// <summary>
        /// Takes a deferred image factory and a number, and returns bytes; used only for the
        /// article icon.
        /// </summary>
        private Func<Func<object>, double, byte[]> RenderToByteArray { get; } = renderToByteArray;

        // Type description (not available for geared motors)
        public TypeDescriptionData? CollectTypeDescription()
        {
            // The text is fixed rather than read from the device, so this block never depends on
            // Device or Axis.
            try
            {
                var typeDescriptionData  = new TypeDescriptionData
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
                    TypeDescription = FormatHelper.GetTranslatedText("ID_Product_Not_Available")
                };

                return typeDescriptionData;
            }
            catch (NullReferenceException)
            {
                // Any null dereference while building the texts yields null instead of an
                // exception reaching the report.
                return null;
            }
        }

        // Collects the article number of the motor
        public TableData? CollectArticleNumbers()
        {
            if (Device is null)
            {
                return null;
            }

            // The capacity of 2 only presizes the dictionary; a single "<motor>" entry is added.
            var tableData  = new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":",
                DataDictionary = new Dictionary<string, string>(2)
            };

            // The article number is formatted with the format helper's current culture.
            var motorArticleNumber = AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device,
                FormatHelper, FormatHelper.GetCurrentCulture());

            tableData.DataDictionary.Add("<motor>", motorArticleNumber);
            return tableData;
        }

        public DataRowList<ArticleData>? CollectArticleData()
        {
            if (Device is null)
            {
                return null;
            }
            // Device is checked here and cannot change, so GetArticleDataRows returns a list,
            // possibly empty, rather than null.
            var articleList = new DataRowList<ArticleData>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription"),
                DataRows = GetArticleDataRows()
             };
            return articleList;
        }

        private List<ArticleData>? GetArticleDataRows()
        {
            if (Device is null)
            {
                return null;
            }
            var articleData = new List<ArticleData>();
            // The image id is resolved before the article number check. When Axis is null, a null
            // product is passed on.
            string motorImageId = ArticleImageProvider.GetArticleImageId(Axis?.GetProduct(ProductType.Motor), GetImageId, "Motor");
            var motorArticleNumber = AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device,
                FormatHelper, FormatHelper.GetCurrentCulture());
            // With a null or empty article number, no row is added and an empty list is returned.
            if (!string.IsNullOrEmpty(motorArticleNumber))
            {
                var article = new ArticleData()
                {
                    ArticleNumber = motorArticleNumber,
                    Description = _gearedArticleDescription.GetArticleDescription(Axis),
                    Icon = RenderToByteArray(() => FormatHelper.GetImage(motorImageId), 96)
                };
                articleData.Add(article);
            }
            return articleData;
        }
    }
}
