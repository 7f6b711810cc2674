// Stand-in for the input elements of the soft-starter engine Sts.Engine: every value the host shows
// or edits is an element with an id; a user input goes through UpdateValue and makes the engine
// recalculate, engine results are set through Value.
using System.ComponentModel;
using System.Globalization;

namespace Sts.Engine
{
    public abstract class InputElementBase : INotifyPropertyChanged
    {
        private string displayText;
        private bool isVisible = true;
        private bool isEnabled = true;

        protected InputElementBase(string id)
        {
            Id = id;
            displayText = id;
        }

        public string Id { get; }

        public string DisplayText { get => displayText; set { displayText = value; OnPropertyChanged(nameof(DisplayText)); } }

        public string Unit { get; set; } = string.Empty;

        public bool IsVisible { get => isVisible; set { isVisible = value; OnPropertyChanged(nameof(IsVisible)); } }

        public bool IsEnabled { get => isEnabled; set { isEnabled = value; OnPropertyChanged(nameof(IsEnabled)); } }

        /// <summary>Results the user cannot edit.</summary>
        public bool ReadOnly { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised after a user input was accepted; the engine recalculates on it.</summary>
        internal event Action<InputElementBase> UserInput;

        /// <summary>Raised with (notification id, field id) when a user input is rejected.</summary>
        internal event Action<string, string> InputRejected;

        /// <summary>Takes a user input given as text.</summary>
        public abstract void UpdateValue(string value);

        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        protected void OnUserInput() => UserInput?.Invoke(this);

        protected void Reject(string notificationId) => InputRejected?.Invoke(notificationId, Id);
    }

    public class InputElement<T> : InputElementBase
    {
        private T value;

        public InputElement(string id, T value = default) : base(id)
        {
            this.value = value;
        }

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public override void UpdateValue(string text)
        {
            if (ReadOnly) return;
            try
            {
                Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
            {
                Reject("Error_ValueIsRequired");
                return;
            }

            OnUserInput();
        }
    }

    /// <summary>A number kept as invariant text; inputs outside [MinimumValue, MaximumValue] are rejected.</summary>
    public class NumericInputElement : InputElement<string>
    {
        public NumericInputElement(string id, double value, double minimum, double maximum, string unit) : base(id, Format(value))
        {
            MinimumValue = minimum;
            MaximumValue = maximum;
            Unit = unit;
        }

        public double MinimumValue { get; set; }

        public double MaximumValue { get; set; }

        public int AllowedDecimalDigits { get; set; } = 2;

        /// <summary>Digits allowed for a given value, where they depend on it; null when fixed.</summary>
        public Func<double, int> CalculateAllowedDecimalDigits { get; set; }

        public double Number => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : double.NaN;

        public void SetNumber(double value) => Value = Format(value);

        public override void UpdateValue(string text)
        {
            if (ReadOnly) return;
            if (string.IsNullOrWhiteSpace(text) || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                Reject("Error_ValueIsRequired");
                return;
            }

            if (number < MinimumValue || number > MaximumValue)
            {
                Reject("Error_ValueOutOfRangeWithUnits");
                return;
            }

            Value = Format(number);
            OnUserInput();
        }

        private static string Format(double value) => double.IsNaN(value) ? string.Empty : Math.Round(value, 3).ToString(CultureInfo.InvariantCulture);
    }

    public class BooleanInputElement : InputElement<bool>
    {
        public BooleanInputElement(string id, bool value = false) : base(id, value)
        {
        }

        public void UpdateValue(bool value) => base.UpdateValue(value ? "true" : "false");
    }

    /// <summary>A choice among keyed items; Value holds the key, an unknown key or text is rejected.</summary>
    public class ListInputElement : InputElement<string>
    {
        public ListInputElement(string id, IEnumerable<KeyValuePair<string, string>> items, string key = null) : base(id)
        {
            Items = items.ToList();
            Value = key ?? Items.FirstOrDefault().Key;
        }

        public List<KeyValuePair<string, string>> Items { get; }

        /// <summary>Per-key details (e.g. JSON); empty unless the engine provides them.</summary>
        public IEnumerable<KeyValuePair<string, string>> ItemsDetails { get; set; } = new List<KeyValuePair<string, string>>();

        public override void UpdateValue(string text)
        {
            if (ReadOnly) return;
            // A key is taken as it is; an item's text is taken for its key.
            var key = Items.Any(i => i.Key == text) ? text : Items.FirstOrDefault(i => i.Value == text).Key;
            if (key == null)
            {
                Reject("Error_ValueIsRequired");
                return;
            }

            Value = key;
            OnUserInput();
        }
    }

    public class ChartSeriesElement
    {
        public string Name { get; set; }

        public IList<double> X { get; set; } = new List<double>();

        public IList<double> Y { get; set; } = new List<double>();

        /// <summary>Index of the point that the chart marks (the motor's rated operating point), if any.</summary>
        public int? MarkerIndex { get; set; }

        /// <summary>The series as (x, y) points.</summary>
        public IEnumerable<ChartPoint> Points => X.Zip(Y, (x, y) => (x, y)).Select((p, i) => new ChartPoint(p.x, p.y) { ShowMarker = i == MarkerIndex });
    }

    /// <summary>One point of a chart series.</summary>
    public readonly record struct ChartPoint(double XValue, double YValue)
    {
        /// <summary>Whether the chart draws a marker at this point.</summary>
        public bool ShowMarker { get; init; }
    }

    public class ChartElement : InputElement<IList<ChartSeriesElement>>
    {
        public ChartElement(string id) : base(id, new List<ChartSeriesElement>())
        {
            ReadOnly = true;
        }
    }

    public class CollectionElement<T> : InputElement<IList<T>>
    {
        public CollectionElement(string id) : base(id, new List<T>())
        {
            ReadOnly = true;
        }
    }

    /// <summary>One soft starter that fits the simulated start.</summary>
    public class SoftStarterElement
    {
        public SoftStarterElement(string id)
        {
            IdElement = new InputElement<string>(id + ".Id", id) { ReadOnly = true };
        }

        public InputElement<string> IdElement { get; }
        public InputElement<string> ArticleNumber { get; } = new("ArticleNumber") { ReadOnly = true };
        public InputElement<int> MaxNumStartsPerHour { get; } = new("MaxNumStartsPerHour") { ReadOnly = true };
        public InputElement<double> RatedCurrent { get; } = new("RatedCurrent") { ReadOnly = true, Unit = "A" };
        public InputElement<string> OverloadClass { get; } = new("OverloadClass") { ReadOnly = true };
        public InputElement<int> ThermalLoadPercentage { get; } = new("ThermalLoadPercentage") { ReadOnly = true, Unit = "%" };
        public InputElement<bool> IsOverloadClassApplicable { get; } = new("IsOverloadClassApplicable") { ReadOnly = true };
        public InputElement<char> Family { get; } = new("Family") { ReadOnly = true };
        public InputElement<bool> HasAdditionalFan { get; } = new("HasAdditionalFan") { ReadOnly = true };
        public InputElement<bool> IsInsideDelta { get; } = new("IsInsideDelta") { ReadOnly = true };
    }

    public class NotificationValue
    {
        /// <summary>"Information", "Warning" or "Error".</summary>
        public string Type { get; set; }
        public string Text { get; set; }
        public string NotificationId { get; set; }
        public string FieldId { get; set; }
    }

    public class NotificationElement : InputElement<NotificationValue>
    {
        public NotificationElement(string id) : base(id)
        {
            ReadOnly = true;
        }
    }
}

namespace Sts.Engine.VirtualUI
{
    public class TextInputElement : InputElement<string>
    {
        public TextInputElement(string id, string value = "") : base(id, value)
        {
        }

        public int MaxLength { get; set; } = 256;

        public override void UpdateValue(string text)
        {
            if ((text ?? string.Empty).Length > MaxLength)
            {
                Reject("Error_CharacterLimitPassed");
                return;
            }

            base.UpdateValue(text ?? string.Empty);
        }
    }
}
