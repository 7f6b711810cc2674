/*
 * Holds a configuration option's base flag, note, selection state and sort position as persistent
 * properties that raise change notifications with the old value. The serialization constructor and
 * GetObjectData read and write the same four entries. Clone builds a new option from Name and Note
 * before copying the remaining properties.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// A configuration option of the solution (base option or alternative); articles are assigned
    /// to it through "ConfigurationOptionAssignment" connections.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Sort={Sort}, Selected={Selected}")]
    public class ConfigurationOption : Identifiable
    {
        private bool _isBaseOption;
        private string _note;
        private bool _selected;
        private int _sort;

        public ConfigurationOption(string name, string note)
        {
            Type = nameof(ConfigurationOption);
            Name = name;
            Note = note;
        }

        /// <summary>
        /// Reads IsBaseOption and Note under their member names but Selected and Sort under
        /// GraphProperties.ConfigurationOption keys. Each key must match the one GetObjectData
        /// writes, or SerializationInfo throws for the missing entry.
        /// </summary>
        protected ConfigurationOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            IsBaseOption = info.GetBoolean(nameof(IsBaseOption));
            Note = info.GetString(nameof(Note));
            Selected = info.GetBoolean(GraphProperties.ConfigurationOption.Selected);
            Sort = info.GetInt32(GraphProperties.ConfigurationOption.Sort);
        }

        [Persistent]
        public bool IsBaseOption
        {
            get { return _isBaseOption; }
            // No equality check: every assignment, including one with an unchanged value, calls
            // NotifyPropertyChanged with the previous value. The other setters behave the same.
            set
            {
                var oldValue = _isBaseOption;
                _isBaseOption = value;
                NotifyPropertyChanged(() => IsBaseOption, oldValue);
            }
        }

        [Persistent]
        public string Note
        {
            get { return _note; }
            set
            {
                var oldValue = _note;
                _note = value;
                NotifyPropertyChanged(() => Note, oldValue);
            }
        }

        [Persistent]
        public bool Selected
        {
            get { return _selected; }
            set
            {
                var oldValue = _selected;
                _selected = value;
                NotifyPropertyChanged(() => Selected, oldValue);
            }
        }

        [Persistent]
        public int Sort
        {
            get { return _sort; }
            set
            {
                var oldValue = _sort;
                _sort = value;
                NotifyPropertyChanged(() => Sort, oldValue);
            }
        }

        /// <summary>
        /// The constructor sets Type, Name and Note, and CopyPropertiesTo then fills the clone from
        /// this instance.
        /// </summary>
        public override object Clone()
        {
            var clone = new ConfigurationOption(Name, Note);
            CopyPropertiesTo(clone);
            return clone;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before base.GetObjectData, so a null info fails with ArgumentNullException
            // here.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            base.GetObjectData(info, context);
            info.AddValue(nameof(IsBaseOption), IsBaseOption);
            info.AddValue(nameof(Note), Note);
            info.AddValue(GraphProperties.ConfigurationOption.Selected, Selected);
            info.AddValue(GraphProperties.ConfigurationOption.Sort, Sort);
        }
    }
}
