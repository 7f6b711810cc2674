/*
 * Hands out the injected ProductMlfbFormatterService as the IMlfbFormatterService, and Get returns
 * that same instance on every call, so all callers share one formatter.
 */
using Cyravex.Base.Services.Formatters;

namespace Cyravex.Base.Prism.SelectionTool.Services.Converter
{
    public class MlfbFormatterProvider : IMlfbFormatterProvider
    {
        private readonly ProductMlfbFormatterService _productMlfbFormatterService;

        public MlfbFormatterProvider(ProductMlfbFormatterService productMlfbFormatterService)
        {
            _productMlfbFormatterService = productMlfbFormatterService;
        }

        public IMlfbFormatterService Get()
        {
            return _productMlfbFormatterService;
        }
    }
}
