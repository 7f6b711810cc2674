/*
 * Immutable pairing of one article Mlfb with the controller Mlfbs it cannot be combined with, as
 * ConstraintLoader builds it from one matrix column.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation
{
    public class SidoorConfigurationConstraint
    {
        public SidoorConfigurationConstraint(string mlfb, IEnumerable<string> notCompatibleWithMlfbs)
        {
            Mlfb = mlfb;
            NotCompatibleWithMlfbs = notCompatibleWithMlfbs;
        }

        public string Mlfb { get; }
        public IEnumerable<string> NotCompatibleWithMlfbs { get; }
    }
}
