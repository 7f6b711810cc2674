/*
 * Maps a ConnectorType to the text id for its label. The switch has ids for M12, M17 and RJ45 at
 * IP67, and any other value returns the "<unknown>" placeholder.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class EncoderConnecterTypeEnumExtension
    {
        public static string GetTextId(this ConnectorType value)
        {
            switch (value)
            {
                case ConnectorType.M12Ip67:
                    return "ID_M12_IP67";
                case ConnectorType.M17Ip67:
                    return "ID_M17_IP67";
                case ConnectorType.Rj45Ip67:
                    return "ID_RJ45_IP67";
                default:
                    return "<unknown>";
            }
        }
    }
}
