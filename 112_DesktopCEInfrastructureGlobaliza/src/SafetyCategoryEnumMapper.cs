/*
 * Maps the Basic, Extended and Advanced safety categories to UI text resource identifiers and
 * passes that table to EnumMapperBase through its constructor.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using System.Collections.Generic;

namespace Desktop.CE.Infrastructure.Globalization
{
    public class SafetyCategoryEnumMapper : EnumMapperBase<SafetyCategory>
    {
        /// <summary>
        /// None gets an empty string rather than an identifier, unlike the other three entries.
        /// </summary>
        public SafetyCategoryEnumMapper() : base (new Dictionary<SafetyCategory, string>
        {
            { SafetyCategory.Basic, "ID_SafetyCategory_Basic" },
            { SafetyCategory.Extended, "ID_SafetyCategory_Extended" },
            { SafetyCategory.Advanced, "ID_SafetyCategory_Advanced" },
            { SafetyCategory.None, string.Empty }
        })
        { }
    }
}
