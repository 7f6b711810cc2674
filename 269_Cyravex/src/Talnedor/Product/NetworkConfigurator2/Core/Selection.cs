using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Core
{
    /// <summary>
    /// Container that combines two sets to represent a selection.
    /// </summary>
    public class Selection
    {
        /// <summary>
        /// Both inputs are copied into new sets, so duplicates collapse and later changes to the
        /// source sequences have no effect.
        /// </summary>
        public Selection(IEnumerable<string> selected, IEnumerable<string> inactive)
        {
            Inactive = new HashSet<string>(inactive);
            Selected = new HashSet<string>(selected);
        }

        /// <summary>
        /// Gets the empty selection (instance).
        /// </summary>
        public static Selection Empty { get; } = new Selection(Enumerable.Empty<string>(), Enumerable.Empty<string>());

        /// <summary>
        /// Gets the set of inactive items.
        /// </summary>
        /// <value>
        /// The inactive.
        /// </value>
        public ISet<string> Inactive { get; }
        /// <summary>
        /// Gets the set of selected items.
        /// </summary>
        /// <value>
        /// The selected.
        /// </value>
        public ISet<string> Selected { get; }
    }
}
