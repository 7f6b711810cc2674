/*
 * Checks component combinations against product-matrix constraints, each naming an Mlfb and the
 * Mlfbs it may not be combined with. IsCompatible looks only at the candidate's own constraints,
 * so it works in one direction. IsValidConfiguration checks each member against the rest, which
 * covers both directions. Example: if A forbids B, IsCompatible("B", ["A"]) is true, but
 * IsValidConfiguration(["A","B"]) is false.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation
{
  internal class Validator : ISidoorValidator
  {
    private readonly IEnumerable<SidoorConfigurationConstraint> _constraints;

    public Validator(IEnumerable<SidoorConfigurationConstraint> constraints)
    {
      this._constraints = constraints;
    }

    public bool IsCompatible(string mlfb, IEnumerable<string> otherComponentMlfbs)
    {
      var relevantConstraints = _constraints.Where(c => c.Mlfb == mlfb).ToList();
      return otherComponentMlfbs.All(compMlfb => !IsForbiddenBy(relevantConstraints, compMlfb));
    }

    public bool IsValidConfiguration(IEnumerable<string> configurationMlfbs)
    {
      var configurationMlfbList = configurationMlfbs.ToList();
      foreach (var mlfb in configurationMlfbList)
      {
        // Except also removes repeats, so a duplicated Mlfb is never checked against itself, and
        // an empty list passes.
        var otherComponents = configurationMlfbList.Except(new[] { mlfb });
        if(!IsCompatible(mlfb, otherComponents))
          return false;
      }

      return true;
    }


    public static ISidoorValidator CreateFromCsv(string filePath)
    {
      var productMatrixData = new CsvProductMatrixProvider(filePath).GetDataAsDataTable();
      return new Validator(new ConstraintLoader().LoadFrom(productMatrixData));
    }

    private static bool IsForbiddenBy(IEnumerable<SidoorConfigurationConstraint> constraints, string mlfb)
    {
      return constraints.Any(c => c.NotCompatibleWithMlfbs.Contains(mlfb));
    }
  }
}
