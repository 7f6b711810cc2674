/*
 * Supplies the report-head sections for a motor with an adapter and gearbox: a type-description
 * header, an article-number table and a list of article rows with icons. Article numbers are
 * formatted from the injected device through AbstractMotorOrDriveSystemDataCollector, using
 * FormatHelper's current culture. Image ids come from the base-class Axis motor product, and
 * descriptions come from the two article-description helpers. Icons are produced by the injected
 * render function. The constructor forwards the shared arguments to GearedMotorDataInitializer and
 * keeps the rest here. The article table and article-row methods return null when Device is null.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Cyravex.Plugin;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Motor.Infrastructure.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices;
using Desktop.Motor.UI.Backend.Helpers;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.AdapterGeared.ServoMotor.AdapterSimoGear
{
    /// <summary>
    /// for the report head print for adapter with gearbox
    /// </summary>
    public class GearedMotorReportHeadData : GearedMotorDataInitializer, IReportHeadData, IDataInitialize
    {
        private IReadOnlyDevice Device { get; }
        private ISS_GetImageId GetImageId { get; }
        private ISizerGlobalization SizerGlobalization { get; }
        /// <summary>
        /// Supplies the description of the adapter-with-gearbox article row.
        /// </summary>
        private IAdapterAndGearBoxArticleDescription AndGearBoxArticleDescription { get; }
        /// <summary>
        /// Supplies the description of the motor article row.
        /// </summary>
        private INonGearedArticleDescription MotorPartArticleDescription { get; }
        // arguments: func that gets an image result and converts it to a byte[], and an maximum edge-length in logical unit (96 px/inch)
        private Func<Func<object>, double, byte[]> RenderToByteArray { get; }

        /// <summary>
        /// Always reports the not-available text as the type description, whatever the device is. A
        /// NullReferenceException from either translation lookup, for example with a null
        /// FormatHelper, yields null instead of a section.
        /// </summary>
        public TypeDescriptionData CollectTypeDescription()
        {
            try
            {
                return new TypeDescriptionData()
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
                    TypeDescription = FormatHelper.GetTranslatedText("ID_Product_Not_Available"),
                };
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a single-entry table; the key is a placeholder shown as the prefix in the left
        /// column, and the value is the motor article number.
        /// </summary>
        public TableData CollectArticleNumbers()
        {
            // Without a device there is no article number to show, so the section is left out.
            if (Device == null)
                return null;

            return new TableData()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":",
                DataDictionary = new System.Collections.Generic.Dictionary<string, string>(2)
                {
                    {
                        "<motor>", // pre fix part of article number that is shown in the left column
                        AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture())
                    },
                }
            };
        }

        /// <summary>
        /// The header reuses the type-description text id, while the rows carry the article
        /// numbers, descriptions and icons.
        /// </summary>
        public DataRowList<ArticleData> CollectArticleData()
        {
            if (Device == null)
            {
                return null;
            }

            return new DataRowList<ArticleData>()
            {
                // local header text in data row list of article datas
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription"),

                // content of local header
                DataRows = GetArticleDataRows() // only one motor
            };
        }

        /// <summary>
        /// Row order is fixed: the motor row comes first, then the adapter row, and the printout
        /// follows this order.
        /// </summary>
        private System.Collections.Generic.List<ArticleData> GetArticleDataRows()
        {
            if (Device == null)
                return null;
            var dataRows = new System.Collections.Generic.List<ArticleData>();

            var articleDataRow = GetArticleDataForMotor();
            // The motor row drops out when its article number is empty, so the list may hold only
            // the adapter row.
            if (articleDataRow != null)
                dataRows.Add(articleDataRow);

            var execArticleDataRow = GetArticleDataForAdapter();
            if (execArticleDataRow != null)
                dataRows.Add(execArticleDataRow);

            return dataRows;
        }

        private ArticleData GetArticleDataForMotor()
        {
            // With a null Axis the null-conditional passes a null product to the image lookup
            // instead of throwing here.
            string motorImageId = ArticleImageProvider.GetArticleImageId(
                Axis?.GetProduct(ProductType.Motor),
                GetImageId,
                "Motor");

            string motorArticleNumber = AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(
                Device,
                FormatHelper,
                FormatHelper.GetCurrentCulture()
            );

            // An empty or null article number means no motor row; an icon is only rendered when
            // the row is kept.
            if (!string.IsNullOrEmpty(motorArticleNumber))
            {
                return new ArticleData
                {
                    ArticleNumber = motorArticleNumber,
                    Description = MotorPartArticleDescription.GetArticleDescription(Axis),
                    Icon = RenderToByteArray(() => FormatHelper.GetImage(motorImageId), 96)
                };
            }
            return null;
        }

        /// <summary>
        /// Unlike the motor row, this row is built even if the adapter-gearbox article number comes
        /// back empty.
        /// </summary>
        private ArticleData GetArticleDataForAdapter()
        {
            // adapter with gearbox
            string imageId = ArticleImageProvider.GetArticleImageIdForAdapterGearedMotor(
                Axis?.GetProduct(ProductType.Motor),
                GetImageId,
                "AdapterGearbox");

            // Both rows pass 96 to the render function, so motor and adapter icons share the same
            // size bound. GetImage runs only when the render function calls the lambda.
            return new ArticleData
            {
                ArticleNumber = AbstractMotorOrDriveSystemDataCollector.GetAdapterGearboxArticleNumber(
                    Device,
                    FormatHelper,
                    FormatHelper.GetCurrentCulture()
                ),
                Description = AndGearBoxArticleDescription.GetArticleDescription(Axis),
                Icon = RenderToByteArray(() => FormatHelper.GetImage(imageId), 96)
            };
        }

        /// <summary>Constructor for GearedMotorReportHeadData.</summary>
        public GearedMotorReportHeadData(IConfigurationResultsProviderFactory configResultsProviderFactory,
                                          INonGearedArticleDescription nonGearedArticleDescription,
                                          IAdapterAndGearBoxArticleDescription andGearBoxArticleDescription,
                                          ISizerGlobalization sizerGlobalization,
                                          Func<Func<object>, double, byte[]> renderToByteArray,
                                          IReadOnlyDevice device,
                                          ISS_GetImageId getImageId,
                                          IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> detailsService,
                                          ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
                                          IFormatHelper formatHelper,
                                          ISizerLogging logger,
                                          IReadOnlyAxis axis,
                                          IConfigInputBuilderFactory configInputBuilderFactory,
                                          IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(configResultsProviderFactory, detailsService, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
        {
            MotorPartArticleDescription = nonGearedArticleDescription;
            AndGearBoxArticleDescription = andGearBoxArticleDescription;
            RenderToByteArray = renderToByteArray;
            GetImageId = getImageId;
            SizerGlobalization = sizerGlobalization;
            // Every collect method checks Device before reading from it, so a null device here
            // leaves those sections empty instead of failing.
            Device = device;
        }
    }
}
