/*
 * Supplies the report-head data for a linear motor: a type description, an article-number table
 * and article rows with a description and a rendered icon. Both article methods depend on the
 * optional Device and return null when it is absent. Image rendering is handed to the injected
 * RenderToByteArray function. It receives a callback that produces the image object, together with
 * a 96.0 value.
 */
using System;
using System.Drawing;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.LinearMotor;

public class LinearMotorReportHeadData : LinearMotorDataInitializer, IReportHeadData
{
    private IReadOnlyDevice? Device { get; }
    private ISS_GetImageId GetImageId { get; }
    private ISizerGlobalization SizerGlobalization { get; }
    private ILinearMotorArticleDescription ArticleDescription { get; }
    /// <summary>
    /// The image is passed in as a callback, so FormatHelper.GetImage is not called before this
    /// function itself runs.
    /// </summary>
    private Func<Func<object>, double, byte[]> RenderToByteArray { get; }

    public LinearMotorReportHeadData(
        IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> detailsService,
        ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
        IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>
            getDefaultFactorsForSimpleSelection,
        ILinearMotorArticleDescription articleDescription,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger,
        IReadOnlyAxis axis,
        ISS_GetImageId getImageId,
        ISizerGlobalization sizerGlobalization,
        Func<Func<object>, double, byte[]> renderToByteArray,
        IReadOnlyDevice? device,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(detailsService, loadProviderFactory, getDefaultFactorsForSimpleSelection, configResultsProviderFactory,
            auxiliaryInterfacesFactory, formatHelper, logger, axis, configInputBuilderFactory)
    {
        RenderToByteArray = renderToByteArray;
        GetImageId = getImageId;
        SizerGlobalization = sizerGlobalization;
        Device = device;
        ArticleDescription = articleDescription;
    }

    /// <summary>
    /// Returns the translated "product not available" text under a header ending in a colon. A
    /// NullReferenceException while building it yields null instead.
    /// </summary>
    public TypeDescriptionData? CollectTypeDescription()
    {
        try
        {
            var result = new TypeDescriptionData { HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":" };
            result.TypeDescription = FormatHelper.GetTranslatedText("ID_Product_Not_Available");
            return result;
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    public TableData? CollectArticleNumbers()
    {
        // Without a device there is no article number to read, so the whole table is omitted.
        if (Device == null) return null;
        var data = new TableData { HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":" };
        // The dictionary receives a single entry, keyed "<motor>", that holds the motor's article
        // number.
        data.DataDictionary = new System.Collections.Generic.Dictionary<string, string>(2);
        data.DataDictionary.Add("<motor>", AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture()));
        return data;
    }

    public DataRowList<ArticleData>? CollectArticleData()
    {
        if (Device == null) return null;
        // The header reuses the type-description text, without the trailing colon added in the
        // other two methods.
        var result = new DataRowList<ArticleData> { HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") };
        result.DataRows = GetArticleDataRows();
        return result;
    }

    private System.Collections.Generic.List<ArticleData> GetArticleDataRows()
    {
        // The device check is repeated so that this helper returns an empty list, not null,
        // whenever no device is present.
        if (Device == null)
            return new System.Collections.Generic.List<ArticleData>();

        var result = new System.Collections.Generic.List<ArticleData>();
        // The image id is looked up from the axis's motor product with the "Motor" key before the
        // article number is read.
        var motorImageId = ArticleImageProvider.GetArticleImageId(Axis?.GetProduct(ProductType.Motor), GetImageId, "Motor");

        var number = AbstractMotorOrDriveSystemDataCollector.GetMotorArticleNumber(Device, FormatHelper, FormatHelper.GetCurrentCulture());
        // A null or empty article number adds no row, so the list then has zero entries; otherwise
        // it has exactly one.
        if (!string.IsNullOrEmpty(number))
        {
            // The description comes from the injected article-description service for the axis.
            // The icon is rendered by passing a callback for the image id and 96.0 to
            // RenderToByteArray.
            var articleData = new ArticleData
            {
                ArticleNumber = number,
                Description = ArticleDescription.GetArticleDescription(Axis),
                Icon = RenderToByteArray(() => FormatHelper.GetImage(motorImageId), 96.0),
            };
            result.Add(articleData);
        }

        return result;
    }
}
