using System;
using System.Text;

using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Mvvm;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;

using System.Collections.ObjectModel;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class GeneralInertiaDataViewModel : ValidatableBase,
                                               Desktop.Common.UI.Controls.SizerTable.ISizerIndexableComposition,
                                               ICloneable<GeneralInertiaDataViewModel>
    {
        #region Fieldvariables

        //*************************************************************************
        private readonly ReadOnlyDictionary<InertiaObjectType, string> _objectTypesWithName;

        private NullablePinableDoubleViewModel _mass;
        private InertiaObjectType _geometry;
        /// <summary>
        /// Drives CanRemove: the row flagged as last cannot be removed.
        /// </summary>
        private bool _isLastItem;
        private int _index;

        // Fields used for all rigid geometry types
        private NullablePinableDoubleViewModel _outerRadius;
        private NullablePinableDoubleViewModel _innerRadius;
        private NullablePinableDoubleViewModel _length;
        private NullablePinableDoubleViewModel _width;

        // General inertia
        private NullablePinableDoubleViewModel _massOfMissing;
        private NullablePinableDoubleViewModel _ownInertia;
        #endregion

        #region Public methods

        /// <summary>
        /// domainObject is dereferenced for every field, so it must not be null. Fields are
        /// assigned directly rather than through the setters, so a new instance starts with IsDirty
        /// false.
        /// </summary>
        public GeneralInertiaDataViewModel(int index, GeneralInertiaData domainObject,
                                           ReadOnlyDictionary<InertiaObjectType, string> objectTypesWithName)
        {
            _objectTypesWithName = objectTypesWithName;

            _index       = index;
            _geometry    = domainObject.Geometry;
            _mass        = new NullablePinableDoubleViewModel(domainObject.Mass);
            _innerRadius = new NullablePinableDoubleViewModel(domainObject.InnerRadius);
            _outerRadius = new NullablePinableDoubleViewModel(domainObject.OuterRadius);
            _length      = new NullablePinableDoubleViewModel(domainObject.Length);
            _width       = new NullablePinableDoubleViewModel(domainObject.Width);

            _massOfMissing = new NullablePinableDoubleViewModel(domainObject.MassOfMissing);
            _ownInertia = new NullablePinableDoubleViewModel(domainObject.OwnInertia);

             // Must run last because it reaches each field through its property, so all fields
             // have to be assigned first.
             SetMinMaxValues();
        }

        /// <summary>
        /// Returns a new record on each call; each view model field is assigned to the matching
        /// domain property, and IsDirty is left unchanged.
        /// </summary>
        public GeneralInertiaData ToDomainObject()
        {
            return new GeneralInertiaData
                   {
                       Geometry     = _geometry,
                       Mass         = _mass,
                       InnerRadius  = _innerRadius,
                       Length       = _length,
                       MassOfMissing= _massOfMissing,
                       OuterRadius  = _outerRadius,
                       Width        = _width,
                       OwnInertia   = _ownInertia
                   };
        }

        public int Index
        {
            get { return _index; }
            // Number is derived from Index, so it is notified only when the base reports that
            // Index changed, e.g. Index 2 to 3 moves Number from 3 to 4.
            set { if (SetProperty(ref _index, value)) OnPropertyChanged(nameof(Number)); }
        }

        public NullablePinableDoubleViewModel Mass
        {
            get { return _mass; }
            set { SetProperty(ref _mass, value); }
        }

        public InertiaObjectType Geometry
        {
            get { return _geometry; }
            set { SetProperty(ref _geometry, value); }
        }

        public NullablePinableDoubleViewModel OuterRadius
        {
            get { return _outerRadius; }
            set { SetProperty(ref _outerRadius, value); }
        }


        public NullablePinableDoubleViewModel InnerRadius
        {
            get { return _innerRadius; }
            set { SetProperty(ref _innerRadius, value); }
        }

        public NullablePinableDoubleViewModel Length
        {
            get { return _length; }
            set { SetProperty(ref _length, value); }
        }

        public NullablePinableDoubleViewModel Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        public NullablePinableDoubleViewModel MassOfMissing
        {
            get { return _massOfMissing; }
            set { SetProperty(ref _massOfMissing, value); }
        }

        /// <summary>
        /// One-based position for display: Index 0 shows as 1.
        /// </summary>
        public int Number
        {
            get { return Index + 1; }
        }

        public bool CanRemove => !_isLastItem;

        public bool IsLastItem
        {
            get { return _isLastItem; }
            // Raises CanRemove only on an actual change, since that value is just the negation of
            // this flag.
            set { if (SetProperty(ref _isLastItem, value)) OnPropertyChanged(nameof(CanRemove)); }
        }

        public NullablePinableDoubleViewModel OwnInertia
        {
            get { return _ownInertia; }
            set { SetProperty(ref _ownInertia, value); }
        }

        /// <summary>
        /// Set by SetProperty and also publicly settable, so callers can mark the row dirty
        /// themselves.
        /// </summary>
        public bool IsDirty { get; set; }

        public void AcceptChanges()
        {
            IsDirty = false;
        }

        /// <summary>
        /// Keeps the same Index. The clone's IsDirty starts false even if this instance is dirty.
        /// </summary>
        public GeneralInertiaDataViewModel Clone()
        {
            return new GeneralInertiaDataViewModel(Index, ToDomainObject().Clone(), _objectTypesWithName);
        }

        /// <summary>
        /// Writes six lines in a fixed order: outer radius, inner radius, length, width, mass of
        /// missing, own inertia. Mass and Geometry are left out. A null conversion yields an empty
        /// line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(512);

            sb.AppendLine(((NullablePinnableDouble)_outerRadius)?.Value.ToString());
            sb.AppendLine(((NullablePinnableDouble)_innerRadius)?.Value.ToString());
            sb.AppendLine(((NullablePinnableDouble)_length)?.Value.ToString());
            sb.AppendLine(((NullablePinnableDouble)_width)?.Value.ToString());
            sb.AppendLine(((NullablePinnableDouble)_massOfMissing)?.Value.ToString());

            sb.AppendLine(((NullablePinnableDouble)_ownInertia)?.Value.ToString());

            return sb.ToString();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Mass may be exactly 0, while the lengths, radii and mass of missing start at 0.001.
        /// OwnInertia has its own range, from 0.000000005 to 9999.
        /// </summary>
        private void SetMinMaxValues()
        {                      
            ((NullablePinnableDouble)Mass).MinValue = 0;
            ((NullablePinnableDouble)Mass).MaxValue = 999999.999;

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

            ((NullablePinnableDouble)OwnInertia).MinValue = 0.000000005;
            ((NullablePinnableDouble)OwnInertia).MaxValue = 9999;
        }

        protected override bool SetProperty<T>(ref T storage, T value,
                                               [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            bool hasChanged = base.SetProperty(ref storage, value, propertyName);
            // Sticky flag: once a change is reported it stays true, even if the value is later set
            // back, until AcceptChanges runs.
            IsDirty = IsDirty || hasChanged;

            return hasChanged;
        }
        #endregion
    }
}
