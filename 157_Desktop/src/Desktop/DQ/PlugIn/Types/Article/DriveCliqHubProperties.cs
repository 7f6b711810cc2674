/*
 * Hub properties extend ArticleStoreProperties with a creation time, a comment and a temporary id,
 * and compare by value. Equals checks the base state plus these three members, and GetHashCode
 * mixes the same values.
 */
using Shared.Common.PlugIn.Article;
// using Shared.Common.PlugIn.Common; -- no part declares this namespace and no type from it is used here

// ReSharper disable once CheckNamespace
namespace Desktop.DQ.PlugIn.Types.Article;

internal class DriveCliqHubProperties : ArticleStoreProperties, IEquatable<DriveCliqHubProperties>
{
    public DateTime CreationTime { get; set; }
    public string Comment { get; set; }

    public string TemporaryId { get; set; }

    public bool Equals(DriveCliqHubProperties other)
    {
        if (other == null)
        {
            return false;
        }
            
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return base.Equals(other) &&
               CreationTime == other.CreationTime &&
               Comment == other.Comment &&
               TemporaryId == other.TemporaryId;
    }

    /// <summary>
    /// The as cast yields null for null or another type, which the typed Equals turns into false. A
    /// derived-class instance is still cast and compared.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as DriveCliqHubProperties);

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(CreationTime);
        hash.Add(Comment);
        hash.Add(TemporaryId);
        return hash.ToHashCode();
    }
}
