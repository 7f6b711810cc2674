using System.Collections.Generic;
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Rules
{
    /// <summary>
    /// Supplies one rules group, applied to devices whose DeviceTypeId is SinumerikMc, that
    /// contains only RemoveMismatchedSoftwareAutoRule. Rules is an iterator, so each enumeration of
    /// it creates a new rule instance.
    /// </summary>
    public class SinumerikCncSoftwareRulesLoader : BaseRulesProvider
    {
        #region Methods

        public override IEnumerable<IRulesGroup> GetRulesGroups()
        {
            yield return CreateRulesGroup<Device>(d => d.DeviceTypeId == "SinumerikMc", Rules(), null);
        }

        private static IEnumerable<IRule> Rules()
        {
            yield return new RemoveMismatchedSoftwareAutoRule();
        }

        #endregion
    }
}
