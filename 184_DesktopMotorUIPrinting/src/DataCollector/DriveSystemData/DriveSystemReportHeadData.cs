/*
 * Collects the report header for a drive system: a placeholder type description, a dictionary of
 * motor and converter article numbers, and article rows with order number, description and
 * rendered icon. Articles are found through the device's containers by taking the first container
 * typed "Motor" or "Inverter" and the first matching article in it. Descriptions come from the
 * drive-system and frequency-converter order-list helpers, using the injected services, database
 * adapter and globalization. Icons come from the injected render function. The article-number and
 * article-data collectors return null when no device was supplied.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Motor.UI.Backend.Helpers;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Cyravex.Plugin;
using Article = Cyravex.Plugin.IReadOnlyArticle;

namespace Desktop.Motor.UI.Printing.DataCollector.DriveSystemData
{
    internal class DriveSystemReportHeadData : DriveSystemDataInitializer, IReportHeadData
    {
        /// <summary>
        /// Checked for null by both article collectors before any container lookup.
        /// </summary>
        private IReadOnlyDevice Device { get; }
        private IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult> GetDriveSystemDataForOrderList { get; }
        private ISS_GetFreqConvData4OrderList GetFreqConvData4OrderList { get; }
        private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }
        private ISS_GetImageId GetImageId { get; }
        private ISizerGlobalization SizerGlobalization { get; }
        /// <summary>
        /// Turns a lazily supplied image object into bytes; both article-data builders pass 96 as
        /// the second argument.
        /// </summary>
        private Func<Func<object?>, double, byte[]> RenderToByteArray { get; }
        public DriveSystemReportHeadData(IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> detailsService,
            IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
            IDriveSystemBrakingResistorFactory brakingResistorFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IAxisDataForMotorFactory axisDataForMotorFactory,
            IFormatHelper formatHelper,
            ISizerLogging logger,
            IReadOnlyAxis axis,
            Func<Func<object?>, double, byte[]> renderToByteArray,
            IReadOnlyDevice device,
            IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult> getDriveSystemDataForOrderList,
            ISS_GetFreqConvData4OrderList getFreqConvData4OrderList,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            ISS_GetImageId getImageId,
            ISizerGlobalization sizerGlobalization,
            IConfigInputBuilderFactory configInputBuilderFactory)
            : base(detailsService, brakingResistorFactory, converterDataProviderForDriveSystemFactory, configResultsProviderFactory, loadDataProviderFactory,
                axisDataForMotorFactory, formatHelper, logger, axis, configInputBuilderFactory)
        {
            // Only the order-list, image, globalization, device and rendering dependencies are
            // kept here; the rest go to the DriveSystemDataInitializer base.
            RenderToByteArray = renderToByteArray;
            GetDriveSystemDataForOrderList = getDriveSystemDataForOrderList;
            GetFreqConvData4OrderList = getFreqConvData4OrderList;
            DbAdapterForFreqConv = dbAdapterForFreqConv;
            GetImageId = getImageId;
            SizerGlobalization = sizerGlobalization;
            Device = device;
        }

        /// <summary>
        /// Always reports the product as not available under the translated type-description
        /// heading. A NullReferenceException raised while building the headings yields null instead
        /// of propagating.
        /// </summary>
        public TypeDescriptionData? CollectTypeDescription()
        {
            try
            {
                return new TypeDescriptionData
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
                    TypeDescription = FormatHelper.GetTranslatedText("ID_Product_Not_Available")
                };
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        public TableData? CollectArticleNumbers()
        {
            if (Device == null)
            {
                return null;
            }

            // A capacity of 2 matches the at most two entries: the motor number is always added,
            // and the converter number only when one is found.
            var result = new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":",
                DataDictionary = new Dictionary<string, string>(2)
            };

            // The motor number comes from a shared static helper and is formatted with the current
            // culture.
            result.DataDictionary.Add("<motor>", AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture()));

            // The converter lookup yields an empty string for a null device, a failed container
            // enumeration or an article without an order number, so the key is added only for an
            // actual number.
            var driveSystemConverterArticleNumber = GetDriveSystemConverterArticleNumber(Device, ArticleType.Motor);
            if (!string.IsNullOrEmpty(driveSystemConverterArticleNumber))
            {
                result.DataDictionary.Add("<converter>", driveSystemConverterArticleNumber);
            }

            return result;
        }

        /// <summary>
        /// Unlike the other collectors, this heading reuses the type-description key without a
        /// trailing colon.
        /// </summary>
        public DataRowList<ArticleData>? CollectArticleData()
        {
            if (Device == null)
            {
                return null;
            }

            // GetArticleDataRows repeats the Device check, so here it returns a list, which is
            // empty when neither article is found.
            var result = new DataRowList<ArticleData>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription"),
                DataRows = GetArticleDataRows()
            };

            return result;
        }

        private List<ArticleData>? GetArticleDataRows()
        {
            if (Device == null)
            {
                return null;
            }

            var dataRows = new List<ArticleData>();

            // The motor row is added before the converter row, and either one is skipped when its
            // article is missing.
            var driveSystemMotorArticle = GetDriveSystemMotorArticle();
            if (driveSystemMotorArticle != null)
            {
                // The image id is resolved from the axis's rotary-motor product with the "Motor"
                // key; a null Axis passes a null product to the image provider.
                var motorImageId = ArticleImageProvider.GetArticleImageId(Axis?.GetProduct(ProductType.RotaryMotor), GetImageId, "Motor");
                var driveSystemMotorArticleData = CreateDriveSystemMotorArticleData(driveSystemMotorArticle, Axis, motorImageId);
                dataRows.Add(driveSystemMotorArticleData);
            }

            var driveSystemConverterArticle = GetDriveSystemConverterArticle();
            if (driveSystemConverterArticle != null)
            {
                // Uses the same product lookup as the motor row but the "Inverter" key for the
                // image id.
                var converterImageId = ArticleImageProvider.GetArticleImageId(Axis?.GetProduct(ProductType.RotaryMotor), GetImageId, "Inverter");
                var driveSystemConverterArticleData = CreateDriveSystemConverterArticleData(driveSystemConverterArticle, converterImageId, FormatHelper.GetCurrentCulture());
                dataRows.Add(driveSystemConverterArticleData);
            }

            return dataRows;
        }

        /// <summary>
        /// Takes the first container typed "Motor" and, within it, the first article whose
        /// deserialized type is Motor, or returns null if there is no such container or article.
        /// Device must be non-null, which GetArticleDataRows ensures before calling.
        /// </summary>
        private Article? GetDriveSystemMotorArticle()
        {
            var container = Device.GetContainers().FirstOrDefault(x => x.ContainerType == "Motor");
            if (container == null)
            {
                return null;
            }

            return container.GetArticles().FirstOrDefault(x => ArticleSerializationHelper.GetArticleType(x) == ArticleType.Motor);
        }

        /// <summary>
        /// Applies the same search to the first "Inverter" container, with the same article-type
        /// filter.
        /// </summary>
        private Article? GetDriveSystemConverterArticle()
        {
            var container = Device.GetContainers().FirstOrDefault(x => x.ContainerType == "Inverter");
            if (container == null)
            {
                return null;
            }

            return container.GetArticles().FirstOrDefault(x => ArticleSerializationHelper.GetArticleType(x) == ArticleType.Motor);
        }

        /// <summary>
        /// A null article gives an empty order number, which is still passed to the description
        /// helper. The icon factory fetches the image by id only when the renderer invokes it.
        /// </summary>
        private ArticleData CreateDriveSystemMotorArticleData(Article article, IReadOnlyAxis? axisAdapter, string imageId)
        {
            var motorOrderNumber = article != null ? article.Mlfb : string.Empty;
            var motorOrderListArticleDescription = DriveSystemMotorOrderListHelper.GetArticleDescription(axisAdapter, ArticleType.Motor, GetDriveSystemDataForOrderList, motorOrderNumber, null, SizerGlobalization, Logging, false);
            var motorIcon = RenderToByteArray(() => FormatHelper.GetImage(imageId), 96);
            return new ArticleData
            {
                ArticleNumber = motorOrderNumber,
                Description = motorOrderListArticleDescription,
                Icon = motorIcon
            };
        }

        /// <summary>
        /// The converter description is resolved from the order number through the
        /// frequency-converter service and database adapter in the given culture. The icon is
        /// rendered the same way as the motor's.
        /// </summary>
        private ArticleData CreateDriveSystemConverterArticleData(Article article, string imageId, CultureInfo culture)
        {
            var converterOrderNumber = article != null ? article.Mlfb : string.Empty;
            var converterOrderListArticleDescription = FreqConvOrderListHelper.GetArticleDescription4FreqConvFromOrderNumber(converterOrderNumber, GetFreqConvData4OrderList,
                DbAdapterForFreqConv, SizerGlobalization, culture);
            var converterIcon = RenderToByteArray(() => FormatHelper.GetImage(imageId), 96);
            return new ArticleData
            {
                ArticleNumber = converterOrderNumber,
                Description = converterOrderListArticleDescription,
                Icon = converterIcon
            };
        }

        /// <summary>
        /// Reads the order number with separators from the restored articles of the first
        /// "Inverter" container that match the requested type. It returns an empty string for a
        /// null device, for an exception while enumerating containers, or when no article or order
        /// number is found. Exceptions from restoring the articles are not caught here.
        /// </summary>
        private string? GetDriveSystemConverterArticleNumber(IReadOnlyDevice device, ArticleType articleType)
        {
            string? result = "";
            if (device == null)
                return result;


            IReadOnlyArticleContainer? container;
            try
            {
                container = device.GetContainers().FirstOrDefault(x => x.ContainerType == "Inverter");
            }
            catch (Exception)
            {
                return result;
            }
            // FirstOrDefault gives null when no restored article has the requested type, and the
            // next check treats that like a missing order number.
            ArticleWithQuantity? article = ArticleSerializationHelper.RestoreArticlesInArticleContainer(container).FirstOrDefault(article => article.Type == articleType);
            if (string.IsNullOrEmpty(article?.OrderNumberWithSeparators))
                return String.Empty;


            result = article?.OrderNumberWithSeparators;

            return result;
        }
    }
}
