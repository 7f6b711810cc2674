/*
 * Holds a list of order numbers copied from the input when constructed. IsEqualTo compares two
 * alternatives element by element, in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class MigrationAlternative
    {
        public MigrationAlternative(IEnumerable<string> mlfbs)
        {
            Mlfbs = mlfbs.ToList();
        }

        public IEnumerable<string> Mlfbs { get; }

        public bool IsEqualTo(MigrationAlternative other)
        {
            return Mlfbs.SequenceEqual(other.Mlfbs);
        }
    }
}
