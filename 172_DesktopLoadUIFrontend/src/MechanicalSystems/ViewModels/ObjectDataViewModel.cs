namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Desktop.Common.UI.Controls.SizerTable;
    using Desktop.Common.UI.Frontend.ViewModels;
    using Desktop.Common.UI.Mvvm;
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

    public class ObjectDataViewModel : ValidatableBase, ISizerIndexableComposition, ICloneable<ObjectDataViewModel>,
                                       ISizerDragDropComposition
    {
        /// <summary>
        /// Maps each object type to its display name. Used as the fallback name for unnamed
        /// objects, and to tell whether the current name is still a default one.
        /// </summary>
        private readonly ReadOnlyDictionary<ObjectType, string> _objectTypesWithName;
        private string _name;
        private NullablePinableDoubleViewModel _angle;
        private NullablePinableDoubleViewModel _radius;
        private NullablePinableDoubleViewModel _density;
        private NullablePinableDoubleViewModel _mass;
        private NullablePinableDoubleViewModel _ownInertia;
        private NullablePinableDoubleViewModel _paralellInertia;
        private NullablePinableDoubleViewModel _sumInertia;
        private ObjectType _geometry;
        private InertiaCalculationMethod _calculationMethod;
        private bool _isLastItem;
        private int _index;
        private NullablePinableDoubleViewModel _outerRadius;
        private NullablePinableDoubleViewModel _innerRadius;
        private NullablePinableDoubleViewModel _length;
        private NullablePinableDoubleViewModel _width;
        private NullablePinableDoubleViewModel _height;
        private NullablePinableDoubleViewModel _massOfMissing;
        private bool _isCalculationMethodEnabled;

        /// <summary>
        /// Fields are assigned directly rather than through the property setters, so building a row
        /// raises no change notifications and leaves IsDirty false. If the domain name is null or
        /// empty and the geometry has no entry in objectTypesWithName, the dictionary indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public ObjectDataViewModel (int index, ObjectData domainObject, ReadOnlyDictionary<ObjectType, string> objectTypesWithName)
        {
            _objectTypesWithName = objectTypesWithName;
            _index = index;

            _angle = new NullablePinableDoubleViewModel(domainObject.Angle);
            _geometry = domainObject.Geometry;
            // The enabled state must be computed before the calculation method, because the stored
            // method depends on it: a disabled state replaces the domain value with the enum
            // default.
            _isCalculationMethodEnabled = SetCalculationMethodState(_geometry);
            _calculationMethod = SetCalculationMethodValue(domainObject.CalculationMethod, _isCalculationMethodEnabled);
            _name = string.IsNullOrEmpty(domainObject.Name)
                        ? _objectTypesWithName[domainObject.Geometry]
                        : domainObject.Name;

            _density = new NullablePinableDoubleViewModel(domainObject.Density);
            _mass = new NullablePinableDoubleViewModel(domainObject.Mass);
            _ownInertia = new NullablePinableDoubleViewModel(domainObject.OwnInertia);
            _paralellInertia = new NullablePinableDoubleViewModel(domainObject.ParalellInertia);
            _sumInertia = new NullablePinableDoubleViewModel(domainObject.SumInertia);
            _radius = new NullablePinableDoubleViewModel(domainObject.Radius);
            _innerRadius = new NullablePinableDoubleViewModel(domainObject.InnerRadius);
            _outerRadius = new NullablePinableDoubleViewModel(domainObject.OuterRadius);
            _length = new NullablePinableDoubleViewModel(domainObject.Length);
            _width = new NullablePinableDoubleViewModel(domainObject.Width);
            _height = new NullablePinableDoubleViewModel(domainObject.Height);
            _massOfMissing = new NullablePinableDoubleViewModel(domainObject.MassOfMissing);
            // Runs last because it reads the wrappers through the properties, which would still be
            // null if it ran before the assignments above.
            SetMinMaxValues();
        }

        /// <summary>
        /// Refreshes IsCalculationMethodEnabled through its setter, which can raise a notification
        /// and set IsDirty. For a SolidCylinder the state is false, so CalculationMethod is written
        /// as default(InertiaCalculationMethod) whatever value is stored.
        /// </summary>
        public ObjectData ToDomainObject ()
        {
            IsCalculationMethodEnabled = SetCalculationMethodState(_geometry);
            return new ObjectData
                   {
                       Name = _name,
                       Angle = (NullablePinnableDouble)_angle,
                       Mass = (NullablePinnableDouble)_mass,
                       OwnInertia = (NullablePinnableDouble)_ownInertia,
                       ParalellInertia = (NullablePinnableDouble)_paralellInertia,
                       CalculationMethod = SetCalculationMethodValue(_calculationMethod, IsCalculationMethodEnabled),
                       Geometry = _geometry,
                       Density = (NullablePinnableDouble)_density,
                       Radius = (NullablePinnableDouble)_radius,
                       InnerRadius = (NullablePinnableDouble)_innerRadius,
                       Length = (NullablePinnableDouble)_length,
                       MassOfMissing = (NullablePinnableDouble)_massOfMissing,
                       OuterRadius = (NullablePinnableDouble)_outerRadius,
                       Width = (NullablePinnableDouble)_width,
                       Height = (NullablePinnableDouble)_height,
                       SumInertia = (NullablePinnableDouble)_sumInertia
                   };
        }

        public int Index
        {
            get => _index;
            set
            {
                // Number is derived from Index, so bindings are told to re-read it. For example,
                // Index 2 shows Number 3.
                if (SetProperty (ref _index, value))
                {
                    OnPropertyChanged ("Number");
                }
            }
        }

        public NullablePinableDoubleViewModel Angle
        {
            get => _angle;
            set => SetProperty (ref _angle, value);
        }

        public NullablePinableDoubleViewModel Radius
        {
            get => _radius;
            set => SetProperty (ref _radius, value);
        }

        public NullablePinableDoubleViewModel Mass
        {
            get => _mass;
            set => SetProperty (ref _mass, value);
        }

        public NullablePinableDoubleViewModel OwnInertia
        {
            get => _ownInertia;
            set
            {
                // SumInertia has its own stored value and nothing is summed here. The extra
                // notification only makes bindings re-read it when either inertia part is
                // replaced.
                if (SetProperty (ref _ownInertia, value))
                {
                    OnPropertyChanged ("SumInertia");
                }
            }
        }

        public NullablePinableDoubleViewModel ParalellInertia
        {
            get => _paralellInertia;
            set
            {
                if (SetProperty (ref _paralellInertia, value))
                {
                    OnPropertyChanged ("SumInertia");
                }
            }
        }

        public ObjectType Geometry
        {
            get => _geometry;
            set
            {
                // The result is discarded, so every step below runs even when the geometry did not
                // change.
                _ = SetProperty (ref _geometry, value);
                // The name is replaced only if it equals one of the default type names, so a
                // user-entered name such as "Flywheel A" is kept. The lookup by value throws if
                // the new geometry has no entry in the dictionary.
                if (_objectTypesWithName.Values.Any (val => val == Name))
                {
                    Name = _objectTypesWithName[value];
                }

                ((NullablePinnableDouble)OwnInertia).IsEditable = _geometry == ObjectType.SolidCylinder;
                // Here SumInertia can only lose its editable flag; nothing in this setter ever
                // sets it back to true.
                if (((NullablePinnableDouble)SumInertia).IsEditable && _geometry != ObjectType.SolidCylinder)
                {
                    ((NullablePinnableDouble)SumInertia).IsEditable = false;
                }

                // Both updates go through the property setters so the view is notified and IsDirty
                // is set. The method resets to its default once the new geometry disables it.
                IsCalculationMethodEnabled = SetCalculationMethodState(_geometry);
                CalculationMethod = SetCalculationMethodValue(CalculationMethod, IsCalculationMethodEnabled);
            }
        }

        public bool IsCalculationMethodEnabled
        {
            get => _isCalculationMethodEnabled;
            set => SetProperty (ref _isCalculationMethodEnabled, value);
        }

        public InertiaCalculationMethod CalculationMethod
        {
            get => _calculationMethod;
            set => SetProperty (ref _calculationMethod, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty (ref _name, value);
        }

        public NullablePinableDoubleViewModel SumInertia
        {
            get => _sumInertia;
            set => SetProperty (ref _sumInertia, value);
        }

        public NullablePinableDoubleViewModel OuterRadius
        {
            get => _outerRadius;
            set => SetProperty (ref _outerRadius, value);
        }

        public NullablePinableDoubleViewModel InnerRadius
        {
            get => _innerRadius;
            set => SetProperty (ref _innerRadius, value);
        }

        public NullablePinableDoubleViewModel Length
        {
            get => _length;
            set => SetProperty (ref _length, value);
        }

        public NullablePinableDoubleViewModel Width
        {
            get => _width;
            set => SetProperty (ref _width, value);
        }

        public NullablePinableDoubleViewModel Height
        {
            get => _height;
            set => SetProperty (ref _height, value);
        }

        public NullablePinableDoubleViewModel Density
        {
            get => _density;
            set => SetProperty (ref _density, value);
        }

        public NullablePinableDoubleViewModel MassOfMissing
        {
            get => _massOfMissing;
            set => SetProperty (ref _massOfMissing, value);
        }

        /// <summary>
        /// A one-based display position derived from the zero-based Index.
        /// </summary>
        public int Number => Index + 1;

        /// <summary>
        /// The last item cannot be removed. IsLastItem raises the CanRemove notification whenever
        /// it changes.
        /// </summary>
        public bool CanRemove => !_isLastItem;

        public bool IsLastItem
        {
            get => _isLastItem;
            set
            {
                if (SetProperty (ref _isLastItem, value))
                {
                    OnPropertyChanged ("CanRemove");
                }
            }
        }

        /// <summary>
        /// Set to true by the SetProperty override and cleared only by AcceptChanges. Assigning it
        /// directly raises no notification.
        /// </summary>
        public bool IsDirty { get; set; }

        public void AcceptChanges ()
        {
            IsDirty = false;
        }

        public ObjectDataViewModel Clone ()
        {
            return new ObjectDataViewModel (Index, ToDomainObject()
                                                   .Clone(), _objectTypesWithName);
        }

        /// <summary>
        /// Writes one line per numeric value in a fixed order, from Angle through MassOfMissing.
        /// The name, geometry and calculation method are not included.
        /// </summary>
        public override string ToString ()
        {
            var builder = new StringBuilder (512);
            _ = builder.AppendLine (((NullablePinnableDouble)_angle)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_radius)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_density).Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_mass)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_ownInertia)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_paralellInertia)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_sumInertia)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_outerRadius)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_innerRadius)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_length)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_width)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_height)?.Value.ToString());
            _ = builder.AppendLine (((NullablePinnableDouble)_massOfMissing)?.Value.ToString());
            return builder.ToString();
        }

        /// <summary>
        /// Fixed input ranges applied to each value. For example, Angle is limited to 0–360,
        /// OwnInertia to 5e-09–9999, and SumInertia to 0–19998, twice the OwnInertia maximum.
        /// Length, Width, Height and both radii of the hollow shape must be at least 0.001, while
        /// Radius may be 0.
        /// </summary>
        private void SetMinMaxValues ()
        {
            ((NullablePinnableDouble)Radius).MinValue = 0d;
            ((NullablePinnableDouble)Radius).MaxValue = 99.99;
            ((NullablePinnableDouble)Angle).MinValue = 0d;
            ((NullablePinnableDouble)Angle).MaxValue = 360d;
            ((NullablePinnableDouble)Mass).MinValue = 0d;
            ((NullablePinnableDouble)Mass).MaxValue = 999999.999;
            ((NullablePinnableDouble)OwnInertia).MinValue = 5e-09;
            ((NullablePinnableDouble)OwnInertia).MaxValue = 9999d;
            ((NullablePinnableDouble)Length).MinValue = 0.001;
            ((NullablePinnableDouble)Length).MaxValue = 99.99;
            ((NullablePinnableDouble)Width).MinValue = 0.001;
            ((NullablePinnableDouble)Width).MaxValue = 99.99;
            ((NullablePinnableDouble)MassOfMissing).MinValue = 0.001;
            ((NullablePinnableDouble)MassOfMissing).MaxValue = 999999.999;
            ((NullablePinnableDouble)OuterRadius).MinValue = 0.001;
            ((NullablePinnableDouble)OuterRadius).MaxValue = 99.99;
            ((NullablePinnableDouble)InnerRadius).MinValue = 0.001;
            ((NullablePinnableDouble)InnerRadius).MaxValue = 99.99;
            ((NullablePinnableDouble)SumInertia).MaxValue = 19998d;
            ((NullablePinnableDouble)SumInertia).MinValue = 0d;
            ((NullablePinnableDouble)Height).MaxValue = 99.99;
            ((NullablePinnableDouble)Height).MinValue = 0.001;
            ((NullablePinnableDouble)Density).MaxValue = 999999.999;
            ((NullablePinnableDouble)Density).MinValue = 0d;
        }

        /// <summary>
        /// Only computes a value and sets nothing. It returns false for MassPoint, SolidCylinder
        /// and HollowCylinder, and true for every other geometry.
        /// </summary>
        private bool SetCalculationMethodState (ObjectType geometry)
        {
            if (geometry == ObjectType.MassPoint || geometry == ObjectType.SolidCylinder || geometry == ObjectType.HollowCylinder)
            {
                return false;
            }

            return true;
        }

        private InertiaCalculationMethod SetCalculationMethodValue (InertiaCalculationMethod calculationMethod, bool isEnabled)
        {
            // When disabled, the value falls back to the enum's default member, so a previously
            // chosen method is not preserved.
            return isEnabled ? calculationMethod : default(InertiaCalculationMethod);
        }

        protected override bool SetProperty<T> (ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // The base call reports whether the stored value actually changed. That result is
            // OR-ed into IsDirty, so one real change keeps the row dirty until AcceptChanges, and
            // an unchanged assignment never clears it.
            var dirty = base.SetProperty (ref storage, value, propertyName);

            IsDirty = IsDirty || dirty;
            return dirty;
        }

        public bool IsDraggableFrom (object movement, string fromProperty, string toProperty)
        {
            // Allows a drag only when the moved item is this same instance; both property names
            // are ignored.
            return movement == this;
        }

        public void SetVisibilityToPins (string parameterName)
        {
        }
    }
}
