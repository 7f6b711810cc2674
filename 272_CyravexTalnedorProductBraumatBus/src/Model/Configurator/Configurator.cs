namespace Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator
{
    /// <summary>
    /// How the area's software is delivered; Undefined is the first member and so the default value
    /// until a choice is made.
    /// </summary>
    public enum DeliveryMode
    {
        Undefined,
        Dvd,
        Download,
        // Names that the files of another version use (AreaPage, the corrections): Unknown is Undefined; an order
        // without hardware is a mode of its own, which the delivery-mode option does not offer.
        NoHardware,
        Unknown = Undefined,
    }
    public enum HardwareMode
    {
        Yes,
        No,
    }
    public enum ServerKind
    {
        Redundant,
        Single,
        Lean,
        // Names that the files of another version use for the same three kinds (one text key each: Redundant, Single,
        // Lean): the standard server is the single one.
        Standard = Single,
        StandardServer = Single,
        RedundantServer = Redundant
    }
}
