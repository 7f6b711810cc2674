using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.SelectionTool.Services
{
    /// <summary>
    /// Stored filter choices per catalog item or device family id: each entry maps a selection type id
    /// to the value that a new decision graph is preset with.
    /// </summary>
    public class FilterSettings : Dictionary<string, Dictionary<string, object>>
    {
        /// <summary>
        /// The entries stored for the id; none when nothing is stored for it.
        /// </summary>
        public IEnumerable<KeyValuePair<string, object>> GetSettings(string id)
        {
            return id != null && TryGetValue(id, out var settings) ? settings : Enumerable.Empty<KeyValuePair<string, object>>();
        }
    }
}
