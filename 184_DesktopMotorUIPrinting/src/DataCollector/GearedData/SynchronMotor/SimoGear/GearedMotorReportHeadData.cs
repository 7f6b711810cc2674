/*
 * Collects the head section of a geared motor printout: a type description, an article number
 * table and article rows with an icon. The article collectors work from the injected device, and
 * from the axis and FormatHelper supplied through the GearedMotorDataInitializer base constructor.
 * Both return null when no device was given. The motor article number is read once per collector
 * through AbstractMotorOrDriveSystemDataCollector using FormatHelper's current culture. It feeds
 * both the number table and the single article row.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear
{
    public class GearedMotorReportHeadData : GearedMotorDataInitializer, IReportHeadData
    {
        /// <summary>
        /// May be null, since the constructor stores it unchecked; the article collectors and
        /// GetArticleDataRows then return null.
        /// </summary>
        private IReadOnlyDevice Device { get; }
        private ISS_GetImageId GetImageId { get; }
        private ISizerGlobalization SizerGlobalization { get; }
        private IGearedArticleDescription _gearedArticleDescription { get; }
        /// <summary>
        /// Takes a factory for the image object and a number, and returns the rendered bytes used
        /// as a row icon.
        /// </summary>
        private Func<Func<object>, double, byte[]> RenderToByteArray { get; }

        /// <summary>
        /// Returns fixed translated text, with the description always set to the "not available"
        /// entry; a NullReferenceException while building it, such as from a null FormatHelper,
        /// yields null.
        /// </summary>
        public TypeDescriptionData CollectTypeDescription()
        {
            try
            {
                var data = new TypeDescriptionData
                {
                    HeaderText = $"{FormatHelper.GetTranslatedText("ID_Printing_TypeDescription")}:",
                    TypeDescription = FormatHelper.GetTranslatedText("ID_Product_Not_Available"),
                };

                return data;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        public TableData CollectArticleNumbers()
        {
            if (Device == null)
            {
                return null;
            }
            var motorData = new TableData()
            {
                HeaderText = $"{FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers")}:",
                DataDictionary = new Dictionary<string, string>(2)
            };

            // The table holds only this one entry under the literal key "<motor>"; the capacity of
            // 2 only presizes the dictionary.
            motorData.DataDictionary.Add($"<motor>", AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture()));

            return motorData;
        }

        public DataRowList<ArticleData> CollectArticleData()
        {
            if (Device == null)
            {
                return null;
            }

            // GetArticleDataRows returns null only for a null device, which the guard above
            // already excludes, so this is a list, possibly empty.
            var motorsRowData = new DataRowList<ArticleData>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription"),
                DataRows = GetArticleDataRows(),
            };

            return motorsRowData;
        }

        private List<ArticleData> GetArticleDataRows()
        {
            if (Device == null)
            {
                return null;
            }

            var list = new List<ArticleData>();

            // A null axis passes a null product to GetArticleImageId instead of throwing here.
            string motorImageId = ArticleImageProvider.GetArticleImageId(Axis?.GetProduct(ProductType.Motor), GetImageId, "Motor");

            string articleNumber = AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture());

            // A row is added only when an article number was found; otherwise the list stays empty
            // rather than null.
            if (!string.IsNullOrEmpty(articleNumber))
            {
                var data = new ArticleData
                {
                    ArticleNumber = articleNumber,
                    Description = _gearedArticleDescription.GetArticleDescription(Axis),
                    Icon = RenderToByteArray(() => FormatHelper.GetImage(motorImageId), 96),
                };
                list.Add(data);
            }

            return list;
        }

        /// <summary>
        /// Shared services go to the base class; the remaining five are kept here without null
        /// checks.
        /// </summary>
        public GearedMotorReportHeadData(IGearedArticleDescription gearedArticleDescription, ISizerGlobalization sizerGlobalization, Func<Func<object>, double, byte[]> renderToByteArray,
            IReadOnlyDevice device, ISS_GetImageId getImageId,
            IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService,
            IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IFormatHelper formatHelper,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging logger, IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
            Motor.Infrastructure.Adapter.Interfaces.IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(detailsService, configResultsProviderFactory, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
        {
            RenderToByteArray = renderToByteArray;
            GetImageId = getImageId;
            SizerGlobalization = sizerGlobalization;
            Device = device;
            _gearedArticleDescription = gearedArticleDescription;
        }
    }
}
