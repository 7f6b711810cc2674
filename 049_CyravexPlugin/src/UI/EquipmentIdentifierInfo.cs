/*
 * Edits the equipment label, location and unit of one solution element by reading and writing them
 * as named properties on the element itself. Location and unit are offered as lists built on each
 * read from the equipment tags, headed by a localized "none" entry. Choosing that entry, or one
 * not in the current list, removes the stored property. Both constructors end in Initialize, which
 * resolves the services and subscribes to text changes so the localized titles, labels,
 * descriptions and lists are announced again in a new language.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using JetBrains.Annotations;

namespace Cyravex.Plugin.UI
{
    public class EquipmentIdentifierInfo : NotificationObject
    {
        /// <summary>
        /// Shared placeholder items whose id is the none text id and whose display value is null.
        /// </summary>
        public static readonly EquipmentListItemInfo NoneUnit = new EquipmentListItemInfo(UnitNoneTextId, null);
        public static readonly EquipmentListItemInfo NoneLocation = new EquipmentListItemInfo(LocationNoneTextId, null);

        private const string LabelDescriptionTextId = "EquipmentLabel.GenericDescription";
        private const string LabelLabelTextId = "EquipmentLabel";
        private const string LocationDescriptionTextId = "EquipmentLocation.GenericDescription";
        private const string LocationLabelTextId = "EquipmentLocation";
        private const string LocationNoneTextId = "EquipmentLocation.None";
        private const string TitleTextId = "EquipmentIdentifier";
        private const string UnitDescriptionTextId = "EquipmentUnit.GenericDescription";
        private const string UnitLabelTextId = "EquipmentUnit";
        private const string UnitNoneTextId = "EquipmentUnit.None";
        /// <summary>
        /// These hold the same strings as the matching text ids, which lets the none entry built
        /// from these ids match the fallback used in the Location and Unit getters.
        /// </summary>
        private const string LocationNoneId = "EquipmentLocation.None";
        private const string UnitNoneId = "EquipmentUnit.None";

        private IEquipmentIdentifierService _equipmentIdentifierService;
        private Identifiable _identifiable;
        private string _label;
        private EquipmentListItemInfo _location;
        private ITextAppComponent _textAppComponent;
        private EquipmentListItemInfo _unit;

        internal EquipmentIdentifierInfo([NotNull] Identifiable identifiable)
        {
            Initialize(identifiable);
        }

        /// <summary>
        /// Looks up the element with the same id in the solution graph, so edits go to the element
        /// stored there and not to the read-only accessor.
        /// </summary>
        public EquipmentIdentifierInfo(IReadOnlyAccessor readOnlyIdentifiable)
        {
            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            var identifiable = solutionGraph.GetIdentifiable<Identifiable>(readOnlyIdentifiable.Id);
            Initialize(identifiable);
        }

        /// <summary>
        /// Builds a new collection on each read: the none entry first, then one entry per location
        /// tag, with the tag's Guid as id and its Identifier as display text. Because the items are
        /// new on each read, Location matches them by Id.
        /// </summary>
        public IEnumerable<EquipmentListItemInfo> AvailableLocations
        {
            get
            {
                var noneLocation = new EquipmentListItemInfo(LocationNoneId, _textAppComponent.GetText(LocationNoneId)).Yield();
                var locations = _equipmentIdentifierService.LocationTags().Select(t => new EquipmentListItemInfo(t.Guid, t.Identifier));
                return new ObservableCollection<EquipmentListItemInfo>(noneLocation.Concat(locations));
            }
        }

        public IEnumerable<EquipmentListItemInfo> AvailableUnits
        {
            get
            {
                var noneUnit = new EquipmentListItemInfo(UnitNoneId, _textAppComponent.GetText(UnitNoneId)).Yield();
                var units = _equipmentIdentifierService.UnitTags().Select(t => new EquipmentListItemInfo(t.Guid, t.Identifier));
                return new ObservableCollection<EquipmentListItemInfo>(noneUnit.Concat(units));
            }
        }

        /// <summary>
        /// The getter reads the stored property on every access and caches it in _label, which the
        /// setter compares against. The setter sanitizes input through the equipment service; a
        /// blank or whitespace result removes the property instead of storing an empty label.
        /// </summary>
        public string Label
        {
            get
            {
                _label = _identifiable.GetProperty(LabelLabelTextId) as string;
                return _label;
            }
            set
            {
                if (_label == value)
                {
                    return;
                }
                var sanitizedValue = _equipmentIdentifierService.Sanitize(value);
                if (_label == sanitizedValue)
                {
                    return;
                }
                _label = sanitizedValue;
                if (string.IsNullOrWhiteSpace(_label))
                {
                    _identifiable.RemoveProperty(LabelLabelTextId);
                }
                else
                {
                    _identifiable.SetProperty(LabelLabelTextId, _label);
                }
                // For example, if sanitizing changes the typed text, the control is notified
                // twice, once now and once later at ContextIdle priority, so the control ends up
                // showing the stored value.
                if (sanitizedValue != value)
                {
                    // In order to fire the property change notification after the currently executing
                    // call is completed we have to give it a lower priority.

                    var op = new Action(() => OnPropertyChanged("Label"));
                    Application.Current.Dispatcher?.BeginInvoke(op, DispatcherPriority.ContextIdle, null);
                }
                OnPropertyChanged("Label");
            }
        }

        public string LabelDescription => _textAppComponent.GetText(LabelDescriptionTextId);

        public string LabelLabel => _textAppComponent.GetText(LabelLabelTextId);

        public EquipmentListItemInfo Location
        {
            get
            {
                //
                // Accessing the identifiable on the view model here will cause a call to our
                // business logic and the solution tree will react to that. Normally that happens
                // during saving the workspace. To avoid a disturbing flickering, we have to get
                // used to this behaviour.
                //
                var location = (_identifiable.GetProperty(LocationLabelTextId) as string) ?? LocationNoneTextId;
                // The stored value is a tag Guid or the none id; if no entry in the current list
                // has that id, the result is null.
                _location = AvailableLocations.FirstOrDefault(l => l.Id == location);
                return _location;
            }
            set
            {
                // Null is ignored, so a binding cannot clear the location by passing null;
                // selecting the none entry removes it.
                if (value == _location || value == null)
                {
                    return;
                }
                // Resolves again by Id against a fresh list, so an item from an earlier list still
                // maps to the current entry.
                _location = AvailableLocations.FirstOrDefault(l => l.Id == value.Id);
                if (_location == null || _location.Id == LocationNoneTextId)
                {
                    _identifiable.RemoveProperty(LocationLabelTextId);
                }
                else
                {
                    _identifiable.SetProperty(LocationLabelTextId, _location.Id);
                }
                OnPropertyChanged("Location");
            }
        }

        public string LocationDescription => _textAppComponent.GetText(LocationDescriptionTextId);

        public string LocationLabel => _textAppComponent.GetText(LocationLabelTextId);
        public string Title => _textAppComponent.GetText(TitleTextId);

        public EquipmentListItemInfo Unit
        {
            get
            {
                //
                // Accessing the identifiable on the view model here will cause a call to our
                // business logic and the solution tree will react to that. Normally that happens
                // during saving the workspace. To avoid a disturbing flickering, we have to get
                // used to this behaviour.
                //
                var unit = (_identifiable.GetProperty(UnitLabelTextId) as string) ?? UnitNoneTextId;
                // Same lookup as Location, over AvailableUnits: a stored id that matches no entry
                // yields null.
                _unit = AvailableUnits.FirstOrDefault(l => l.Id == unit);
                return _unit;
            }
            set
            {
                if (value == _unit || value == null)
                {
                    return;
                }
                _unit = AvailableUnits.FirstOrDefault(u => u.Id == value.Id);
                // The none entry and any id not in the current list both clear the stored unit.
                if (_unit == null || _unit.Id == UnitNoneTextId)
                {
                    _identifiable.RemoveProperty(UnitLabelTextId);
                }
                else
                {
                    _identifiable.SetProperty(UnitLabelTextId, _unit.Id);
                }
                OnPropertyChanged("Unit");
            }
        }

        public string UnitDescription => _textAppComponent.GetText(UnitDescriptionTextId);

        public string UnitLabel => _textAppComponent.GetText(UnitLabelTextId);

        /// <summary>
        /// Shared by both constructors; TextChanged is subscribed with a plain instance-method
        /// handler.
        /// </summary>
        private void Initialize(Identifiable identifiable)
        {
            _identifiable = identifiable;
            _equipmentIdentifierService = ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            _textAppComponent.TextChanged += TextAppComponent_TextChanged;
        }

        /// <summary>
        /// Announces every text-backed property, including the two lists, so bindings rebuild them
        /// with the translated none entry.
        /// </summary>
        private void TextAppComponent_TextChanged(System.Globalization.CultureInfo obj)
        {
            OnPropertyChanged("AvailableLocations");
            OnPropertyChanged("AvailableUnits");
            OnPropertyChanged("Title");
            OnPropertyChanged("LocationLabel");
            OnPropertyChanged("UnitLabel");
            OnPropertyChanged("LabelLabel");
            OnPropertyChanged("LocationDescription");
            OnPropertyChanged("UnitDescription");
            OnPropertyChanged("LabelDescription");
        }
    }
}
