/*
 * Holds the rated and maximum current of an expansion Combi motor module. It adds no members, so
 * equality comes from the base, and Clone returns the concrete type.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.LineModule.ProductData.Combi;

public class ExpansionCombiMotorModuleData : BaseCombiMotorModuleData
{
    public ExpansionCombiMotorModuleData(SZDouble ratedCurrent, SZDouble maxCurrent) : base(ratedCurrent, maxCurrent)
    {
    }

    public override ExpansionCombiMotorModuleData Clone()
    {
        return new ExpansionCombiMotorModuleData(RatedCurrent, MaxCurrent);
    }
}
