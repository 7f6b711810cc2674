/*
 * Names three IP67 connector kinds, M12, M17 and RJ45, fixed at 0 to 2.
 */
namespace Shared.Common.DomainModel.Commons.Enums
{
    public enum ConnectorType
    {
        M12Ip67 = 0,
        M17Ip67 = 1,
        Rj45Ip67 = 2
    }
}
