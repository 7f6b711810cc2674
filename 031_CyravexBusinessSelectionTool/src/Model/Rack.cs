/*
 * Models a rack article that adds a persisted RackType to its Article base and reads slot names
 * from a property stored on the article. RackType is written to and read from the serialization
 * stream under the key "RackType", after the base data. SlotNames is parsed from the "SlotNames"
 * entry each time it is read and is not cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Graph;
using Cyravex.Text;

namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Mlfb={Mlfb}, Type={Type}")]
    public class Rack : Article
    {
        public Rack(string mlfb) : base(mlfb)
        {
            Type = "Rack";
        }

        protected Rack(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // This key must match the one written in GetObjectData.
            RackType = info.GetString("RackType");
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);
            info.AddValue("RackType", RackType);
        }

        public IEnumerable<string> SlotNames
        {
            get
            {
                // A missing entry, or a value that is not a string, gives an empty sequence
                // instead of an exception.
                var serializedSlotNames = this["SlotNames"] as string;
                if (null == serializedSlotNames)
                {
                    return Enumerable.Empty<string>();
                }

                // Parsing goes through the MultiValueStringToList extension on every read, so
                // changes to the property are seen at once.
                return serializedSlotNames.MultiValueStringToList();
            }
        }

        public override object Clone()
        {
            var cloned = new Rack(Mlfb);
            CopyPropertiesTo(cloned);

            return cloned;
        }

        public void Update(object obj)
        {
            var valueObj = obj as Rack;
            // Null also fails this cast and so throws an ArgumentException.
            if (null == valueObj)
            {
                throw new ArgumentException("obj is not of type Rack");
            }
            
            base.Update(obj);
        }

        private string _rackType;

        [PersistentAttribute]
        public string RackType
        {
            get
            {
                return _rackType;
            }
            set
            {
                // NotifyPropertyChanged runs on every assignment, including ones that leave the
                // value unchanged.
                var oldValue = _rackType;

                // manual operation on the fields
                _rackType = value;

                // raise 'changed' event, pass both old and new value.
                NotifyPropertyChanged<string>(() => RackType, oldValue);
            }
        }
       
    }
}
