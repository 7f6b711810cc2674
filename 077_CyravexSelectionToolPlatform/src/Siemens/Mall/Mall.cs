/*
 * Reads a cart path and a language from startup arguments, and builds the XML and HTML payloads
 * used for a shop cart and a CAx export. CreateCartRoot and CreateCartItem each return a
 * standalone element; combining them is left to the caller. CommercialHelper also requests price
 * URLs from PriceUrlGenerator and pulls a cart id out of a possibly nested redirect URL. It also
 * renders a self-submitting HTML form holding comma-joined article numbers as a stream. All XML
 * names, separators and fixed values come from the nested CartXml structs.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall;

/// <summary>
/// Each value is taken from the first argument that starts with its key, with the key and one
/// following character dropped. For example, "-Language=de" yields "de". When no argument matches,
/// the property is null.
/// </summary>
public class Ca01StartupData
{
	private const string CartPathKey = "-Ca01CartPath";
	private const string LanguageKey = "-Language";

	public Ca01StartupData(string[] startParameters)
	{
        CartPath = GetValue(startParameters, CartPathKey);
		Language = GetValue(startParameters, LanguageKey);
    }

	public string CartPath { get; }
	public string Language { get; }

    private static string? GetValue(System.Collections.Generic.IEnumerable<string> startParameters, string key)
    {
        // The character after the key is skipped whatever it is. An argument that equals the key
        // exactly makes Substring throw ArgumentOutOfRangeException, because the start index
        // passes the string's end.
        return startParameters.FirstOrDefault(p => p.StartsWith(key))?
            .Substring(key.Length + 1);
    }
}

public static class CommercialHelper
{
    /// <summary>
    /// Passed to PriceUrlGenerator as the length limit for each generated URL.
    /// </summary>
    public const int MaxUrlLength = 1100;
    public const int MaxRequestCount = 100;

    /// <summary>
    /// The base address is the cloud pricing endpoint ending in "?", so the generator appends the
    /// query part. The dictionary is returned as GenerateForMlfbs produces it.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, int> GetStandardArticleUrls(IUrlService urlService,
        System.Collections.Generic.IList<string> nonDriveTrainMlfbs, string spa)
    {
        var priceUrlGenerator = new PriceUrlGenerator(urlService.GetTstCloudUrl("Api/Pricing?"),
            MaxUrlLength, spa);

        return priceUrlGenerator.GenerateForMlfbs(nonDriveTrainMlfbs);
    }

    /// <summary>
    /// Concatenates every pair as {key:value} with no separator between pairs. For example,
    /// {"A":"1","B":"2"} becomes "{A:1}{B:2}". Braces or colons inside keys or values are not
    /// escaped, although SetValue still applies XML escaping.
    /// </summary>
    private static XElement CreateCartEcRow(System.Collections.Generic.Dictionary<string, string> ecRows, string ecRowType)
    {
        var cartEcRow = new XElement(CartXml.Elements.EdiText);
        var editype = new XAttribute(CartXml.Attributes.Editype, ecRowType);
        cartEcRow.Add(editype);

        var ecRowValueItems = ecRows.Select(r => $"{CartXml.Separators.EcRowStartValue}" +
            $"{r.Key}" +
            $"{CartXml.Separators.EcRowKeyValue}" +
            $"{r.Value}" +
            $"{CartXml.Separators.EcRowEndValue}");

        var ecRowValue = string.Join(string.Empty, ecRowValueItems);
        cartEcRow.SetValue(ecRowValue);

        return cartEcRow;
    }

    /// <summary>
    /// Attribute order is line number, product id, quantity, then the extra attributes that only
    /// unknown cart items get. The E text row is added before the C row, and an empty dictionary
    /// adds no row.
    /// </summary>
    public static XElement CreateCartItem(OrderListItem orderItem, int itemNumber)
    {
        var cartItem = new XElement(CartXml.Elements.Item);
        cartItem.Add(new XAttribute(CartXml.Attributes.LineItemNumber, $"{itemNumber}"));
        // Falls back to the order item's own Mlfb when there is no unknown cart item or when its
        // Mlfb is null.
        cartItem.Add(new XAttribute(CartXml.Attributes.ProductId, orderItem.UnknownCartItem?.Mlfb ?? orderItem.Mlfb));
        cartItem.Add(new XAttribute(CartXml.Attributes.Quantity, orderItem.MallOrderQuantity));

        if (orderItem.UnknownCartItem is not null)
        {
            cartItem.Add(new XAttribute(CartXml.Attributes.Unit, CartXml.Values.DefaultUnit));

            // The customer price is written only when ShowPrice is set; PRICEUNIT is always
            // written for unknown items.
            if (orderItem.UnknownCartItem.ShowPrice)
            {
                cartItem.Add(new XAttribute(CartXml.Attributes.CustomerProductPrice, orderItem.UnknownCartItem.CustomerProductPrice));
            }

            cartItem.Add(new XAttribute(CartXml.Attributes.PriceUnit, CartXml.Values.DefaultPriceUnit));

            if (!string.IsNullOrEmpty(orderItem.UnknownCartItem.PriceGroup))
            {
                cartItem.Add(new XAttribute(CartXml.Attributes.PriceGroup, orderItem.UnknownCartItem.PriceGroup));
            }

            // Adds one description child per entry, with the key as the LANGUAGE attribute and the
            // value as its text.
            foreach (var z in orderItem.UnknownCartItem.DescriptionTexts)
            {
                cartItem.Add(CreateDescriptionRow(z));
            }
        }

        if (orderItem.ERow.Any())
        {
            var cartEcRowE = CreateCartEcRow(orderItem.ERow, CartXml.Values.E);
            cartItem.Add(cartEcRowE);
        }

        if (orderItem.CRow.Any())
        {
            var cartEcRowC = CreateCartEcRow(orderItem.CRow, CartXml.Values.C);
            cartItem.Add(cartEcRowC);
        }

        return cartItem;
    }

    /// <summary>
    /// IF_VERSION is always set. Application name and currency are added only when hasDriveTrain is
    /// true, and a null currency then becomes EUR. Without a drive train, the currency argument is
    /// ignored.
    /// </summary>
    public static XElement CreateCartRoot(bool hasDriveTrain, string? currency)
    {
        var cart = new XElement(CartXml.Elements.Cart);
        cart.Add(new XAttribute(CartXml.Attributes.IfVersion, CartXml.Values.Version));

        if (hasDriveTrain)
        {
            cart.Add(new XAttribute(CartXml.Attributes.AppName, CartXml.Values.AppName));
            cart.Add(new XAttribute(CartXml.Attributes.Currency, currency ?? CartXml.Values.DefaultCurrency));
        }

        return cart;
    }

    private static XElement CreateDescriptionRow(System.Collections.Generic.KeyValuePair<string, string> keyValuePair)
    {
        var cartDescription = new XElement(CartXml.Elements.Description);
        cartDescription.Add(new XAttribute(CartXml.Attributes.Language, keyValuePair.Key));
        cartDescription.Value = keyValuePair.Value;
        return cartDescription;
    }

    /// <summary>
    /// The body is hidden and the inline script submits the form as soon as the page loads. This
    /// posts the mlfb field to caxManagerUrl in the top-level window.
    /// </summary>
    private static XElement DefineCaxFileContent(string mlfbContent, string caxManagerUrl)
    {
        var html = new XElement("html");
        var body = new XElement("body");
        body.SetAttributeValue("style", "display:none;");
        html.Add(body);

        var div = new XElement("div");
        body.Add(div);

        var form = new XElement("form");
        form.SetAttributeValue("name", "SUBMITFORM");
        form.SetAttributeValue("method", "post");
        form.SetAttributeValue("ENCTYPE", "application/x-www-form-urlencoded");
        form.SetAttributeValue("action", caxManagerUrl);
        form.SetAttributeValue("target", "_top");

        div.Add(form);

        var input = new XElement("input");
        input.SetAttributeValue("type", "text");
        input.SetAttributeValue("name", "mlfb");
        input.SetAttributeValue("value", mlfbContent);
        form.Add(input);

        var submitInput = new XElement("input");
        submitInput.SetAttributeValue("type", "submit");
        submitInput.SetAttributeValue("value", "go");
        form.Add(submitInput);

        var script = new XElement("script");
        script.SetAttributeValue("language", "JavaScript");
        script.Value = "document.SUBMITFORM.submit();";
        div.Add(script);

        return html;
    }

    /// <summary>
    /// Tries three places in order and returns the first non-empty value: the outer query, then the
    /// URL in the "ret" parameter, then the URL in "RelayState". Any miss or unparsable URL gives
    /// an empty string, never null.
    /// </summary>
    public static string ExtractCartId(string? url, string queryFieldName)
    {
        if (string.IsNullOrEmpty(url))
        {
            return string.Empty;
        }

        // The whole URL is decoded once before parsing, and a relative URL stops the search.
        if (!System.Uri.TryCreate(HttpUtilityWrapper.UrlDecode(url), System.UriKind.Absolute, out var uri))
        {
            return string.Empty;
        }

        var cartId = GetQueryValue(uri.Query, queryFieldName);
        if (!string.IsNullOrEmpty(cartId))
        {
            return cartId;
        }

        var innerCartUrl = GetQueryValue(uri.Query, "ret");
        if (System.Uri.TryCreate(innerCartUrl, System.UriKind.Absolute, out var innerUri))
        {
            cartId = GetQueryValue(innerUri.Query, queryFieldName);
            if (!string.IsNullOrEmpty(cartId))
            {
                return cartId;
            }
        }

        // This value is parsed directly as an absolute URI without any further decoding.
        var innerCartUrlBase64 = GetQueryValue(uri.Query, "RelayState");
        if (System.Uri.TryCreate(innerCartUrlBase64, System.UriKind.Absolute, out var innerUri64))
        {
            cartId = GetQueryValue(innerUri64.Query, queryFieldName);
            if (!string.IsNullOrEmpty(cartId))
            {
                return cartId;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// An empty sequence throws ArgumentNullException, not ArgumentException, and so does a null or
    /// empty URL.
    /// </summary>
    public static Stream GenerateCaxExportContent(System.Collections.Generic.IEnumerable<string> articleNumbers, string url)
    {
        // Materialised so the sequence is enumerated once for the emptiness check and the join.
        var articleNumbersList = articleNumbers.ToList();
        if (!articleNumbersList.Any())
        {
            throw new System.ArgumentNullException(nameof(articleNumbers));
        }

        if (string.IsNullOrEmpty(url))
        {
            throw new System.ArgumentNullException(nameof(url));
        }

        var builder = new StringBuilder();
        foreach (var article in articleNumbersList)
        {
            builder.Append(article + ",");
        }

        // The trailing comma is trimmed, so ["A","B"] becomes "A,B" before it goes into the form
        // field.
        return DefineCaxFileContent(builder.ToString().TrimEnd(","), url).ToString().ToStream();
    }

    private static string? GetQueryValue(string? query, string queryParameter)
    {
        return HttpUtilityWrapper.ParseQueryStringAndGet(query, queryParameter);
    }

    /// <summary>
    /// The nested structs hold only constants and act as named groups for the cart XML vocabulary.
    /// </summary>
    private readonly struct CartXml
    {
        public readonly struct Attributes
        {
            public const string IfVersion = "IF_VERSION";
            public const string AppName = "APPLICATION_NAME";
            public const string Currency = "CURRENCY";

            public const string LineItemNumber = "LINE_ITEMNUMBER";
            public const string ProductId = "PRODUCT_ID";
            public const string Quantity = "QUANTITY";

            public const string Editype = "EDITYPE";

            public const string Unit = "UNIT";
            public const string PriceUnit = "PRICEUNIT";
            public const string CustomerProductPrice = "CUSTOMER_PRODUCT_PRICE";
            public const string PriceGroup = "PRICEGROUP";

            public const string Language = "LANGUAGE";
        }

        public readonly struct Elements
        {
            public const string Cart = "cart";
            public const string Item = "item";
            public const string EdiText = "edi_text";
            public const string Description = "description";
        }

        public readonly struct Separators
        {
            /// <summary>
            /// CreateCartEcRow wraps each pair in these braces and puts the colon between key and
            /// value.
            /// </summary>
            public const string EcRowStartValue = "{";
            public const string EcRowEndValue = "}";
            public const string EcRowKeyValue = ":";
        }

        public readonly struct Values
        {
            public const string Version = "2.0";
            public const string AppName = "TST";
            public const string DefaultCurrency = "EUR";
            /// <summary>
            /// EDITYPE values that CreateCartItem gives to the ERow and CRow text elements.
            /// </summary>
            public const string E = "E";
            public const string C = "C";
            /// <summary>
            /// Unit and price unit are written only on items built from an unknown cart item.
            /// </summary>
            public const string DefaultUnit = "PCE";
            public const string DefaultPriceUnit = "1";
        }
    }
}
