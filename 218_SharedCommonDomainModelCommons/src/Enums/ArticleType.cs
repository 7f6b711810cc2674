namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Article types.
    /// </summary>
    public enum ArticleType
    {
        /// <summary>
        /// Zero, and the default for an unset field. A valid stream has exactly one primary
        /// product.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// Primary product article type as in database. Only one primary product is exists in an ArticleStream.
        /// </summary>
        PrimaryProduct = 1,

        /// <summary>
        /// Additional product article type as stored in the database. Multiple additional product can exists in a ArticleStream.
        /// </summary>
        AdditionalProduct = 2,

        // The names 180's motor gives the primary article of its motor, inverter and adapter containers, their options, and the primary articles that 180's drive-train networks pair.
        Motor = PrimaryProduct,
        Inverter = PrimaryProduct,
        SingleArticle = PrimaryProduct,
        Normal = PrimaryProduct,
        Option = AdditionalProduct,
        Generic = PrimaryProduct,
        // The names 149's DC link devices give their main (drive, contributing) and additional (consumable, accessory) articles.
        Drive = PrimaryProduct,
        Contributing = PrimaryProduct,
        Consumable = AdditionalProduct,
        AccessoryMaterial = AdditionalProduct
    }
}
