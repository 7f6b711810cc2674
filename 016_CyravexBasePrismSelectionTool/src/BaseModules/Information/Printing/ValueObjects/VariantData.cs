/*
 * Single key/value pair of variant data, set through the constructor and stored as plain strings.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    public class VariantData
    {
        public VariantData(string key, string value)
        {
            VariantKey = key;
            VariantValue = value;
        }

        public string VariantKey { get; set; } = null!;
        public string VariantValue { get; set; } = null!;
    }
}
