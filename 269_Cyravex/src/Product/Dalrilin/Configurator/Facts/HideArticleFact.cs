/*
 * Article fact for hiding an article, which is identified by its Mlfb.
 */
using System.Diagnostics;

namespace Cyravex.Product.Dalrilin.Configurator.Facts;

[DebuggerDisplay("Hide: {Mlfb}")]
internal class HideArticleFact : ArticleFact
{
}
