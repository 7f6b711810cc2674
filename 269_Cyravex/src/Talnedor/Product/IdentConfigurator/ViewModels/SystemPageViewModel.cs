/*
 * Binds the system page of the code reader configurator. Yes/no options choose which kinds of
 * marking to identify. Double options give sizes in millimetres, and text options give the code
 * quality for each kind. Further options cover the mobile reader count and article number, a
 * stationary-or-mobile choice, and special text. Three article lists for software rows use an
 * IdentArticleListOption attribute, while every other property uses the engine's option
 * attributes. The only code besides these properties is the constructor, which looks up the page
 * by key and hands it to the base class with a resource group and icon folder.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class SystemPageViewModel : IdentPageViewModel
{
    public SystemPageViewModel(IUserSelectionConfiguratorCore core)
        : base(core, core.GetPage("SystemPage"), "CodeReaderConfigurator", "/Tst.Product;component/IdentConfigurator/Views/Icons/")
    {
    }

    /// <summary>
    /// Size options are doubles shown in millimetres with unit. The count and text size options
    /// further down are integers instead.
    /// </summary>
    [UserSelectionDoubleOption("BarcodeLineSize", DoubleOptionDisplayTypes.MillimetersWithUnit)]
    public DoubleOptionViewModel BarcodeLineSizeOption { get; set; }

    [UserSelectionDoubleOption("CodePointSizeDmc", DoubleOptionDisplayTypes.MillimetersWithUnit)]
    public DoubleOptionViewModel CodePointSizeDmcOption { get; set; }

    [UserSelectionDoubleOption("CodePointSizeVerification", DoubleOptionDisplayTypes.MillimetersWithUnit)]
    public DoubleOptionViewModel CodePointSizeVerificationOption { get; set; }

    /// <summary>
    /// Quality options are shown as an enumeration value rather than as a property text.
    /// </summary>
    [UserSelectionTextOption("CodeQualityBarcode", OptionStringDisplayTypes.EnumerationValue)]
    public TextOptionViewModel CodeQualityBarcodeOption { get; set; }

    [UserSelectionTextOption("CodeQualityDmc", OptionStringDisplayTypes.EnumerationValue)]
    public TextOptionViewModel CodeQualityDmcOption { get; set; }

    [UserSelectionTextOption("CodeQualityText", OptionStringDisplayTypes.EnumerationValue)]
    public TextOptionViewModel CodeQualityTextOption { get; set; }

    [UserSelectionTextOption("CodeQualityVerification", OptionStringDisplayTypes.EnumerationValue)]
    public TextOptionViewModel CodeQualityVerificationOption { get; set; }

    [UserSelectionBoolOption("IdentifyBarcode")]
    public YesNoOptionViewModel IdentifyBarcodeOption { get; set; }

    [UserSelectionBoolOption("IdentifyCode")]
    public YesNoOptionViewModel IdentifyCodeOption { get; set; }

    [UserSelectionBoolOption("IdentifyDmc")]
    public YesNoOptionViewModel IdentifyDmcOption { get; set; }

    [UserSelectionBoolOption("IdentifyPattern")]
    public YesNoOptionViewModel IdentifyPatternOption { get; set; }

    [UserSelectionBoolOption("IdentifyText")]
    public YesNoOptionViewModel IdentifyTextOption { get; set; }

    [UserSelectionDoubleOption("MinStructureSizePatternMatching", DoubleOptionDisplayTypes.MillimetersWithUnit)]
    public DoubleOptionViewModel MinStructureSizePatternMatchingOption { get; set; }

    /// <summary>
    /// The option keys are the attribute strings MobileCodeReaderCount and MobileCodeReaderMlfb.
    /// They do not match the property names.
    /// </summary>
    [UserSelectionIntegerOption("MobileCodeReaderCount", NumberOptionDisplayTypes.Standard)]
    public NumberOptionViewModel MobileReaderCountOption { get; set; }

    [UserSelectionTextOption("MobileCodeReaderMlfb", OptionStringDisplayTypes.ArticleMlfb)]
    public TextOptionViewModel MobileReaderMlfbOption { get; set; }

    /// <summary>
    /// Each software list is bound by its rows key through the Ident-specific attribute.
    /// </summary>
    [IdentArticleListOption("SoftwarePatternRows")]
    public ArticleListViewModel SoftwarePatternList { get; set; }

    [IdentArticleListOption("SoftwareTextRows")]
    public ArticleListViewModel SoftwareTextList { get; set; }

    [IdentArticleListOption("SoftwareVerificationRows")]
    public ArticleListViewModel SoftwareVerificationList { get; set; }

    [UserSelectionBoolOption("SpecialText")]
    public YesNoOptionViewModel SpecialTextOption { get; set; }

    /// <summary>
    /// Shown with the MostSelectedCode display type, unlike the enumeration-style quality options.
    /// </summary>
    [UserSelectionTextOption("StationaryOrMobile", OptionStringDisplayTypes.MostSelectedCode)]
    public TextOptionViewModel StationaryOrMobileOption { get; set; }

    /// <summary>
    /// Text size is an integer shown in the standard number style, with no unit.
    /// </summary>
    [UserSelectionIntegerOption("TextSize", NumberOptionDisplayTypes.Standard)]
    public NumberOptionViewModel TextSizeOption { get; set; }
}
