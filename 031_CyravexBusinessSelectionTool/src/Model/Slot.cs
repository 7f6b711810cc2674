using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// A slot of a <see cref="Rack"/>: an edge whose source is the rack and whose target is the
    /// article plugged into it (the rack itself while the slot is empty).
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, SlotPositionInRack={SlotPositionInRack}")]
    public class Slot : IdentifiableAssociation
    {
        private int _slotPositionInRack;
        private bool _visible;
        private bool _isEnabled = true;

        public Slot()
        {
            Type = nameof(Slot);
            Visible = true;
        }

        protected Slot(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SlotPositionInRack = info.GetInt32(GraphProperties.Slot.SlotPositionInRack);
            Visible = info.GetBoolean(GraphProperties.Slot.Visible);
        }

        [Persistent]
        public int SlotPositionInRack
        {
            get { return _slotPositionInRack; }
            set
            {
                var oldValue = _slotPositionInRack;
                _slotPositionInRack = value;
                NotifyPropertyChanged(() => SlotPositionInRack, oldValue);
            }
        }

        [Persistent]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                var oldValue = _visible;
                _visible = value;
                NotifyPropertyChanged(() => Visible, oldValue);
            }
        }

        /// <summary>Whether an article may be plugged into the slot (rules disable e.g. the CPU slot of a fixed CPU).</summary>
        [Persistent]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                var oldValue = _isEnabled;
                _isEnabled = value;
                NotifyPropertyChanged(() => IsEnabled, oldValue);
            }
        }

        public override object Clone()
        {
            var clone = SolutionFactory.CreateSlot(Name, SlotPositionInRack);
            CopyPropertiesTo(clone);
            return clone;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            base.GetObjectData(info, context);
            info.AddValue(GraphProperties.Slot.SlotPositionInRack, SlotPositionInRack);
            info.AddValue(GraphProperties.Slot.Visible, Visible);
        }
    }
}
