using Cyravex.Business.InferenceEngine;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

/// <summary>
/// this fact class is a special hide class for the situation the selected main module has no AccessoryGroup specified
/// </summary>
internal class HideWithoutAccessoryGroupFact
    : HideArticleFact
{

}
