/*
 * Carries one member's value, range and display unit from LimitProvider.GetLimitValidationContext
 * to ValidateLimit. MemberDisplayTextId receives the validation display name and is later
 * translated as a text id, and IsRequired defaults to true.
 */
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public class LimitValidationContext
    {
        public string MemberName { get; set; }

        public string MemberDisplayTextId { get; set; }

        public double? PropertyValue { get; set; }

        public LimitDescriptor LimitDescriptor { get; set; }

        public UnitId TargetUnitId { get; set; }

        public bool IsRequired { get; set; }

        public LimitValidationContext(string propertyName, string memberDisplayTextId, double? propertyValue, LimitDescriptor limitDescriptor, UnitId targetUnitId, bool isRequired = true)
        {
            MemberName = propertyName;
            MemberDisplayTextId = memberDisplayTextId;
            PropertyValue = propertyValue;
            LimitDescriptor = limitDescriptor;
            TargetUnitId = targetUnitId;
            IsRequired = isRequired;
        }
    }
}
