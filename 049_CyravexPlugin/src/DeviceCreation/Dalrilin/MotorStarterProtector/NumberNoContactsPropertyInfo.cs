/*
 * Has the same shape as the NC contacts property, storing a value with unit and optional bounds
 * through NumberPropertyInfo.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
    public class NumberNoContactsPropertyInfo : NumberPropertyInfo
    {
        public NumberNoContactsPropertyInfo(ValueWithUnit value, ValueWithUnit min = null, ValueWithUnit max = null) : base(value, min, max)
        {
        }

        /// <summary>
        /// This key alone separates it from the NC contacts property.
        /// </summary>
        internal override string Id => "MainArticleSelection.NumberNOContacts";
    }
}
