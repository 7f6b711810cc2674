/*
 * Holds a single constant identifier string for the disclaimer content of the semantic net
 * configurator.
 */
namespace Cyravex.Talnedor.Product.SemanticNetConfigurator.Core
{
    internal struct TextIds
    {
        public const string DisclaimerContentTextId = "SemanticNetConfigurator.Disclaimer.Content";
    }
}
