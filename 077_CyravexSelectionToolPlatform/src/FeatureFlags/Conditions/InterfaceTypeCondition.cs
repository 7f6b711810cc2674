/*
 * Condition that is true when the active edition's interface type equals the stored Value, using
 * ordinal, case-sensitive string equality.
 */
using System.Runtime.Serialization;
using Cyravex.SelectionTool.Platform.FeatureFlags.Services;
using Cyravex.ServiceLocation;
using Cyravex.Annotations;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
	[UsedImplicitly]
    public class InterfaceTypeCondition : ConditionBase
    {
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            var editionStatusService = serviceLocator.GetInstance<IEditionStatusService>();

            var interfaceType = editionStatusService.GetActiveEditionInterfaceType();

            // Two nulls compare equal, so an unset Value matches when the service also returns
            // null.
            return Value == interfaceType;
        }

        /// <inheritdoc cref="System.Object.ToString()" />
        public override string ToString()
        {
            return "InterfaceType";
        }

        [DataMember]
        public string Value { get; set; }
    }
}
