/*
 * Maps the two combi slot expansion values to Sizer-prefixed label identifiers and passes that
 * table to EnumMapperBase<CombiSlotType>; the sealed class adds nothing beyond it.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    public sealed class CombiSlotTypeEnumMapper : EnumMapperBase<CombiSlotType>
    {
        public CombiSlotTypeEnumMapper()
            : base(
                new Dictionary<CombiSlotType, string>
                {
                    { CombiSlotType.Expansion1, "Sizer_ID_LineModule_Combi_Expansion1_Label" },
                    { CombiSlotType.Expansion2, "Sizer_ID_LineModule_Combi_Expansion2_Label" },
                })
        { }
    }
}
