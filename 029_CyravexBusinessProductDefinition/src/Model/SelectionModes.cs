namespace Cyravex.Business.ProductDefinition.Model;

public enum SelectionModes
{
    Single,
    Multi,
    SingleCount,
    MultiCount,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Multiple
}
