/*
 * Ordered list of restriction groups tagged with the simocode mlfb it was built for, a name fixed
 * at construction.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory
{
    public class SimocodeMaxPluggedModuleRestrictionGroupList : List<SimocodeMaxPluggedModuleRestrictionGroup>
    {
        public string ForSimocodeMlfb { get; }

        public SimocodeMaxPluggedModuleRestrictionGroupList(string forSimocodeMlfb)
        {
            ForSimocodeMlfb = forSimocodeMlfb;
        }
    }
}
