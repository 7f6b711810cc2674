/*
 * Holds one selectable axis entry for a dialog: it raises a change notification when its check
 * state is set, and treats two entries as equal when their Id strings match.
 */
using System;
using System.ComponentModel;

namespace Desktop.Multiaxis.UI.Backend.Dialogs
{
    public class AxisModel : INotifyPropertyChanged, IEquatable<AxisModel>
    {
        private bool isChecked;
        public AxisModel(string name, string id, ConnectedAxisInfo connectedAxisInfo,  bool isEnabled)
        {
            this.Name = name;
            this.IsEnabled = isEnabled;
            this.IsChecked = false;
            this.ConnectedAxisInfo = connectedAxisInfo;
            this.Id = id;
        }

        public string Name { get; }

        public bool IsEnabled { get; }

        public bool IsChecked
        {
            get => this.isChecked;
            // Raises PropertyChanged on every assignment, even when the value is unchanged, so
            // bound views refresh each time.
            set
            {
                this.isChecked = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsChecked)));
            }

        }

        public ConnectedAxisInfo ConnectedAxisInfo { get; init; }

        public string Id { get; }
        public event PropertyChangedEventHandler? PropertyChanged;

        public override bool Equals(object? obj) => this.Equals(obj as AxisModel);

        /// <summary>
        /// Equality looks only at Id. Name, IsEnabled, check state and ConnectedAxisInfo are
        /// ignored, and null or non-AxisModel objects compare unequal.
        /// </summary>
        public bool Equals(AxisModel? other) => other is not null && this.Id == other.Id;


        /// <summary>
        /// Hashes Id alone, so the hash agrees with Equals in sets and dictionaries.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Id);
    }

    public sealed record ConnectedAxisInfo
    {
        public required string ConnectedAxisId { get; init; }
        public required string ConnectedAxisName { get; init; }
        public required string GroupName { get; init; }
    }
}
