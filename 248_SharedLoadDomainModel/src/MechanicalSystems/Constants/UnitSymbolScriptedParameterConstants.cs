/*
 * Short tag strings, mostly lowercase words or abbreviations such as internal, payload, sp or
 * mech. BeltFriction and ChainFriction equal Belt or Chain, then a comma, then Friction.
 * AdditionalLoad and AdditionalMotor also join two parts with a comma, so splitting any of these
 * on commas gives two pieces. ToolOrPiece mixes cases and contains a slash, N_UpperCase and
 * L_UpperCase are single capitals, and Zero is the digit 0 as text.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

public static class UnitSymbolScriptedParameterConstants
{
    public const string Internal = "internal";
    public const string PayLoad = "payload";
    public const string Chain = "chain";
    public const string Belt = "belt";
    public const string Carriage = "carriage";
    public const string BeltFriction = "belt,fr";
    public const string ChainFriction = "chain,fr";
    public const string Compensation = "comp";


    public const string Spindle = "sp";
    public const string Friction = "fr";
    public const string Counter = "counter";
    public const string MechanicalSystem = "mech";
    public const string Wheel = "wheel";
    public const string Pinion = "pinion";
    public const string AdditionalLoad = "add,load";
    public const string AdditionalMotor = "add,motor";
    public const string Ext2 = "ext2";
    public const string Sprocket = "sprocket";
    public const string Roller = "roller";
    public const string Resistance = "r";
    public const string Com = "com";
    public const string Resultant = "resultant";
    public const string Zero = "0";
    public const string F_LowerCase = "f";
    public const string N_UpperCase = "N";
    public const string L_UpperCase = "L";
    public const string Shaft = "shaft";
    public const string Sliding = "sliding";
    public const string Motor = "motor";
    public const string s = "s";
    public const string Limit = "limit";
    public const string Sheave = "sheave";
    public const string ToolOrPiece = "Tool/Piece";
}
