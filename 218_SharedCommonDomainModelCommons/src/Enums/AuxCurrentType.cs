namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Auxilliary current type
    /// </summary>
    public enum AuxCurrentType
    {
        /// <summary>
        /// Brake24V
        /// </summary>
        Brake24V,

        /// <summary>
        /// Encoder
        /// </summary>
        Encoder
    }
}
