/*
 * Base for the migration options. It holds an id, a text id, a sort key and related objects, and
 * publishes property changes through the ObjectChanged event. Setters report the previous value
 * via NotifyPropertyChanged, which forwards to OnObjectChanged. Both steps do nothing while
 * RaiseEvents is false, so callers can silence an object temporarily. Equality is based on Id
 * alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    [DebuggerDisplay("Id={Id}, TextId={TextId}, Sort={Sort}, InvolvedObjects={InvolvedObjects}")]
    public abstract class TextIdentifiable : IIdentifiable
    {
        private Ids _id;
        private string _textId;

        /// <summary>
        /// Id and TextId are assigned while RaiseEvents still has its default of false, so
        /// construction itself reports nothing. Events are switched on only as the last step.
        /// </summary>
        protected TextIdentifiable(Ids id, string textId)
        {
            Id = id;
            TextId = textId;
            RaiseEvents = true;
        }

        public int Sort { get; set; }

        /// <summary>
        /// The compiler fills memberName with the calling property's name; called from the Max
        /// setter it yields "Max". The old value is passed boxed as an object.
        /// </summary>
        protected void NotifyPropertyChanged<T>(object oldValue, [CallerMemberName] string memberName = "")
        {
            if (!RaiseEvents)
            {
                return;
            }

            OnObjectChanged(this, new ObjectChangedEventArgs(this, new PropertyChangedEventArgs(memberName), oldValue));
        }
        protected virtual void OnObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            if (!RaiseEvents)
            {
                return;
            }

            // The event is raised with this object as sender and a copy of the incoming args. A
            // child event forwarded by a list therefore reaches subscribers as coming from the
            // list.
            ObjectChanged?.Invoke(this, new ObjectChangedEventArgs(e));
        }

        public event ObjectChangedEventHandler ObjectChanged;

        public Ids Id
        {
            get => _id;
            set
            {
                var oldValue = _id;
                _id = value;
                NotifyPropertyChanged<Ids>(oldValue);
            }
        }

        public string TextId
        {
            get => _textId;
            set
            {
                var oldValue = _textId;
                _textId = value;
                NotifyPropertyChanged<string>(oldValue);
            }
        }

        public virtual void Dispose() => GC.SuppressFinalize(this);

        public bool Equals(IIdentifiable<Ids> other)
        {
            if(other == null)
            {
                return false;
            }

            // Returns false for null; otherwise two objects are equal exactly when their Id values
            // are equal.
            return Id.Equals(other.Id);
        }
        public IEnumerable<object> InvolvedObjects { get; set; }
        public bool RaiseEvents { get; set; }
    }
}
