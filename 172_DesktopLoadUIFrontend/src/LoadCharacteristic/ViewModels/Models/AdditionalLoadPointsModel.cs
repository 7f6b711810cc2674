/*
 * Holds one additional load point as bindable UI state. It has five nullable pinnable values (base
 * load torque and power, overload torque and power, and load speed), plus an index, validity and
 * two row flags. It can be built empty, with every value null, or from an AdditionalLoadPoint,
 * with each domain value passed to a new view model. Index drives a one-based IdForUi for display,
 * and ReIndex renumbers a row. Clone carries over the values, index and validity but not Deletable
 * or IsNewpointAddable.
 */
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Mvvm;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels.Models
{
    public class AdditionalLoadPointsModel : ValidatableBase, ISizerIndexableComposition, ICloneable<AdditionalLoadPointsModel>
    {
        private int _index;
        private int _idForUi;
        private bool _deletable;
        private bool _isNewPointAddable;
        private NullablePinableDoubleViewModel _baseLoadPower;
        private NullablePinableDoubleViewModel _baseLoadTorque;
        private NullablePinableDoubleViewModel _overloadTorque;
        private NullablePinableDoubleViewModel _overloadPower;
        private NullablePinableDoubleViewModel _loadSpeed;
        private bool _isValid;

        public AdditionalLoadPointsModel()
        {

            // Each value starts with a null number, so a new row shows empty cells.
            BaseLoadTorque = new NullablePinableDoubleViewModel(new NullablePinnableDouble(null, true,false));
            BaseLoadPower = new NullablePinableDoubleViewModel(new NullablePinnableDouble(null, true, false));
            OverloadPower = new NullablePinableDoubleViewModel(new NullablePinnableDouble(null, true, false));
            OverloadTorque = new NullablePinableDoubleViewModel(new NullablePinnableDouble(null, true, false));
            LoadSpeed = new NullablePinableDoubleViewModel(new NullablePinnableDouble(null, true, false));
        }

        /// <summary>
        /// loadPoint is dereferenced for every member, so it must not be null.
        /// </summary>
        public AdditionalLoadPointsModel(AdditionalLoadPoint loadPoint)
        {
            BaseLoadTorque = new NullablePinableDoubleViewModel(loadPoint.BaseLoadTorque);
            BaseLoadPower = new NullablePinableDoubleViewModel(loadPoint.BaseLoadPower);
            OverloadTorque = new NullablePinableDoubleViewModel(loadPoint.OverloadTorque);
            OverloadPower = new NullablePinableDoubleViewModel(loadPoint.OverloadPower);
            LoadSpeed = new NullablePinableDoubleViewModel(loadPoint.LoadSpeed);
            // Assigning Index through the property also sets IdForUi: a domain index of 2 displays
            // as 3.
            Index = loadPoint.Index;
            IsValid = loadPoint.IsValid;
        }

        public int Index
        {
            get => _index;
            set { 
                SetProperty(ref _index, value);
                // IdForUi is always recomputed from the index: index 0 shows as row 1. A value
                // written straight to IdForUi lasts only until Index is next assigned.
                IdForUi = value + 1;
            } 
        }

        public int IdForUi
        {
            get => _idForUi;
            set => SetProperty(ref _idForUi, value);
        }

        public bool Deletable
        {
            get => _deletable;
            set => SetProperty(ref _deletable, value);
        }

        public bool IsNewpointAddable
        {
            get => _isNewPointAddable;
            set => SetProperty(ref _isNewPointAddable, value);
        }

        public NullablePinableDoubleViewModel BaseLoadPower
        {
            get => _baseLoadPower;
            set => SetProperty(ref _baseLoadPower, value);
        }

        public NullablePinableDoubleViewModel BaseLoadTorque
        {
            get => _baseLoadTorque;
            set => SetProperty(ref _baseLoadTorque, value);
        }
        public NullablePinableDoubleViewModel OverloadTorque
        {
            get => _overloadTorque;
            set => SetProperty(ref _overloadTorque, value);
        }

        public NullablePinableDoubleViewModel OverloadPower
        {
            get => _overloadPower;
            set => SetProperty(ref _overloadPower, value);
        }

        public NullablePinableDoubleViewModel LoadSpeed
        {
            get => _loadSpeed;
            set => SetProperty(ref _loadSpeed, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public void ReIndex(int index)
        {
            Index = index;
            // Raises IdForUi explicitly because SetProperty stays silent when the index is
            // unchanged. This still lets bound row numbers refresh after a reorder.
            OnPropertyChanged(nameof(IdForUi));
        }

        public AdditionalLoadPointsModel Clone()
        {
            // Built with the parameterless constructor, so five empty values are created and then
            // replaced by clones. Deletable and IsNewpointAddable keep their default false and
            // must be set again by the caller.
            return new AdditionalLoadPointsModel
            {
                BaseLoadTorque = BaseLoadTorque.Clone(),
                BaseLoadPower = BaseLoadPower.Clone(),
                OverloadTorque = OverloadTorque.Clone(),
                OverloadPower = OverloadPower.Clone(),
                LoadSpeed = LoadSpeed.Clone(),
                Index = Index,
                IsValid = IsValid
            };
        }
    }
}
