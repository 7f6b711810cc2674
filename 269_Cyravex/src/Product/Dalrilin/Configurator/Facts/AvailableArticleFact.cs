using System.Diagnostics;

namespace Cyravex.Product.Dalrilin.Configurator.Facts;

/// <summary>
/// Fantail Article (inference output)
/// </summary>
[DebuggerDisplay("Available: {Mlfb}")]
internal class AvailableArticleFact : ArticleFact
{
}
