/*
 * A contract resolver for GroupConverter's settings that returns no converter for concrete
 * GroupBase subtypes, so Group and TwoChannelGroup deserialize by default rules instead of
 * re-entering GroupConverter.
 */
using System;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

public class BaseSpecifiedConcreteClassConverter : DefaultContractResolver
{
    protected override JsonConverter ResolveContractConverter(Type objectType)
    {
        if (typeof(GroupBase).IsAssignableFrom(objectType) && !objectType.IsAbstract)
            return null!; // pretend GroupConverter is not specified (thus avoiding a stack overflow)
        return base.ResolveContractConverter(objectType);
    }
}
