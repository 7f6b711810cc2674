using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class TechnologyFieldbusEnumExtension
    {
        #region Methods

        /// <summary>
        /// Undetermined maps to "ID_Any". Any value without a case returns an empty string, which
        /// the caller gets as an ID.
        /// </summary>
        public static string GetTextId(this TechnologyFieldbus TechnologyFieldbus)
        {
            var result = "";
            switch (TechnologyFieldbus)
            {
                // These IDs use mixed-case spellings such as "CanOpen" and "UssModbus" that differ
                // from the enum names, so they must match the translation keys as written.
                case TechnologyFieldbus.Undetermined:
                    {
                        result = "ID_Any";
                        break;
                    }
                case TechnologyFieldbus.ASi:
                    {
                        result = "ID_Technology_Fieldbus_ASi";
                        break;
                    }
                case TechnologyFieldbus.CANOpen:
                    {
                        result = "ID_Technology_Fieldbus_CanOpen";
                        break;
                    }
                case TechnologyFieldbus.EtherCAT:
                    {
                        result = "ID_Technology_Fieldbus_EtherCat";
                        break;
                    }
                case TechnologyFieldbus.IOControlled:
                    {
                        result = "ID_Technology_Fieldbus_IoControlled";
                        break;
                    }
                case TechnologyFieldbus.PROFIBUS:
                    {
                        result = "ID_Technology_Fieldbus_Profibus";
                        break;
                    }
                case TechnologyFieldbus.PROFINET:
                    {
                        result = "ID_Technology_Fieldbus_Profinet";
                        break;
                    }
                case TechnologyFieldbus.USSModbus:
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
