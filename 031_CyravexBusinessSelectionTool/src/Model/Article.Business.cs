/*
 * A serializable article keyed by its Mlfb, with an order flag and a proposed order quantity. Each
 * setter stores the new value, then reports the old one through NotifyPropertyChanged. The
 * serialization constructor and GetObjectData read and write these three values under the same
 * keys, after the base class has handled its own data.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Cyravex.Business.Model;
using Cyravex.Collections.Specialized;
using Cyravex.ComponentModel;

namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Mlfb={Mlfb}, Type={Type}, Sorting={Sorting}")]
    public class Article : Identifiable, IArticle
    {
        #region Member fields

        private bool   _isOrder;
        private string _mlfb;
        private int    _proposedOrderQuantity;

        #endregion


        /// <summary>
        /// A new article starts with IsOrder false, the field default, and a proposed quantity of
        /// 1. Type is the literal class name, even for subclasses.
        /// </summary>
        public Article(string mlfb)
        {
            Mlfb = mlfb;
            Type = nameof(Article);
            ProposedOrderQuantity = 1;
        }


        protected Article(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Because the values are assigned through the properties, change notifications are
            // also raised while deserializing.
            IsOrder = info.GetBoolean("IsOrder");
            Mlfb = info.GetString("Mlfb");
            ProposedOrderQuantity = info.GetInt32("ProposedOrderQuantity");
        }


        #region Properties

        [Persistent]
        public bool IsOrder
        {
            get { return _isOrder; }
            set
            {
                // There is no equality check, so a notification is raised even when the value is
                // unchanged.
                var oldValue = _isOrder;
                _isOrder = value;
                NotifyPropertyChanged(() => IsOrder, oldValue);
            }
        }

        [Persistent]
        public string Mlfb
        {
            get { return _mlfb; }
            set
            {
                var oldValue = _mlfb;
                _mlfb = value;
                NotifyPropertyChanged(() => Mlfb, oldValue);
            }
        }

        [Persistent]
        public int ProposedOrderQuantity
        {
            get { return _proposedOrderQuantity; }
            set
            {
                var oldValue = _proposedOrderQuantity;
                _proposedOrderQuantity = value;
                NotifyPropertyChanged(() => ProposedOrderQuantity, oldValue);
            }
        }

        #endregion


        #region IArticle Members

        public override object Clone()
        {
            // The copy is created through SolutionFactory with the same Mlfb rather than by this
            // constructor, and CopyPropertiesTo is then called on it.
            var article = SolutionFactory.CreateArticle(Mlfb);
            CopyPropertiesTo(article);
            return article;
        }

        #endregion


        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);
            // These keys must stay identical to the ones read in the serialization constructor;
            // SerializationInfo.GetBoolean and the other getters throw if a key is missing.
            info.AddValue("IsOrder", IsOrder);
            info.AddValue("Mlfb", Mlfb);
            info.AddValue("ProposedOrderQuantity", ProposedOrderQuantity);
        }


        public override string ToString()
        {
            return "Id=" + Id + ";Mlfb=" + Mlfb;
        }


        public void Update(object obj)
        {
            // The as cast also accepts subclasses of Article. Null or any other type throws before
            // base.Update runs.
            var article = obj as Article;
            if (null == article)
            {
                throw new ArgumentException("obj is not of type Article");
            }

            base.Update(obj);
        }
    }
}
