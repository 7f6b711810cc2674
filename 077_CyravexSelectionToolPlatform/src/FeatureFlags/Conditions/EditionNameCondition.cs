/*
 * Condition that is true when the active edition name equals the stored Value exactly, case
 * included.
 */
using System.Runtime.Serialization;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.FeatureFlags.Services;
using Cyravex.Annotations;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
	[UsedImplicitly]
    public class EditionNameCondition : ConditionBase
    {
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            var editionStatus = serviceLocator.GetInstance<IEditionStatusService>();

            var editionName = editionStatus.GetActiveEditionName();

            // Ordinal string equality, so a null Value matches only a null edition name.
            return Value == editionName;
        }

        public override string ToString()
        {
            return "EditionName";
        }

        [DataMember]
        public string Value { get; set; }
    }
}
