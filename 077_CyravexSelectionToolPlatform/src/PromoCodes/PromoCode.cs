/*
 * Promo code with an id, the code text, texts keyed by string and an optional condition,
 * serialized as a data contract.
 */
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.PromoCodes;

[DataContract]
public sealed class PromoCode : IEvaluateable
{
    public PromoCode(Guid id, string code, IEvaluateable condition, Dictionary<string, Texts> texts)
    {
        Id = id;
        Code = code;
        Condition = condition;
        Texts = texts;
    }

    [DataMember]
    public Guid Id { get; set; }

    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public IEvaluateable Condition { get; set; }

    [DataMember]
    public Dictionary<string, Texts> Texts { get; set; }
    
    /// <summary>
    /// A missing condition counts as met; otherwise the condition's own evaluation against the
    /// service locator decides.
    /// </summary>
    public bool Evaluate(IServiceLocator serviceLocator)
    {
        return Condition == null || Condition.Evaluate(serviceLocator);
    }
}
