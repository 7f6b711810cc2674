/*
 * Bundles everything a configuration engine call needs. That is the order numbers and
 * configuration context for the primary product, a gear box and an inverter, plus a culture. The
 * constructor replaces missing gear box and inverter parts with empty OrderNumbers and
 * ConfigContext objects, while the primary product parts and the culture may stay null. Clone
 * copies each part through its own Clone and passes the copies back through the constructor, so
 * the same defaults apply to the copy. Equals and GetHashCode visit all seven parts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public class ConfigurationEngineServiceInput : EqualityComparerBase<ConfigurationEngineServiceInput>, ICloneable<ConfigurationEngineServiceInput>
    {
        /// <summary>
        /// The gear box and inverter arguments are optional. Passing null for any of them has the
        /// same effect as omitting it.
        /// </summary>
        public ConfigurationEngineServiceInput(IOrderNumbers orderNumbers4PrimaryProduct, IConfigContext configContext, CultureInfo cultureInfo, IOrderNumbers orderNumbers4GearBox = null, IConfigContext configContext4GearBoxAdapter = null, IOrderNumbers orderNumbers4Inverter = null, IConfigContext inverterContext = null)
        {
            // These defaults mean a freshly built instance never has null gear box or inverter
            // parts.
            OrderNumbers4GearBox = orderNumbers4GearBox ?? new OrderNumbers();
            OrderNumbers4PrimaryProduct = orderNumbers4PrimaryProduct;
            ConfigContext = configContext;
            CultureInfo = cultureInfo;
            ConfigContext4GearBox = configContext4GearBoxAdapter ?? new ConfigContext(new Dictionary<string, object>());
            OrderNumbers4Inverter = orderNumbers4Inverter ?? new OrderNumbers();
            ConfigContext4Inverter = inverterContext ?? new ConfigContext(new Dictionary<string, object>());
        }

        /// <summary>
        /// Setters are internal, so code in the same assembly can replace a part after
        /// construction. That changes the result of Equals and GetHashCode.
        /// </summary>
        public IOrderNumbers OrderNumbers4GearBox { get; internal set; }
        public IOrderNumbers OrderNumbers4PrimaryProduct { get; internal set; }
        public IConfigContext ConfigContext { get; internal set; }
        public CultureInfo CultureInfo { get; internal set; }
        public IConfigContext ConfigContext4GearBox { get; internal set; }
        public IOrderNumbers OrderNumbers4Inverter { get; internal set; }
        public IConfigContext ConfigContext4Inverter { get; internal set; }

        /// <summary>
        /// A null part stays null here, but if it is a gear box or inverter part, the constructor
        /// call below turns it into a new empty default.
        /// </summary>
        public ConfigurationEngineServiceInput Clone()
        {
            IOrderNumbers orderNumbers4GearBoxClone = null;
            if (OrderNumbers4GearBox != null)
            {
                orderNumbers4GearBoxClone = OrderNumbers4GearBox.Clone();
            }

            IOrderNumbers orderNumbers4PrimaryProductClone = null;
            if (OrderNumbers4PrimaryProduct != null)
            {
                orderNumbers4PrimaryProductClone = OrderNumbers4PrimaryProduct.Clone();
            }
            
            IConfigContext configContextClone = null;
            if (ConfigContext != null)
            {
                configContextClone = ConfigContext.Clone();
            }

            CultureInfo cultureInfoClone = null;
            if (CultureInfo != null)
            {
                cultureInfoClone = CultureInfo.Clone() as CultureInfo;
            }

            IConfigContext configContext4GearBox = null;
            if (ConfigContext4GearBox != null)
            {
                configContext4GearBox = ConfigContext4GearBox.Clone();
            }

            IOrderNumbers orderNumbers4InverterClone = null;
            if (OrderNumbers4Inverter != null)
            {
                orderNumbers4InverterClone = OrderNumbers4Inverter.Clone();
            }

            IConfigContext configContext4InverterClone = null;
            if (ConfigContext4Inverter != null)
            {
                configContext4InverterClone = ConfigContext4Inverter.Clone();
            }

            // The arguments follow the constructor's parameter order (primary product, context,
            // culture, gear box, inverter), not the order of the property declarations.
            var clone = new ConfigurationEngineServiceInput(orderNumbers4PrimaryProductClone, configContextClone, cultureInfoClone, orderNumbers4GearBoxClone, configContext4GearBox, orderNumbers4InverterClone, configContext4InverterClone);

            return clone;
        }

        public override bool Equals(object obj)
        {
            // Returns true at once when obj is this same instance, skipping the per-part checks.
            if (this == obj)
            {
                return true;
            }

            // A null obj or an object of another type is never equal.
            if (!(obj is ConfigurationEngineServiceInput input))
            {
                return false;
            }

            // Each pair counts as equal when both are null. If only the left is null, ?. yields
            // null, which is not true, so that case counts as unequal; if only the right is null,
            // the left's Equals decides.
            if (OrderNumbers4PrimaryProduct != null || input.OrderNumbers4PrimaryProduct != null)
            {
                if (OrderNumbers4PrimaryProduct?.Equals(input.OrderNumbers4PrimaryProduct) != true)
                    return false;
            }
            if (ConfigContext != null || input.ConfigContext != null)
            {
                if (ConfigContext?.Equals(input.ConfigContext) != true) return false;
            }
            if (OrderNumbers4GearBox != null || input.OrderNumbers4GearBox != null)
            {
                if (OrderNumbers4GearBox?.Equals(input.OrderNumbers4GearBox) != true) return false;
            }
            if (CultureInfo != null || input.CultureInfo != null)
            {
                if (CultureInfo?.Equals(input.CultureInfo) != true) return false;
            }
            if (ConfigContext4GearBox != null || input.ConfigContext4GearBox != null)
            {
                if (ConfigContext4GearBox?.Equals(input.ConfigContext4GearBox) != true) return false;
            }
            if (OrderNumbers4Inverter != null || input.OrderNumbers4Inverter != null)
            {
                if (OrderNumbers4Inverter?.Equals(input.OrderNumbers4Inverter) != true) return false;
            }
            if (ConfigContext4Inverter != null || input.ConfigContext4Inverter != null)
            {
                if (ConfigContext4Inverter?.Equals(input.ConfigContext4Inverter) != true) return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The parts are mixed in a fixed order with the multiplier -1521134295 in unchecked
            // arithmetic, so overflow wraps instead of throwing. Equal inputs hash alike as long
            // as each part's own GetHashCode agrees with its Equals.
            int hashCode = unchecked(((-513407466 * -1521134295) + OrderNumbers4GearBox?.GetHashCode() ?? 0) * -1521134295);
            hashCode = unchecked((hashCode + OrderNumbers4PrimaryProduct?.GetHashCode() ?? 0) * -1521134295);
            hashCode = unchecked((hashCode + ConfigContext?.GetHashCode() ?? 0) * -1521134295);
            hashCode = unchecked((hashCode + CultureInfo?.GetHashCode() ?? 0) * -1521134295);
            hashCode = unchecked((hashCode + ConfigContext4GearBox?.GetHashCode() ?? 0) * -1521134295);
            hashCode = unchecked((hashCode + OrderNumbers4Inverter?.GetHashCode() ?? 0) * -1521134295);
            // The last part is added without a final multiplication.
            hashCode = unchecked((hashCode + ConfigContext4Inverter?.GetHashCode() ?? 0));
            return hashCode;
        }
    }
}
