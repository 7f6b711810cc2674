/*
 * Maps a GearboxPlanetaryCategory value to the text id for its label. Eco, BalancedLine and
 * Precision each have a Sizer_ prefixed id built from the member name.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class GearboxPlanetaryCategoryEnumExtension
    {
        #region Methods

        public static string GetTextId(this GearboxPlanetaryCategory value)
        {
            switch (value)
            {
                // Each specific category id is Sizer_ID_GearboxPlanetaryCategory_ followed by the
                // member name.
                case GearboxPlanetaryCategory.Eco:
                    {
                        return "Sizer_ID_GearboxPlanetaryCategory_Eco";
                    }
                case GearboxPlanetaryCategory.BalancedLine:
                    {
                        return "Sizer_ID_GearboxPlanetaryCategory_BalancedLine";
                    }
                case GearboxPlanetaryCategory.Precision:
                    {
                        return "Sizer_ID_GearboxPlanetaryCategory_Precision";
                    }
                // Any falls through to default, so Any and all values without their own case
                // return the generic ID_Any id.
                case GearboxPlanetaryCategory.Any:
                default:
                    {
                        return "ID_Any";
                    }
            }
        }

        #endregion
    }
}
