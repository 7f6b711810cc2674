/*
 * Holds a list of updateable articles as update input, with equality and hashing over the article
 * sequence and a clone of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.ApplicationServices.General.SS_UpdateArticles
{
    public sealed class UpdateArticlesInput : ICloneable<UpdateArticlesInput>, IEquatable<UpdateArticlesInput>
    {
        public IReadOnlyList<IUpdateableArticle> ListOfArticles { get; set; }

        /// <summary>
        /// ToArray fixes the cloned articles in a new array that the copy owns.
        /// </summary>
        public UpdateArticlesInput Clone() => new UpdateArticlesInput {
            ListOfArticles = ListOfArticles.CloneEnumerable().ToArray()
        };

        public override bool Equals(object obj) => Equals(obj as UpdateArticlesInput);

        public bool Equals(UpdateArticlesInput other)
        {
            // ReSharper disable once ArrangeMethodOrOperatorBody
            return other != null &&
               ListOfArticles.SequenceEqualSafe(other.ListOfArticles);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // Adds articles in order, so equal sequences give equal hashes, while the same
            // articles in another order usually hash differently.
            foreach (var article in ListOfArticles)
            {
                hashCode.Add(article);
            }
            return hashCode.ToHashCode();
        }
    }
}
