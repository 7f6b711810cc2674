namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Explosion protection gas portfolio
    /// </summary>
    public enum ExplosionProtectionGasPortfolio
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// EX EC zone 2
        /// </summary>
        Ex_ec_Zone2,

        /// <summary>
        /// EX DB zone 1
        /// </summary>
        Ex_db_Zone1
    }
}
