namespace Shared.Motor.DomainModel.Enums;

public enum OutputSide
{
    /// <summary>
    /// A is 0, so an unset output side reads as A.
    /// </summary>
    A,

    B,

    // no output side (the gearbox has none to choose), as 255 SimogearGearboxChecks sets it
    NoOutputSide
}
