/*
 * Extends the inherited article properties with a connection type and an optional length, and
 * includes both in equality and hashing. Two instances match only when the base comparison holds
 * and both added values agree.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Article;
using Siemens.Sizer.Significance;
using System;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects
{
    internal class DriveCliqConnectionArticleProperties : ArticleProperties, IEquatable<DriveCliqConnectionArticleProperties>
    {
        
        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), Type, Length);
        }

        public ArticleAtConnectionType Type { get; set; }
        public SZDouble? Length { get; set; }

        public bool Equals(DriveCliqConnectionArticleProperties? other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return base.Equals(other) && Type == other.Type && Length == other.Length;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must be identical, so through this overload an instance of a
            // derived class never equals this one, even when all the values match.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((DriveCliqConnectionArticleProperties)obj);
        }
    }
}
