/*
 * Holds the string constants for the Sidoor product: a wildcard pattern for product matrix CSV
 * files, a folder name, catalog folder names, and dotted keys for the component and type groups.
 */
namespace Cyravex.Talnedor.Product.Sidoor.Core
{
    internal class Constants
    {
        /// <summary>
        /// The * wildcard matches any text between the fixed prefix and the .csv extension.
        /// </summary>
        public const string ProductMatrixFilePattern = "SIDOOR_Produktmatrix*.csv";
        public const string SidoorFolder = "SIDOOR";

        private const string Base = "Sidoor.";

        public struct Catalog
        {
            public struct Folder
            {
                public const string Controllers = "SidoorControllers";
                public const string PowerSupplies = "SidoorPowerSupplies";
                public const string Motors = "SidoorMotors";
            }
        }

        public struct Component
        {
            public const string Base = "Sidoor.Component.";
            public const string Controllers = "Sidoor.Component.Controllers";
            public const string PowerSupplies = "Sidoor.Component.PowerSupplies";
            public const string Motors = "Sidoor.Component.Motors";
            /// <summary>
            /// Carries the same value as Type.Base, so both names give the identical prefix.
            /// </summary>
            public const string Type = "Sidoor.Type.";
        }

        public struct Type
        {
            public const string Base = "Sidoor.Type.";
            public const string Controllers = "Sidoor.Type.Controllers";
            public const string PowerSupplies = "Sidoor.Type.PowerSupplies";
            public const string Motors = "Sidoor.Type.Motors";
        }
    }
}
