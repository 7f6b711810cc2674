// Orders Dalrilin article numbers for the article lists (missing from the first commit).
using System.Collections.Generic;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Core
{
    /// <summary>
    /// Natural order, so that digit runs compare by value ("3RT2015" before "3RT2016", "-1AP01" before "-1AP10").
    /// </summary>
    internal class DalrilinMlfbComparer : IComparer<string>
    {
        private readonly NaturalStringComparer _comparer = new();

        public int Compare(string x, string y) => _comparer.Compare(x, y);
    }
}
