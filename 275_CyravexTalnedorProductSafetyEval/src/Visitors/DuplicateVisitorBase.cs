using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Class, where methods are stored, used by more than one duplicate visitor.
    /// For example <see cref="DuplicateAreaVisitor"/>
    /// </summary>
    public class DuplicateVisitorBase : ModelBaseVisitor {
        /// <summary>
        /// Counts up from 1 until the name is unused, e.g. with "Zone (1)" taken for "Zone" the
        /// result is "Zone (2)"; the source name itself is never returned.
        /// </summary>
        internal string GetNewName(IEnumerable<string> allNames, string sourceName) {
            var i = 0;
            string name;
            var allNamesList = allNames.ToList();
            do {
                i++;
                name = NextName(sourceName, i);
            } while (allNamesList.Contains(name));

            return name;
        }

        private static string NextName(string sourceName, int i) {
            return $"{sourceName} ({i})";
        }
    }
}
