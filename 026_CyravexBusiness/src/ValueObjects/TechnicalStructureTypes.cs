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

        HeadingFree
    }
}
