/*
 * Holds an article text and an Mlfb string, both set by the constructor and freely reassignable
 * afterwards.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects
{
    public class PropertiesObject
    {
        public PropertiesObject(string articleText, string mlfb)
        {
            ArticleText = articleText;
            Mlfb = mlfb;
        }

        public string ArticleText { get; set; }

        public string Mlfb { get; set; }
    }
}
