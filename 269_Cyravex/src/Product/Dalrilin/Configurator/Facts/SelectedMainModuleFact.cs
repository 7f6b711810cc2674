using Cyravex.Business.InferenceEngine;

namespace Cyravex.Product.Dalrilin.Configurator.Facts;

/// <summary>
/// Fakt to mark an article as the selected main module
/// </summary>
internal class SelectedMainModuleFact 
    : ArticleFact
{
}
