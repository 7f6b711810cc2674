/*
 * Holds a number with unit and optional min and max bounds, all passed unchanged to
 * NumberPropertyInfo's constructor.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
    public class NumberNcContactsPropertyInfo : NumberPropertyInfo
    {
        public NumberNcContactsPropertyInfo(ValueWithUnit value, ValueWithUnit min = null, ValueWithUnit max = null) : base(value, min, max)
        {
        }

        /// <summary>
        /// A fixed key under MainArticleSelection that identifies this property.
        /// </summary>
        internal override string Id => "MainArticleSelection.NumberNCContacts";
    }
}
