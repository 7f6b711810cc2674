/*
 * Holds the updated articles and error messages from an article update, with settable lists, an
 * array-based Clone and sequence-based equality and hashing.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.ApplicationServices.General.SS_UpdateArticles
{
    public class UpdateArticlesResult : EqualityComparerBase<UpdateArticlesResult>, ICloneable<UpdateArticlesResult>
    {
        public IReadOnlyList<UpdatedDeviceArticles> UpdatedArticles { get; set; }

        public IReadOnlyList<string> Errors { get; set; }
        
        public UpdateArticlesResult Clone()
        {
            return new UpdateArticlesResult
            {
                UpdatedArticles = (IReadOnlyList<UpdatedDeviceArticles>)UpdatedArticles.ToArray().Clone(),
                Errors = (IReadOnlyList<string>)Errors.ToArray().Clone()
            };
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (this == null) return false;
            if (obj == null) return false;

            if (obj is UpdateArticlesResult updateArticlesResult)
            {
                // Both lists are compared element by element, in order, through SequenceEqualSafe.
                if (!UpdatedArticles.SequenceEqualSafe(updateArticlesResult.UpdatedArticles))
                    return false;
                
                if (!Errors.SequenceEqualSafe(updateArticlesResult.Errors))
                    return false;
            }
            else { return false; }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash is 17 plus the sum of the element hashes of both lists, since prev is an
            // int whose hash is itself. For example, articles hashing to 5 and 7 with no errors
            // give 29. The sum ignores order, which still agrees with the order-sensitive Equals.
            int hash = 17; // "random" initialization for a calculated hashvalue

            hash += UpdatedArticles.Aggregate(0, (prev, cur) => cur.GetHashCode() + prev.GetHashCode());
            hash += Errors.Aggregate(0, (prev, cur) => cur.GetHashCode() + prev.GetHashCode());

            return hash;
        }
    }
}
