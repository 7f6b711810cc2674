namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Explosion protection dust portfolio
    /// </summary>
    public enum ExplosionProtectionDustPortfolio
    {
        /// <summary>
        /// none
        /// </summary>
        None,

        /// <summary>
        /// EX TC zone 22
        /// </summary>
        Ex_tc_Zone22,

        /// <summary>
        /// EX TB zone 21
        /// </summary>
        Ex_tb_Zone21
    }
}
