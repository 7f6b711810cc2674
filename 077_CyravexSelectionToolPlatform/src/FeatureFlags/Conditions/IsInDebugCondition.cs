/*
 * Condition that always evaluates to false, whatever the service locator holds. Only its name
 * appears in ToString.
 */
using System.Runtime.Serialization;
using Cyravex.ServiceLocation;
using Cyravex.Annotations;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
	[UsedImplicitly]
    public class IsInDebugCondition : ConditionBase
    {
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            return false;
        }

        public override string ToString()
        {
            return "IsInDebug";
        }
    }
}
