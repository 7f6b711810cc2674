/*
 * Maps DRIVE-CLiQ article types to UI text ids. Cables get the cable text and accessories the
 * "other" text; no other type has an entry.
 */
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.UI.Backend.EnumMappers;

public class ConnectionTypeEnumMapper : EnumMapperBase<DriveCliqArticleType>
{
    public ConnectionTypeEnumMapper() : base(new Dictionary<DriveCliqArticleType, string>(6)
    {
        { DriveCliqArticleType.Cable, "ID_DriveCliqConnectionType_Cable" },
        { DriveCliqArticleType.Accessories, "ID_DriveCliqConnectionType_Other" }
    })
    {
    }
}
