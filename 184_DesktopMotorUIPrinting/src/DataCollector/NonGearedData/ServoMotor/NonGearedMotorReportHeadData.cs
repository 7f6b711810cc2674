/*
 * Supplies report-head data for a non-geared motor printout: a type-description header, an
 * article-number table and article rows with an icon. The type description is fixed "not
 * available" text. Article numbers come from the injected device. The icon is found by looking up
 * an image id for the axis's motor product, and the image is rendered to bytes through an injected
 * delegate. The article methods return null when no device is present, and otherwise read the same
 * device, axis and format helper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Printing.DataCollector.NonGearedData.ServoMotor
{
    public class NonGearedMotorReportHeadData : NonGearedMotorDataInitializer, IReportHeadData
    {
        private IReadOnlyDevice Device { get; }
        private ISS_GetImageId GetImageId { get; }
        private ISizerGlobalization SizerGlobalization { get; }
        private IArticleDescription ArticleDescription { get; }
        /// <summary>
        /// Takes a factory for the object to render and a double (96 is passed below), and returns
        /// bytes. Because a factory is passed, the image is fetched only inside the delegate.
        /// </summary>
        private Func<Func<object>, double, byte[]> RenderToByteArray { get; }
        
        public NonGearedMotorReportHeadData(IServiceBase<GetMotorDetailsInput,GetMotorDetailsResult> getMotorDetails,
                                              IArticleDescription articleDescription,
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
            : base(getMotorDetails, configResultsProviderFactory, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
        {
            RenderToByteArray = renderToByteArray;
            GetImageId = getImageId;
            SizerGlobalization = sizerGlobalization;
            Device = device;
            ArticleDescription = articleDescription;
        }

        /// <summary>
        /// Header and description are both fixed translated texts; a NullReferenceException raised
        /// while building them is turned into a null result.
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
        /// The dictionary has capacity 2 but receives one entry, keyed "&lt;motor&gt;", holding the
        /// formatted motor article number.
        /// </summary>
        public TableData CollectArticleNumbers()
        {
            if (Device is null)
                return null;
            var tableData = new TableData();
            tableData.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":";
            tableData.DataDictionary = new Dictionary<string, string>(2);
            tableData.DataDictionary.Add("<motor>", AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture()));
            return tableData;
        }
        
        /// <summary>
        /// Reuses the type-description text id as the header for the article rows.
        /// </summary>
        public DataRowList<ArticleData> CollectArticleData()
        {
            if (Device is null)
                return null;
            var data = new DataRowList<ArticleData>();
            data.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription");
            data.DataRows = GetArticleDataRows()!;
            return data;
        }
        
        /// <summary>
        /// Produces at most one row, for the motor. The list stays empty when the article number is
        /// null or empty.
        /// </summary>
        private List<ArticleData> GetArticleDataRows()
        {
            if (Device is null)
                return null!;
            List<ArticleData> result = new List<ArticleData>();
            // The image id is looked up before the article number check; with a null Axis, a null
            // product is passed to the image provider.
            string motorImageId = ArticleImageProvider.GetArticleImageId(Axis?.GetProduct(ProductType.Motor), GetImageId, "Motor");
            string motorArticleNumber = AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture());
            if (!string.IsNullOrEmpty(motorArticleNumber))
            {
                // Icon is built from a lambda, so FormatHelper.GetImage runs inside
                // RenderToByteArray with 96 as its second argument.
                ArticleData articleData = new ArticleData() { ArticleNumber = motorArticleNumber, Description = ArticleDescription.GetArticleDescription(Axis), 
                    Icon = RenderToByteArray(() => FormatHelper.GetImage(motorImageId), 96d)
                };
                result.Add(articleData);
            }
            return result;
        }
    }
}
