namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Function complete type of combi line-module, which are noted at the side
    /// of TRC130-11 line-module using label printed on it.
    /// </summary>
    public enum FunctionModule
    {
        /// <summary>
        /// Zero is the unset value. The functions follow implicitly from 1.
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// Safety control
        /// </summary>
        SC,
        /// <summary>
        /// Energy buffer control
        /// </summary>
        EBC,
        /// <summary>
        /// Temperature control
        /// </summary>
        TC,
        /// <summary>
        /// Sinamics integrated
        /// </summary>
        EMM,
        /// <summary>
        /// Basic functions
        /// </summary>
        BP,
    }
}
