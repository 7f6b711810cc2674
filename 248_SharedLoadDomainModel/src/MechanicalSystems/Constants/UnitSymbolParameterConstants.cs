/*
 * Single-character symbol strings for parameter kinds, mostly Latin letters plus the Greek α, η,
 * μ, ρ and φ and the letter ß. Angleß and Angleφ carry those characters in their identifiers,
 * which C# accepts. Length holds an uppercase I, not a lowercase l or the digit 1.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

public static class UnitSymbolParameterConstants
{
    public const string Acceleration = "a";
    public const string Mass = "m";
    public const string Force = "F";
    public const string Inertia = "J";
    public const string Angle = "α";
    public const string Torque = "M";
    public const string Efficiency = "η";
    public const string Diameter = "D";
    public const string Coefficient = "μ";
    public const string Angleß = "ß";
    public const string Reeving = "S";
    public const string Length = "I";
    public const string Density = "ρ";
    public const string Height = "h";
    public const string Number = "N";
    public const string NumberZ = "z";
    public const string Pitch = "p";
    public const string Center = "R";
    public const string Angleφ = "φ";
    public const string Ratio = "i";
    public const string W_LowerCase = "w";
    public const string C_LowerCase = "c";
    public const string F_LowerCase = "f";
    public const string r_LowerCase = "r";
}
