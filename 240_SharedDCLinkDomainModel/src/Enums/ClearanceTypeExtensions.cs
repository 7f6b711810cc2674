namespace Shared.DCLink.DomainModel.Enums
{
    /// <summary>
    /// Extensões para <see cref="ClearanceType"/>.
    /// </summary>
    public static class ClearanceTypeExtensions
    {
        /// <summary>
        /// Recupera o número de módulos (referências) associados ao tipo de afastamento.
        /// </summary>
        /// <param name="type">Tipo de afastamento do arranjo.</param>
        /// <returns>Número de módulos (referências) associados ao tipo de afastamento.</returns>
        public static int GetArticleCount(this ClearanceType type)
        {
            // Example: Clearance gives 0, Jumper gives 1 and every other type gives 2, including
            // values added to the enum later.
            var count = 0;
            if (type != ClearanceType.Clearance)
                count = type == ClearanceType.Jumper ? 1 : 2;

            return count;
        }
    }
}
