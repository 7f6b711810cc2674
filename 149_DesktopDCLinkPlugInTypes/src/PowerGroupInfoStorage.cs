/*
 * JSON-serialisable record of a power group's ID, power factors and calculation method, which Map
 * converts into the domain PowerGroupInfo.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.PlugIn.Types
{
    public class PowerGroupInfoStorage
    {
        public int GroupId { get; set; }

        public PowerFactorsStorage PowerFactors { get; set; }

        public PowerCalculationMethod CalculationMethod { get; set; }

        /// <summary>
        /// Newtonsoft fills the three values through this constructor, matching the parameter
        /// names.
        /// </summary>
        [JsonConstructor]
        public PowerGroupInfoStorage(int groupId, PowerFactorsStorage powerFactors, PowerCalculationMethod calculationMethod)
        {
            GroupId = groupId;
            PowerFactors = powerFactors;
            CalculationMethod = calculationMethod;
        }

        /// <summary>
        /// The axis IDs are not stored here. The caller supplies them at mapping time, and the
        /// nested factors are mapped along with them.
        /// </summary>
        internal PowerGroupInfo Map(IEnumerable<string> axisIds) =>
            new(groupId: GroupId,
                axisIds: axisIds,
                powerFactors: PowerFactors.Map(),
                calculationMethod: CalculationMethod);
    }
}
