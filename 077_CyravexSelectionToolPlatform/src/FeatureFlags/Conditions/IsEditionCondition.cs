/*
 * Condition that forwards to the edition status service and is true whenever that service reports
 * an active edition. It holds no data of its own.
 */
using System.Runtime.Serialization;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.FeatureFlags.Services;
using Cyravex.Annotations;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
	[UsedImplicitly]
    public class IsEditionCondition : ConditionBase
    {
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            var editionIsActive = serviceLocator.GetInstance<IEditionStatusService>();

            return editionIsActive.IsEditionActive();
        }

        public override string ToString()
        {
            return "IsEdition";
        }
    }
}
