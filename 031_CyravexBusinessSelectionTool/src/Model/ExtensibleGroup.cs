/*
 * Adds a persistent GroupTypeId string to Project and carries it through construction, runtime
 * serialization and cloning. The serialization constructor reads the value under the key
 * "GroupTypeId" that GetObjectData writes, so the two keys must stay equal. The setter raises
 * change notification with the previous value.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable, DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
    public class ExtensibleGroup : Project
    {
        public ExtensibleGroup(string name, string groupTypeId)
            : this(name, groupTypeId, "ExtensibleGroup") { }

        protected ExtensibleGroup(string name, string groupTypeId, string type)
            : base(name, type)
        {
            // The constructor rejects null, but the GroupTypeId setter does not, so null can still
            // be assigned later.
            if (groupTypeId == null)
                throw new ArgumentNullException();
            GroupTypeId = groupTypeId;
        }

        protected ExtensibleGroup(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            GroupTypeId = info.GetString("GroupTypeId");
        }

        private string _groupTypeId;

        [Persistent]
        public string GroupTypeId
        {
            get => _groupTypeId;

            set
            {
                var oldValue = _groupTypeId;
                _groupTypeId = value;
                NotifyPropertyChanged(() => GroupTypeId, oldValue);
            }
        }

        public override object Clone()
        {
            var result = new ExtensibleGroup(Name, GroupTypeId);
            // Name and GroupTypeId go through the constructor; the rest is left to
            // CopyPropertiesTo.
            CopyPropertiesTo(result);
            return result;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            base.GetObjectData(info, context);
            info.AddValue("GroupTypeId", GroupTypeId);
        }
    }
}
