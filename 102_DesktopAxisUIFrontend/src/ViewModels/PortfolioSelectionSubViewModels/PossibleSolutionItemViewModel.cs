/*
 * Wraps one possible option as a bindable list item. The constructor copies the option's fields,
 * keeps the certificate, supply system and range data private, and formats the range once into
 * Range and RangeUnitTextId. The selection, recommendation, highlight and recommendable flags can
 * change and raise property change notifications through BindableBase. ToPossibleOption builds a
 * new option from the stored data and the current IsSelected, so a selection made in the list is
 * carried back. The ignore flags, the range unit and the recommendation and highlight flags are
 * not passed along.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.Significance;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    public class PossibleSolutionItemViewModel : BindableBase
    {
        /// <summary>
        /// Created by the property initializer, which runs before any constructor body. It is
        /// therefore ready when the private constructor calls SetRangeText.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// creates PossibleSolutionItemViewModel
        /// </summary>
        private PossibleSolutionItemViewModel(string name, IReadOnlyList<int> seriesIds, bool isSelected, double? minRange, double? maxRange,
            string certificates, string standardSupplySystem, UnitGroupId rangeUnitGroupId, UnitId rangeUnitId,
            bool ignoreCertificates, bool ignoreSupplySystem, int productOrder,
            bool isSiemens, string manufacturerName)
        {
            SeriesIds = seriesIds;
            Name = name;
            IsSelected = isSelected;
            _certificates = certificates;
            _maxRange = maxRange;
            _minRange = minRange;
            _rangeUnitGroupId = rangeUnitGroupId;
            _rangeUnitId = rangeUnitId;
            _ignoreCertificates = ignoreCertificates;
            _standardSupplySystem = standardSupplySystem;
            _ignoreSupplySystem = ignoreSupplySystem;
            ProductOrder = productOrder;
            IsSiemens = isSiemens;
            ManufacturerName = manufacturerName;
            // Must stay last, because it reads _minRange, _maxRange, _rangeUnitGroupId and
            // _rangeUnitId, which are only set above.
            SetRangeText();
        }

        /// <summary>
        /// creates PossibleSolutionItemViewModel
        /// </summary>
        public PossibleSolutionItemViewModel(PossibleOption possibleOption, UnitGroupId rangeUnitGroupId, UnitId rangeUnitId,
            bool ignoreCertificates = false, bool ignoreSupplySystem = false) :
        this(((PossibleOptionBase)possibleOption).Name, ((PossibleOptionBase)possibleOption).SeriesIds, ((PossibleOptionBase)possibleOption).IsChecked, possibleOption.MinRange,
            possibleOption.MaxRange, possibleOption.Certificates, possibleOption.StandardSupplySystem, rangeUnitGroupId,
            rangeUnitId, ignoreCertificates, ignoreSupplySystem, possibleOption.ProductOrder, possibleOption.IsSiemens, possibleOption.ManufacturerName)
        {
        }

        /// <summary>
        /// converts PossibleSolutionItemViewModel to PossibleOption
        /// </summary>
        public PossibleOption ToPossibleOption()
        {
            // The argument order differs from the private constructor: here the selection flag
            // comes after the supply system, and the range unit ids are not passed.
            return new PossibleOption(Name, SeriesIds, _minRange, _maxRange, _certificates,
                _standardSupplySystem, IsSelected, ProductOrder, IsSiemens, ManufacturerName);
        }

        public IReadOnlyList<int> SeriesIds { get; }
        public string Name { get; }
        /// <summary>
        /// True when a certificate text is present or certificates are ignored. For example, null
        /// certificates with ignoreCertificates set still report true.
        /// </summary>
        public bool HasCertificates => !string.IsNullOrEmpty(_certificates) || _ignoreCertificates;
        /// <summary>
        /// Same rule for the supply system: empty or null text counts as missing unless
        /// _ignoreSupplySystem is set.
        /// </summary>
        public bool HasStandardSupplySystem => !string.IsNullOrEmpty(_standardSupplySystem) || _ignoreSupplySystem;
        public string Range { get; private set; }
        public string RangeUnitTextId { get; private set; }
        private readonly double? _minRange;
        private readonly double? _maxRange;
        private readonly string _certificates;
        private readonly string _standardSupplySystem;
        private bool _isSelected;
        private bool _isRecommended;
        private bool _isHighLighted;
        /// <summary>
        /// Starts true, while _isRecommended and _isHighLighted start false and _isSelected takes
        /// the value given to the constructor.
        /// </summary>
        private bool _isRecommendable = true;
        private readonly bool _ignoreCertificates;
        private readonly bool _ignoreSupplySystem;
        private readonly UnitId _rangeUnitId;
        private readonly UnitGroupId _rangeUnitGroupId;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value != _isSelected)
                {
                    SetProperty(ref _isSelected, value);
                }
            }
        }

        public bool IsRecommended
        {
            get => _isRecommended;
            set
            {
                if (value != _isRecommended)
                {
                    SetProperty(ref _isRecommended, value);
                }
            }
        }

        public bool IsHighLighted
        {
            get => _isHighLighted;
            set
            {
                if (value != _isHighLighted)
                {
                    SetProperty(ref _isHighLighted, value);
                }
            }
        }

        /// <summary>
        /// Can the checkbox be set to recommended or not. If not it will always be not recommendable.
        /// </summary>
        public bool IsRecommendable
        {
            get => _isRecommendable;
            set
            {
                if (value != _isRecommendable)
                {
                    SetProperty(ref _isRecommendable, value);
                }
            }
        }

        /// <summary>
        /// Order of the option in the recommendation
        /// </summary>
        public int ProductOrder { get; }

        public bool IsSiemens { get; private set; }
        public string ManufacturerName { get; private set; }

        /// <summary>
        /// sets the range text and its unit after creation, localized by the unit globalization
        /// </summary>
        private void SetRangeText()
        {
            // With neither bound, Range becomes empty and RangeUnitTextId keeps its default null,
            // since this path does not assign it.
            if (!_maxRange.HasValue && !_minRange.HasValue)
            {
                Range = string.Empty;
            }
            else
            {
                string minText = string.Empty;
                string maxText = string.Empty;
                string unitId = string.Empty;

                // Only the text is taken from the min conversion. The unit id comes from the max
                // conversion alone.
                if (_minRange.HasValue)
                {
                    minText = UnitGlobalization.ConvertValueToUnit(new SZDouble(_minRange.Value, 3), _rangeUnitGroupId, _rangeUnitId).Item1;
                }

                if (_maxRange.HasValue)
                {
                    (maxText, unitId) = UnitGlobalization.ConvertValueToUnit(new SZDouble(_maxRange.Value, 3), _rangeUnitGroupId, _rangeUnitId);
                }

                // The bounds are joined by a spaced dash, and a missing bound leaves its side
                // empty. So a min value alone gives "text – ", and a max value alone gives " –
                // text".
                Range = minText + " – " + maxText;
                // When only the min bound exists, unitId is still empty here, so the range text
                // has no unit id.
                RangeUnitTextId = unitId;
            }
        }
    }
}
