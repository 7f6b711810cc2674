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
        Lean
    }
}
