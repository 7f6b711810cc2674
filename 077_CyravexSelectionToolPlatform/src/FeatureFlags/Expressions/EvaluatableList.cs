/*
 * Abstract base for expressions that hold an ordered list of child expressions and leave it to
 * subclasses how the children's results combine.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Expressions
{
    [DataContract(Name = "List")]
    public abstract class EvaluatableList : IEvaluateable
    {
        protected EvaluatableList(List<IEvaluateable> expressions)
        {
            // A null list makes AddRange throw. Otherwise the elements are copied into the owned
            // list in order.
            Evaluateables.AddRange(expressions);
        }

        protected EvaluatableList(IEvaluateable firstExpression, IEvaluateable secondExpression)
        {
            Evaluateables.Add(firstExpression);
            Evaluateables.Add(secondExpression);
        }

        protected EvaluatableList()
        {
        }

        [DataMember]
        [JsonConverter(typeof(ListOfIEvaluatebleConverter))]
        public List<IEvaluateable> Evaluateables { get; set; } = new List<IEvaluateable>();

        public abstract bool Evaluate(IServiceLocator serviceLocator);
    }
}
