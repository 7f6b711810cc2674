/*
 * Maps a TechnologyFieldbus value to the text id for its label. Any uses the generic ID_Any. The
 * other fieldbuses get ID_Technology_Fieldbus_ followed by a shortened name. A value with no case
 * returns an empty string.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class TechnologyFieldbusEnumExtension
    {
        #region Methods

        /// <summary>
        /// The parameter has the same name as its type. C# still reads TechnologyFieldbus.Any and
        /// the other case labels as enum members.
        /// </summary>
        public static string GetTextId(this TechnologyFieldbus TechnologyFieldbus)
        {
            // The empty start value is what comes back when no case matches.
            var result = "";
            switch (TechnologyFieldbus)
            {
                case TechnologyFieldbus.Any:
                    {
                        result = "ID_Any";
                        break;
                    }
                case TechnologyFieldbus.AS_i:
                    {
                        result = "ID_Technology_Fieldbus_ASi";
                        break;
                    }
                case TechnologyFieldbus.CanOpen:
                    {
                        result = "ID_Technology_Fieldbus_CanOpen";
                        break;
                    }
                case TechnologyFieldbus.EtherCat:
                    {
                        result = "ID_Technology_Fieldbus_EtherCat";
                        break;
                    }
                case TechnologyFieldbus.IoControlled:
                    {
                        result = "ID_Technology_Fieldbus_IoControlled";
                        break;
                    }
                // Some id suffixes differ from the member names. Profibus_dp becomes Profibus,
                // AS_i becomes ASi, and USS_Modbus_RTU becomes UssModbus, so the resource keys
                // must use these spellings.
                case TechnologyFieldbus.Profibus_dp:
                    {
                        result = "ID_Technology_Fieldbus_Profibus";
                        break;
                    }
                case TechnologyFieldbus.Profinet:
                    {
                        result = "ID_Technology_Fieldbus_Profinet";
                        break;
                    }
                case TechnologyFieldbus.USS_Modbus_RTU:
                    {
                        result = "ID_Technology_Fieldbus_UssModbus";
                        break;
                    }
            }

            return result;
        }

        #endregion
    }
}
