namespace Cyravex.Business.ValueObjects
{
    /// <summary>
    /// Kind of a technical structure entry, exposed as ITechnicalStructureObject.Type.
    /// </summary>
    public enum TechnicalStructureTypes
    {
        Header,

        Num,

        Bool,

        Text,

        Remark,

        Block,

        HeadingFree,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        Communication,
        Group
    }
}
