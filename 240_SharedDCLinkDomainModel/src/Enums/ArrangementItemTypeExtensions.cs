namespace Shared.DCLink.DomainModel.Enums
{
    /// <summary>
    /// Extensões para o <see cref="ArrangementItemType"/>.
    /// </summary>
    public static class ArrangementItemTypeExtensions
    {
        /// <summary>
        /// Indica se o tipo de item de arranjo pode ser vizinho de um afastamento.
        /// </summary>
        /// <param name="type">Tipo de item do arranjo.</param>
        /// <returns>Se ele pode ser vizinho de um afastamento.</returns>
        public static bool IsValidClearanceNeighbour(this ArrangementItemType type)
        {
            // Clearances and jumpers cannot sit beside a clearance; every other type, including
            // any value added to the enum later, is accepted by default.
            switch (type)
            {
                case ArrangementItemType.Clearance:
                case ArrangementItemType.Splitter:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Indica se o item do arranjo é um módulo de aterramento ou um módulo BLF.
        /// </summary>
        /// <param name="type">Tipo de  item do arranjo.</param>
        /// <returns>Se o item do arranjo é um módulo de aterramento ou um módulo BLF.</returns>
        public static bool IsAimOrBlf(this ArrangementItemType type)
        {
            // Only these two types return true; any other value, including new enum members,
            // returns false.
            switch (type)
            {
                case ArrangementItemType.ActiveInterfaceModule:
                case ArrangementItemType.BasicLineFilter:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Indica se o item do arranjo é um módulo de linha.
        /// </summary>
        /// <param name="type">Tipo de item de arranjo.</param>
        /// <returns>Se o item do arranjo é um módulo de linha.</returns>
        public static bool IsLineModule(this ArrangementItemType type)
        {
            return type == ArrangementItemType.LineModule;
        }

        /// <summary>
        /// Indica se o item do arranjo é um módulo de motor.
        /// </summary>
        /// <param name="type">Tipo de item do arranjo.</param>
        /// <returns>Se o item do arranjo é um módulo de motor.</returns>
        public static bool IsMotorModule(this ArrangementItemType type)
        {
            return type == ArrangementItemType.MotorModule;
        }
    }
}
