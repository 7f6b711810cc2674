/*
 * Gives the base mapper a fixed table that pairs each of the three clearance types with its text
 * resource id, built once per mapper instance.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.Enums;

namespace Desktop.DCLink.UI.Backend.EnumMappers;

public class ClearanceEnumMapper : EnumMapperBase<ClearanceType>
{
    public ClearanceEnumMapper()
        : base(new Dictionary<ClearanceType, string>
        {
            { ClearanceType.Adapter, "ID_DCLink_Clearance_DcLinkAdapter" },
            { ClearanceType.Jumper, "ID_DCLink_Clearance_Jumper" },
            { ClearanceType.Clearance, "ID_DCLink_Clearance_Clearence" }
        })
    {
    }
}
