/*
 * Condition that reports the application mode's IsAspNetApplication flag, so it is true only when
 * the app runs as an ASP.NET application.
 */
using System.Runtime.Serialization;
using Cyravex.ServiceLocation;
using Cyravex.Business.App;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract(Name = "IsTstCloudCondition")]
    public class IsTstCloudCondition : ConditionBase
    {
        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            return serviceLocator.GetInstance<IApplicationMode>().IsAspNetApplication;
        }

        public override string ToString()
        {
            return "IsTstCloud";
        }
    }
}
