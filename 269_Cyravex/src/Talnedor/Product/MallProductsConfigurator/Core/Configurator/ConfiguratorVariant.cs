// ConfiguratorVariant: one start option (Kmat and its text) that an external configurator offers.
namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    /// <summary>
    /// A Kmat the configurator can start with, the text id of its start entry, and whether it is the variant the
    /// device is already configured as.
    /// </summary>
    public record ConfiguratorVariant
    {
        public string Kmat { get; init; } = string.Empty;

        public string TextId { get; init; } = string.Empty;

        public bool IsPrimaryVariant { get; init; }
    }
}
