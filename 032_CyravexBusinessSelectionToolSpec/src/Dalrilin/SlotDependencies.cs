/*
 * Fixed read-only map between slot names: 3RT1 keys with 8 or 9 map to the 4 or 5 name with the
 * same letter suffix, and 3RT2_6a maps to 3RT2_6.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.Dalrilin
{
    public static class SlotDependencies
    {
        public static readonly IReadOnlyDictionary<string, string> Table = new Dictionary<string, string>()
        {
            {"3RT1_8", "3RT1_4"},
            {"3RT1_8a", "3RT1_4a"},
            {"3RT1_8b", "3RT1_4b"},
            {"3RT1_8c", "3RT1_4c"},
            {"3RT1_9", "3RT1_5"},
            {"3RT1_9a", "3RT1_5a"},
            {"3RT1_9b", "3RT1_5b"},
            {"3RT1_9c", "3RT1_5c"},
            {"3RT2_6a", "3RT2_6"}
        };
    }
}
