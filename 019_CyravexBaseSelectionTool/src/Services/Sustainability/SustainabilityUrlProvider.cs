/*
 * Builds localized sustainability links for catalog items, articles and device types. Each link
 * first checks a product property, then formats a text template from the text component in the
 * current culture. When the check fails or the input is empty, an empty string is returned
 * instead. Articles use the environmental declaration template or the SEP template, while device
 * types always use the SEP template.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using ITextProvider = Cyravex.Text.ITextProvider<string>;
using Cyravex.Base.Text;


namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public sealed class SustainabilityUrlProvider(
    IProductService productService,
    ITextAppComponent textAppComponent) : ISustainabilityUrlProvider
{
    private readonly IProductService _productService = productService;
    private readonly ITextAppComponent _textAppComponent = textAppComponent;
    /// <summary>
    /// Article property keys: the declaration check expects a boolean, the SEP check a non-empty
    /// string.
    /// </summary>
    private const string EpdPmdKey = "PMD_ACW372_001_000";
    private const string SepPmdKey = "PMD_ACW627_001_000";
    /// <summary>
    /// Device-type property whose string value, not the id, is put into the SEP template.
    /// </summary>
    private const string SepKey = "SepUrlKey";
    private const string SustainabilityEpdUrlTextId = "Sustainability.Epd.Url";
    private const string SustainabilitySepUrlTextId = "Sustainability.Sep.Url";

    public string GetSustainabilityUrlEnvironmentalDeclaration(ICatalogItem catalogItem)
    {
        // Device types are checked first. An article without an Mlfb, or any other item, gets an
        // empty string.
        if (catalogItem.IsDeviceType)
        { 
            return GetDeviceTypeSustainabilityUrlById(catalogItem.Id);
        }else if (catalogItem.IsArticle && !string.IsNullOrEmpty(catalogItem.Mlfb))
        {
            return GetArticleSustainabilityUrlEnvironmentalDeclarationById(catalogItem.Mlfb); 
        }
        
        return string.Empty;
    }
    
    public string GetSustainabilityUrlEcoTech(ICatalogItem catalogItem)
    {
        // For device types this returns the same link as
        // GetSustainabilityUrlEnvironmentalDeclaration.
        if (catalogItem.IsDeviceType)
        { 
            return GetDeviceTypeSustainabilityUrlById(catalogItem.Id);
        }else if (catalogItem.IsArticle && !string.IsNullOrEmpty(catalogItem.Mlfb))
        {
            return GetArticleSustainabilityEcoTechUrlById(catalogItem.Mlfb); 
        }

        return string.Empty;
    }
    
    public string GetArticleSustainabilityUrlEnvironmentalDeclarationById(string mlfb)
    {
        // NOTE: An empty mlfb can not be checked by productService
        if (string.IsNullOrEmpty(mlfb))
        {
            return string.Empty;
        }

        // A missing property, or one that is not true, leaves the article without a declaration
        // link.
        if (_productService.GetPropertyValueById(mlfb, EpdPmdKey, true)?.AsBool() != true)
        {
            return string.Empty;
        }       
        
        // The Mlfb fills the template's placeholder.
        return string.Format(_textAppComponent.CurrentCulture,
            _textAppComponent.GetText(SustainabilityEpdUrlTextId),
            mlfb);
    }

    public string GetArticleSustainabilityEcoTechUrlById(string mlfb)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            return string.Empty;
        }

        // NOTE: only pmds which respond with a string value are mapped to true
        if (string.IsNullOrEmpty(_productService.GetPropertyValueById(mlfb, SepPmdKey, true)?.AsString()))
        {
            return string.Empty;
        }

        // The result is formatted from the eco-tech link template with the order number.
        return string.Format(_textAppComponent.CurrentCulture,
            _textAppComponent.GetText(SustainabilitySepUrlTextId),
            mlfb);
    }

    public string GetDeviceTypeSustainabilityUrlById(string deviceTypeId)
    {
        // NOTE: An empty deviceTypeId can not be checked by productService
        if (string.IsNullOrEmpty(deviceTypeId))
        {
            return string.Empty;
        }

        // The string read here goes into the template; if it is missing or empty, the method
        // returns an empty string.
        var deviceTypeSepUrlPmdKey = _productService.GetPropertyValueById(deviceTypeId, SepKey, false)?.AsString();
        if (!string.IsNullOrEmpty(deviceTypeSepUrlPmdKey))
        {
            return string.Format(_textAppComponent.CurrentCulture,
                _textAppComponent.GetText(SustainabilitySepUrlTextId),
                deviceTypeSepUrlPmdKey);
        }

        return string.Empty;
    }
}
