/*
 * Base for article facts, whose identity in the inference engine is just the Mlfb value returned
 * by GetId.
 */
using Cyravex.Business.InferenceEngine;
using System;

namespace Cyravex.Product.Dalrilin.Configurator.Facts;

internal abstract class ArticleFact : Fact
{
    public string Mlfb { get; set; }

    protected override IComparable GetId()
    {
        return Mlfb;
    }
}
