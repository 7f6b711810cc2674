/*
 * Routes user-selection list elements to article-row handling based on the name of the list that
 * owns them. Six fixed name sets sort lists into three kinds: plain article rows (code reader and
 * RFID), ordered article rows (code reader, RFID and shared), and foreign article rows.
 * InitializeListElement uses this split to add the matching options to a new element.
 * CreateNewListElementViewModel repeats the same checks in the same order to pick the view model,
 * so the options and the view model match. A list name outside every set throws
 * IdentConfiguratorException on both paths. The Clear overrides reset options, but give a few
 * named options a fixed default instead of an empty value.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Controls;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common;

internal class CommonModelInitializer : ModelInitializer
{
    private readonly IProductService _productService;
    /// <summary>
    /// Lists whose elements are plain article rows with an article number and a count; IsArticleRow
    /// checks this set together with _rfidArticleRows.
    /// </summary>
    private readonly ISet<string> _codeReaderArticleRows = new HashSet<string>
    {
        "CableRows",
        "PowerSupplyRows",
        "WebInterfaceCableRows",
        "DiDoCableRows",
        "GeneralAccessoryRows"
    };

    /// <summary>
    /// Code-reader lists whose elements carry an article number and an ordered flag;
    /// IsOrderedArticleRow checks this set along with the RFID and common ordered sets.
    /// </summary>
    private readonly ISet<string> _codeReaderOrderedArticleRows = new HashSet<string>
    {
        "SoftwareTextRows",
        "SoftwareVerificationRows",
        "SoftwarePatternRows",
        "MountingRows",
        "LensAccessoryRows",
        "SpecialLensAccessoryRows"
    };

    /// <summary>
    /// Ordered-row lists shared by both product lines, checked last in IsOrderedArticleRow.
    /// </summary>
    private readonly ISet<string> _commonOrderedArticleRows = new HashSet<string>
    {
        "CommunicationModuleAccessoryRows",
        "CableAccessorys",
        "OrderedPlugRows"
    };

    /// <summary>
    /// Lists whose elements describe foreign articles by text, description and image ids instead of
    /// an article number; this is the only set for that kind of row.
    /// </summary>
    private readonly ISet<string> _commonForeignArticleRows = new HashSet<string>
    {
        "ForeignPlugRows",
        "ForeignUnassembledCableRows",
        "ForeignPreassembledCableRows",
        "ForeignCableAccessoryRows",
        "ForeignExtensionCableRows"
    };

    // RFID Lists
    private readonly ISet<string> _rfidArticleRows = new HashSet<string>
    {
        "TransponderAccessoryRows"
    };

    /// <summary>
    /// RFID lists handled like the code-reader ordered rows, with an article number and an ordered
    /// flag.
    /// </summary>
    private readonly ISet<string> _rfidOrderedArticleRows = new HashSet<string>
    {
        "ReaderAccessoryRows",
        "ExtensionUnit",
        "AntennaAccessoryRows",
        "HandheldReaderHeadModulesRows",
        "HandheldReaderAccessoryRows"
    };

    public CommonModelInitializer(IProductService productService)
    {
        _productService = productService;
    }

    protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
    {
        option.ClearValue();
    }

    protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
    {
        switch (option.Name)
        {
            // ArticleCount resets to zero rather than to no value; zero is the lower bound of the
            // 0 to 10000 range set in InitializeArticleRow.
            case "ArticleCount":
                option.Value = 0;
                break;
            default:
                option.ClearValue();
                break;
        }
    }

    protected override void ClearOptionalString(UserSelectionConfiguratorOptionalString option)
    {
        // Reset data point value that is not visible to the user when resetting.
        switch (option.Name)
        {
            case "SelectedDataPoint":
                // The reset value is the string form of a DataPoint at (100, 100), not an empty
                // value.
                option.Value = new DataPoint(100, 100).ToString();
                break;
            // Each code quality option falls back to a fixed localization key, so it still holds a
            // selection after a reset.
            case "CodeQualityDmc":
                option.Value = "CodeReaderConfigurator.System.Quality.DmcMedium";
                break;
            case "CodeQualityBarcode":
                option.Value = "CodeReaderConfigurator.System.Quality.BarcodeMedium";
                break;
            case "CodeQualityText":
                option.Value = "CodeReaderConfigurator.System.Quality.TextGood";
                break;
            case "CodeQualityVerification":
                option.Value = "CodeReaderConfigurator.System.Quality.VerificationDmc";
                break;
            default:
                option.ClearValue();
                break;
        }
    }

    public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorListElement listElementModel)
    {
        // The owning list's name decides the view model, using the same checks and order as
        // InitializeListElement.
        var parentName = core.GetParentList(listElementModel).Name;
        if (IsArticleRow(parentName))
        {
            return new ArticleRowViewModel(core, listElementModel, _productService);
        }

        if (IsOrderedArticleRow(parentName))
        {
            return new OrderedArticleRowViewModel(core, listElementModel, _productService);
        }

        if (_commonForeignArticleRows.Contains(parentName))
        {
            // Foreign rows are the only kind built without the product service.
            return new ForeignArticleRowViewModel(core, listElementModel);
        }

        throw new IdentConfiguratorException("Tried to create ViewModel for unknown list type.");
    }

    public void InitializeArticleRow(IGraph model, UserSelectionConfiguratorListElement element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ArticleMlfb", element, this);
        // The count option is bounded to 0 through 10000.
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "ArticleCount", element, this, 0, 10000);
    }

    private void InitializeForeignArticleRow(IGraph model, UserSelectionConfiguratorListElement element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ForeignArticleTextId", element, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ForeignArticleDescriptionId", element,
            this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ForeignArticleImageId", element, this);
    }

    public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list,
        UserSelectionConfiguratorListElement element)
    {
        // The first matching kind wins, so a name placed in two sets would be treated as a plain
        // article row.
        var parentName = list.Name;
        if (IsArticleRow(parentName))
        {
            InitializeArticleRow(model, element);
            return;
        }

        if (IsOrderedArticleRow(parentName))
        {
            InitializeOrderedArticleRow(model, element);
            return;
        }

        if (_commonForeignArticleRows.Contains(parentName))
        {
            InitializeForeignArticleRow(model, element);
            return;
        }

        // An element of an unlisted list gets no options and stops the initialization here.
        throw new IdentConfiguratorException("Tried to create list element for unknown list type.");
    }

    private void InitializeOrderedArticleRow(IGraph model, UserSelectionConfiguratorListElement element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ArticleMlfb", element, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ArticleOrdered", element, this);
    }

    private bool IsArticleRow(string name)
    {
        return _codeReaderArticleRows.Contains(name) || _rfidArticleRows.Contains(name);
    }

    private bool IsOrderedArticleRow(string name)
    {
        return _codeReaderOrderedArticleRows.Contains(name) || _rfidOrderedArticleRows.Contains(name) ||
               _commonOrderedArticleRows.Contains(name);
    }
}
