/*
 * A serializable identifiable object that carries a container type string and an order flag. It
 * follows the same pattern as Article: setters report the old value through NotifyPropertyChanged,
 * and the serialization constructor reads the keys that GetObjectData writes.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.Business.Model;
using Cyravex.ComponentModel;


namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}, ContainerType={ContainerType}")]
    public class ArticleContainer : Identifiable
    {
        private string _containerType;
        private bool _isOrder;

        #region Constructors

        /// <summary>
        /// Unlike an Article, a new container starts with IsOrder set to true.
        /// </summary>
        public ArticleContainer(string containerType)
        {
            ContainerType = containerType;

            Type = nameof(ArticleContainer);
            IsOrder = true;
        }


        protected ArticleContainer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Both values go through the properties, so notifications fire during deserialization
            // as well; the keys must match the ones written in GetObjectData.
            ContainerType = info.GetString("ContainerType");
            IsOrder = info.GetBoolean("IsOrder");
        }

        #endregion

        #region Properties

        [Persistent]
        public string ContainerType
        {
            get { return _containerType; }
            set
            {
                // The old value is captured first so the notification can report it, and the
                // notification fires even when the value has not changed.
                var oldValue = _containerType;
                _containerType = value;
                NotifyPropertyChanged(() => ContainerType, oldValue);
            }
        }

        [Persistent]
        public bool IsOrder
        {
            get { return _isOrder; }
            set
            {
                var oldValue = _isOrder;
                _isOrder = value;
                NotifyPropertyChanged(() => IsOrder, oldValue);
            }
        }

        #endregion


        public override object Clone()
        {
            // The clone is built with a direct constructor call rather than a factory, which sets
            // Type and IsOrder to true before CopyPropertiesTo runs on it.
            var clone = new ArticleContainer(ContainerType);
            CopyPropertiesTo(clone);
            return clone;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);
            info.AddValue("ContainerType", ContainerType);
            info.AddValue("IsOrder", IsOrder);
        }


        #region Implementation of IUpdateable

        public void Update(object obj)
        {
            // Subclasses pass this check; null or any other type throws ArgumentException before
            // base.Update is called.
            var container = obj as ArticleContainer;
            if (null == container)
            {
                throw new ArgumentException("obj is not of type ArticleContainer");
            }

            base.Update(obj);
        }

        #endregion
    }
}
