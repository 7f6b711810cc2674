// ReSharper disable once CheckNamespace

namespace Shared.Common.Infrastructure.Commons.Persistence;

#pragma warning disable IDE1006
/// <summary>
/// Inside the <see cref="PersistedArticleType"/>, the value "Is Primary Article" should receive the value "1".
/// We have to keep this for backward compatibility, because this value is written in the persistence of user defined articles.
/// </summary>
/// <remarks>
/// This is an exceptional case.
/// Usually we design all mappings that are no 1:1 mappings by Enum, such as it is done for unit mappings for example.
/// But here we have a very limited set of needed values. As long as the limited set of used values is the same, the mapping is optimal, because it is direct.
/// </remarks>
public static class CommonGraphPropertyValues
{
    /// <summary>
    /// Must stay "1", matching the integer value of PersistedArticleType.PrimaryProduct, because
    /// stored user-defined articles hold this text.
    /// </summary>
    public const string IsPrimaryArticleTrue = "1";
}
#pragma warning restore IDE1006
