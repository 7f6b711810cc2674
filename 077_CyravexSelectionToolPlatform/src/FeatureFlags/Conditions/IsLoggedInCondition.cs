/*
 * Condition that treats the user as logged in when the commercial service returns a user name with
 * at least one non-whitespace character.
 */
using System.Runtime.Serialization;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract(Name = "IsLoggedInCondition")]
    public sealed class IsLoggedInCondition : ConditionBase
    {
        public IsLoggedInCondition()
        {
        }

        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            // Null, empty and whitespace-only names all count as not logged in.
            return !string.IsNullOrWhiteSpace(serviceLocator.GetInstance<ICommercialService>().GetUsername());
        }

        public override string ToString()
        {
            return "IsLoggedIn";
        }
    }
}
