/*
 * Holds a boolean value together with an editable flag and serializes both through custom
 * ISerializable handling, writing and reading them under the keys "Value" and "IsEditable". The
 * deserialization constructor reads back exactly the keys GetObjectData writes, so renaming a key
 * on one side alone breaks loading.
 */
using System;
using System.Runtime.Serialization;


namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    [Serializable]
    public class PinableBool : ISerializable
    {
        #region Protected Variables

        /// <summary>
        /// Backing field for the virtual Value property, so an override can change access without
        /// touching the stored bit.
        /// </summary>
        private bool _value;

        #endregion

        #region Public Properties

        public virtual bool Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public virtual bool IsEditable { get; set; }
        #endregion
        #region Constructors and Destructors

        public PinableBool()
        {
        }
        public PinableBool(bool value, bool isEditable)
        {
            Value = value;
            IsEditable = isEditable;
        }
        /// <summary>
        /// Called by the formatter when loading; GetValue throws if either key is missing from the
        /// stream.
        /// </summary>
        public PinableBool(SerializationInfo info, StreamingContext context)
        {
            Value = (bool)info.GetValue("Value", typeof(bool));
            IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
        }

        #endregion

        #region Public Methods

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Rejects a null SerializationInfo before any AddValue call would fail on it.
            if (null == info)
                throw new ArgumentNullException("info");

            info.AddValue("Value", Value, typeof(bool));
            info.AddValue("IsEditable", IsEditable, typeof(bool));
        }

        #endregion
    }
}
