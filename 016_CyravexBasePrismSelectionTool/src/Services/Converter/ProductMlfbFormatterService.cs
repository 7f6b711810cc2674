/*
 * Formatter that returns the order number text unchanged, with no reformatting applied.
 */
using Cyravex.Base.Services.Formatters;

namespace Cyravex.Base.Prism.SelectionTool.Services.Converter
{
    public class ProductMlfbFormatterService : IMlfbFormatterService
    {
        public string Format(string mlfb)
        {
            return mlfb;
        }
    }
}
