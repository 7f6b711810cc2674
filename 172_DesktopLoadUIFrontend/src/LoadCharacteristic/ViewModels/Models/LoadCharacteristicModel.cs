/*
 * Row model for the load characteristic table, holding base torque and power, minimum, maximum and
 * corner speed, and overload values at corner and maximum speed. The code pairs power and torque
 * three times: base, corner overload and max overload. Within each pair it marks one side editable
 * and the other not. InputType reads and sets that choice for the base pair. Drag and drop into a
 * paired cell is accepted only from its partner. SetVisibilityToPins switches a pair when a pin
 * changes and, while the overload section is closed, carries the base choice over to both overload
 * pairs.
 */
using System.Windows;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Mvvm;
using Desktop.Load.UI.Frontend.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels.Models
{
    public class LoadCharacteristicModel : ValidatableBase, ISizerDragDropComposition, ISizerIndexableComposition
    {
        private NullablePinableDoubleViewModel _torque;
        private NullablePinableDoubleViewModel _power;
        private NullablePinableDoubleViewModel _maxSpeed;
        private NullablePinableDoubleViewModel _minSpeed;
        private NullablePinableDoubleViewModel _cornerSpeed;
        private NullablePinableDoubleViewModel _cornerOverloadPower;
        private NullablePinableDoubleViewModel _cornerOverloadTorque;
        private NullablePinableDoubleViewModel _maxOverloadPower;
        private NullablePinableDoubleViewModel _maxOverloadTorque;

        public NullablePinableDoubleViewModel Torque
        {
            get => _torque;
            set => SetProperty(ref _torque, value);
        }
        public NullablePinableDoubleViewModel Power
        {
            get => _power;
            set => SetProperty(ref _power, value);
        }
        public NullablePinableDoubleViewModel MaxSpeed
        {
            get => _maxSpeed;
            set => SetProperty(ref _maxSpeed, value);
        }
        public NullablePinableDoubleViewModel MinSpeed
        {
            get => _minSpeed;
            set => SetProperty(ref _minSpeed, value);
        }
        public NullablePinableDoubleViewModel CornerSpeed
        {
            get => _cornerSpeed;
            set => SetProperty(ref _cornerSpeed, value);
        }
        public NullablePinableDoubleViewModel CornerOverloadPower
        {
            get => _cornerOverloadPower;
            set => SetProperty(ref _cornerOverloadPower, value);
        }
        public NullablePinableDoubleViewModel CornerOverloadTorque
        {
            get => _cornerOverloadTorque;
            set => SetProperty(ref _cornerOverloadTorque, value);
        }
        public NullablePinableDoubleViewModel MaxOverloadPower
        {
            get => _maxOverloadPower;
            set => SetProperty(ref _maxOverloadPower, value);
        }
        public NullablePinableDoubleViewModel MaxOverloadTorque
        {
            get => _maxOverloadTorque;
            set => SetProperty(ref _maxOverloadTorque, value);
        }

        /// <summary>
        /// Plain property with no change notification. It is read only by SetVisibilityToPins,
        /// where false makes a base switch also switch both overload pairs.
        /// </summary>
        public bool IsOverloadOpened { get; set; }

        /// <summary>
        /// Input Type of the view model
        /// </summary>
        public InputType InputType
        {
            // Depends on Power.IsEditable alone: if Power is not editable the result is Torque,
            // whatever Torque's own flag says.
            get => Power.IsEditable ? InputType.Power : InputType.Torque;

            // Setting InputType raises no change notification; it only flips the editable flags on
            // Power and Torque.
            set => SetEditableProperties(value);
        }

        /// <summary>
        /// Index of the view model
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Unlike the value properties, this raises no change notification.
        /// </summary>
        public bool IsValid { get; set; }

        public LoadCharacteristicModel()
        {
            // Only Index is set here. All nine value properties stay null until assigned, so
            // InputType, IsOverloadCollapsable and the pin methods need them assigned first.
            Index = 0;
        }

        /// <summary>
        /// Sets the editable properties for the view model
        /// </summary>
        /// <param name="value">InputType</param>
        private void SetEditableProperties(InputType value)
        {
            // Any value other than InputType.Power makes Torque the editable side.
            if (value == InputType.Power)
            {
                Power.IsEditable = true;
                Torque.IsEditable = false;
            }
            else
            {
                Power.IsEditable = false;
                Torque.IsEditable = true;
            }
        }

        /// <summary>
        /// Sets all of the overload related view model properties to editable
        /// </summary>
        public void SetEditableOverloadProperties()
        {
            // Makes the power side editable and the torque side read-only in both overload pairs.
            CornerOverloadPower.IsEditable = true;
            CornerOverloadTorque.IsEditable = false;

            MaxOverloadPower.IsEditable = true;
            MaxOverloadTorque.IsEditable = false;
        }

        public bool IsDraggableFrom(object movement, string fromProperty, string toProperty)
        {
            // The movement argument is ignored. A target among the six paired cells accepts only
            // its partner: Torque to Power is allowed, MaxOverloadTorque to Power is refused.
            // Targets outside the pairs, such as MinSpeed or CornerSpeed, accept any source.
            if ((toProperty == nameof(Power) && fromProperty != nameof(Torque)) ||
                (toProperty == nameof(Torque) && fromProperty != nameof(Power)) ||
                (toProperty == nameof(CornerOverloadPower) && fromProperty != nameof(CornerOverloadTorque)) ||
                (toProperty == nameof(CornerOverloadTorque) && fromProperty != nameof(CornerOverloadPower)) ||
                (toProperty == nameof(MaxOverloadPower) && fromProperty != nameof(MaxOverloadTorque)) ||
                (toProperty == nameof(MaxOverloadTorque) && fromProperty != nameof(MaxOverloadPower)))
                {
                    return false;
                }
            return true;
        }

        /// <summary>
        /// Determines if the overload section is collapsable
        /// </summary>
        public bool IsOverloadCollapsable()
        {
            // Returns false as soon as any of the four overload values holds a number; speeds and
            // base values play no part.
            if (CornerOverloadPower.Value == null && CornerOverloadTorque.Value == null &&
                MaxOverloadPower.Value == null && MaxOverloadTorque.Value == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the pin visibility on the UI based on the provided parameter name
        /// </summary>
        /// <param name="parameterName">Name of the parameter that is about to change its pin status</param>
        public void SetVisibilityToPins(string parameterName)
        {
            // Names outside the six paired properties match no case and change nothing.
            switch (parameterName)
            {
                case nameof(Power):
                    Power.IsEditable = true;
                    Torque.IsEditable = false;

                    // With the overload section closed, both overload pairs follow the base
                    // choice. With it open, they keep their own settings.
                    if (!IsOverloadOpened)
                    {
                        CornerOverloadPower.IsEditable = true;
                        MaxOverloadPower.IsEditable = true;

                        CornerOverloadTorque.IsEditable = false;
                        MaxOverloadTorque.IsEditable = false;
                    }
                    break;
                case nameof(Torque):
                    Torque.IsEditable = true;
                    Power.IsEditable = false;

                    if (!IsOverloadOpened)
                    {
                        CornerOverloadPower.IsEditable = false;
                        MaxOverloadPower.IsEditable = false;

                        CornerOverloadTorque.IsEditable = true;
                        MaxOverloadTorque.IsEditable = true;
                    }
                    break;
                // The overload cases switch only their own pair and leave the base pair and the
                // other overload pair untouched.
                case nameof(CornerOverloadPower):
                    CornerOverloadPower.IsEditable = true;
                    CornerOverloadTorque.IsEditable = false;
                    break;
                case nameof(CornerOverloadTorque):
                    CornerOverloadPower.IsEditable = false;
                    CornerOverloadTorque.IsEditable = true;
                    break;
                case nameof(MaxOverloadPower):
                    MaxOverloadPower.IsEditable = true;
                    MaxOverloadTorque.IsEditable = false;
                    break;
                case nameof(MaxOverloadTorque):
                    MaxOverloadPower.IsEditable = false;
                    MaxOverloadTorque.IsEditable = true;
                    break;
            }
        }
    }
}
