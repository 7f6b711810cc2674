/*
 * Records one filter step based on PMD values and turns it into a failure reason or a text dump.
 * CreateFailureReason maps the filtered PMD name to a reason code about what the product group
 * does not support. It reads the product group description through ParentLog and passes along the
 * first compare value. ToString lists the PMD name, the compare values, the condition, the special
 * cases and the custom values, then appends the MLFB counts and lists from the base class. Both
 * methods dereference Filter, so it must be set before either one is called.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Filter log entry for a filter that used PMD values
    /// </summary>
    public class FilterLogEntryPmd : FilterLogEntryBase
    {
        /// <summary>
        /// Supplies the PMD description, compare condition, compare and custom values, and
        /// delegates that both methods read.
        /// </summary>
        public IFilterCriteria Filter { get; set; }

        /// <summary> If true, this is the first attempt to get devices which device the values provided </summary>
        public bool Pass1 { get; set; }

        /// <summary>
        /// Read only to get the product group description when a PMD name is mapped to a reason.
        /// </summary>
        public DeviceFilterLog ParentLog { get; set; }

        public FilterLogEntryPmd()
        {
            
        }

        public override SelectionFailureReasons CreateFailureReason()
        {
            var failureReasons = new SelectionFailureReasons();
            // The reported value is the first compare value, or null when there is none. For a
            // Custom condition the first custom value replaces it, so a Custom filter without
            // custom values reports null even when compare values exist.
            object value = Filter.CompareValues != null && Filter.CompareValues.Count > 0 ? Filter.CompareValues[0] : null;
            if (Filter.CompareCondition == PmdCompareCondition.Custom)
            {
                value = Filter.CustomValues != null && Filter.CustomValues.Count > 0 ? Filter.CustomValues[0] : null;
            }

            // Ikmax
            if (Filter.PmdDescr != null)
            {
                // Each group of related PMD names maps to one reason code. For example, every Icu
                // voltage variant gives IkmaxNotSupportedByProductGroup. Any name not listed
                // becomes InternalErr, which also carries the PMD name itself.
                switch (Filter.PmdDescr.Name)
                {
                    case PmdName.ShortCircuitBreakingCapacityIcu:
                    case PmdName.ShortCircuitBreakingCapacityIcuAt240V:
                    case PmdName.ShortCircuitBreakingCapacityIcuAt400V:
                    case PmdName.ShortCircuitBreakingCapacityIcuAt415V:
                    case PmdName.ShortCircuitBreakingCapacityIcuAt440V:
                    case PmdName.ShortCircuitBreakingCapacityIcuAt480V:
                    case PmdName.ShortCircuitBreakingCapacityIcuAt500V:
                    case PmdName.ShortCircuitBreakingCapacityIcuAt690V:
                    case PmdName.ShortCircuitBreakingCapacityIcnEn60898:
                    case PmdName.ShortCircuitBreakingCapacityIcuIec60947:
                    case PmdName.ShortCircuitBreakingCapacityIcuIec60269:
                    case PmdName.ShortTimeWithstandCurrent:
                        {
                            failureReasons.AddReason(ReasonNoResult.IkmaxNotSupportedByProductGroup, ParentLog.ProductGroup.GetDescription(), value);
                            break;
                        }
                    case PmdName.OverloadCurrentMin:
                    case PmdName.OverloadCurrentMax:
                    case PmdName.RatedCurrent:
                    case PmdName.RatedCurrentUl:
                    case PmdName.RatedCurrentUlAt480V:
                    case PmdName.RatedCurrentUlAt600V:
                    case PmdName.RatedCurrentAt30C:
                    case PmdName.RatedCurrentAt35C:
                    case PmdName.RatedCurrentAt40C:
                    case PmdName.RatedCurrentAt45C:
                    case PmdName.RatedCurrentAt50C:
                    case PmdName.RatedCurrentAt55C:
                    case PmdName.RatedCurrentAt60C:
                    case PmdName.RatedCurrentAt65C:
                    case PmdName.RatedCurrentAt70C:
                        {
                            failureReasons.AddReason(ReasonNoResult.RatedCurrentNotSupported, ParentLog.ProductGroup.GetDescription(), value);
                            break;
                        }
                    case PmdName.ConnectionType:
                    case PmdName.ConnectionTypeMainCircuit:
                        {
                            failureReasons.AddReason(ReasonNoResult.ConnectionTypeNotSupported, ParentLog.ProductGroup.GetDescription(), value);
                            break;
                        }
                    case PmdName.AmbientTemperatureMax:
                        {
                            failureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, ParentLog.ProductGroup.GetDescription(), value); 
                            break;
                        }
                    default:
                        {
                            failureReasons.AddReason(ReasonNoResult.InternalErr, ParentLog.ProductGroup.GetDescription(), Filter.PmdDescr.Name, value);
                            break;
                        }
                }
            }
            else if (Filter.GetDeviceValue != null)
            {
                failureReasons.AddReason(ReasonNoResult.InternalErr, "", Filter.GetDeviceValue, value);
            }
            else
            {
                failureReasons.AddReason(ReasonNoResult.InternalErr, "", "unknown filter", value);
            }

            return failureReasons;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            // The PMD name is written only when a description exists, so filters driven by a
            // delegate start directly with the values.
            if (Filter.PmdDescr != null)
            {
                builder.Append($"{Filter.PmdDescr.Name}, ");
            }
            AddPmdValues(builder, "FilterValues=", Filter.CompareValues);
            builder.AppendLine($"Condition={Filter.CompareCondition.ToString()}; ");

            // "Pass2" appears only when Pass1 is false. Each flag text starts with a comma, so a
            // first-pass entry can read "Special cases: , has custom filter".
            builder.AppendLine ("Special cases: " + (Pass1 ? "" : "Pass2") +
                               (Filter.DoCustomFilter!= null ? ", has custom filter" : "") +
                               ((Filter.AlternativePmdDescrs != null && Filter.AlternativePmdDescrs.Count > 0) ? ", has alternative PmdDescr" : "") +
                               ((Filter.GetDeviceValue != null) ? ", has custom get device value" : ""));

            // Custom compare values
            if (Filter.CustomValues != null && Filter.CustomValues.Count > 0)
            {
                AddPmdValues(builder, "Custom CompareData=", Filter.CustomValues);
            }

            builder.AppendLine(base.ToString());

            return builder.ToString();
        }

        /// <summary>
        /// Items that are not PmdValue are skipped, and each value is formatted with the invariant
        /// culture. The trailing ", " and newline are written even when the list is null or empty.
        /// </summary>
        private void AddPmdValues(StringBuilder stringBuilder, string caption, IEnumerable<object> pmdValues)
        {
            stringBuilder.Append(caption);
            if (pmdValues != null)
            {
                foreach (PmdValue value in pmdValues.OfType<PmdValue>())
                {
                    stringBuilder.Append(CultureInfo.InvariantCulture, $" {value}");
                }
            }
            stringBuilder.AppendLine(", ");
        }
    }
}
