/*
 * Defines a sketch node whose own state is its position in the container; the name, type and
 * identity come from Identifiable. The position is saved and restored under the key
 * "PositionInContainer" and raises a change notification on each assignment. Clone builds the copy
 * through SolutionFactory and then copies the remaining properties.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
    [System.Serializable]
    [DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
    public class Sketch : Identifiable
    {
        private int _positionInContainer;

        public Sketch(string name, int positionInContainer)
        {
            Name = name;
            // The helper queries find sketches by this Type string as well as by runtime type.
            Type = "Sketch";

            this.PositionInContainer = positionInContainer;
        }

        /// <summary>
        /// The base constructor restores the inherited state first. The position is then read under
        /// the same key that GetObjectData writes, and setting it through the property also raises
        /// the notification.
        /// </summary>
        protected Sketch(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            this.PositionInContainer = info.GetInt32("PositionInContainer");
        }

        [Persistent]
        public int PositionInContainer
        {
            get
            {
                return _positionInContainer;
            }
            set
            {
                // The previous value is captured before the overwrite so the notification can
                // report it. There is no equality check, so assigning the same value still
                // notifies.
                int _oldValue = _positionInContainer;
                _positionInContainer = value;

                // Send notification
                NotifyPropertyChanged(() => PositionInContainer, _oldValue);
            }
        }

        public override object Clone()
        {
            Sketch clone = SolutionFactory.CreateSketch(this.Name, this.PositionInContainer);
            this.CopyPropertiesTo(clone);

            return clone;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);

            info.AddValue("PositionInContainer", this.PositionInContainer);
        }

        public void Update(object obj)
        {
            if (!(obj is Sketch))
            {
                throw new System.ArgumentException("obj is not of type 'Sketch'");
            }

            // The type check runs first, so a non-Sketch argument never reaches the base Update.
            base.Update(obj);
        }
    }
}
