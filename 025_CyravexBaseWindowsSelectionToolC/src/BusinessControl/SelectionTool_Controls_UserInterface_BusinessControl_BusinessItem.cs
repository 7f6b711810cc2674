/*
 * Holds a business object reduced to an id and a type string. The TypeConverter attribute lets
 * code that goes through TypeDescriptor, such as XAML attribute values, turn articles, products,
 * product types or strings into a BusinessItem.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Windows.SelectionTool.Controls.BusinessControl;

[TypeConverter(typeof(BusinessItemConverter))]
public class BusinessItem
{
    public BusinessItem()
    {
    }

    public BusinessItem(string id, string type) : this()
    {
        Id = id;
        Type = type;
    }

    public string Id { get; set; }
    public string Type { get; set; }
}

internal class BusinessItemConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        if (typeof(IArticle).IsAssignableFrom(sourceType)) return true;
        if (typeof(IProduct).IsAssignableFrom(sourceType)) return true;
        if (typeof(IProductType).IsAssignableFrom(sourceType)) return true;
        if (sourceType == typeof(string)) return true;
        return false;
    }

    /// <summary>
    /// The checks run in order, so a value that implements both IArticle and IProduct becomes an
    /// item built from its Mlfb. Null gives an empty item.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value == null) return new BusinessItem();
        if (value is IArticle article) return new BusinessItem(article.Mlfb, article.Type);
        if (value is IProduct product) return new BusinessItem(product.ProductType, product.Type);
        if (value is IProductType productOrder) return new BusinessItem(productOrder.ProductType, productOrder.Type);
        if (value is string strProduct)
        {
            // Only a string that passes Mlfbs.Check is kept, with an empty type. Any other string
            // gives an empty item rather than an error.
            if (Mlfbs.Check(strProduct)) return new BusinessItem(strProduct, string.Empty);
            return new BusinessItem();
        }

        // Any source type not matched above throws here.
        throw new Exception(
            $"The type '{value.GetType()}' is invalid for the converter. (Expected: e.g. {nameof(IArticle)})");
    }
}
