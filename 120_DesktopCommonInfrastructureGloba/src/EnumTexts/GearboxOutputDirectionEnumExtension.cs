/*
 * Maps a GearboxOutputDirection value to the text id for its label. Axial and Angled have their
 * own Sizer_ prefixed ids, and everything else shares the generic ID_Any id.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class GearboxOutputDirectionEnumExtension
    {
        #region Methods

        public static string GetTextId(this GearboxOutputDirection value)
        {
            switch (value)
            {
                case GearboxOutputDirection.Axial:
                    {
                        return "Sizer_ID_GearboxOutputDirection_Axial";
                    }
                case GearboxOutputDirection.Angled:
                    {
                        return "Sizer_ID_GearboxOutputDirection_Angled";
                    }
                // Any shares the default block, so Any and every value other than Axial or Angled
                // return ID_Any.
                case GearboxOutputDirection.Any:
                default:
                    {
                        return "ID_Any";
                    }
            }
        }

        #endregion
    }
}
