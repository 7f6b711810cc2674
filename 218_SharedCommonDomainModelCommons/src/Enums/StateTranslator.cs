namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Validation result translator for <see cref="ValidationResult"/>.
    /// </summary>
    public static class StateTranslator
    {
        /// <summary>
        /// Check that the given validation result state is ready to use.
        /// </summary>
        /// <returns>Returns true if the result is valid</returns>
        public static bool IsResultStateSuitable(this ValidationResult validationResult) => validationResult switch
        {
            ValidationResult.Ok => true,
            ValidationResult.Warning => true,
            ValidationResult.Irrelevant => true,
            _ => false,
        };
    }
}
