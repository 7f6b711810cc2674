/*
 * Holds the data for one MLFB statistic entry: source file details, first and last entry times,
 * order count, device types, commercial data and price. Only MlfbText and Price raise
 * PropertyChanged, so bindings refresh on those two alone. DeviceTypes is never null, and
 * ErrorType keeps the first non-null value it receives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Program.Modules.MlfbStatistic.Core
{
    [DebuggerDisplay("Mlfb={Mlfb}, Text={MlfbText}, Orders={OrdersCount}, Price={Price}")]
	public class StatisticObject : INotifyPropertyChanged
    {
        #region Members

        private IEnumerable<string> _deviceTypes = new List<string>();
	    private ErrorTypes? _errorType;
        private string _mlfbText;
	    private double _price;

        #endregion Members

        #region Properties

        public IEnumerable<string> DeviceTypes
	    {
            get => _deviceTypes;
            // A null assignment is replaced with an empty list, so readers never get null.
            set => _deviceTypes = value ?? new List<string>();
	    }

	    public ErrorTypes? ErrorType
	    {
            get => _errorType;
            set
            {
                // Write-once: once a non-null value is set, later assignments are ignored,
                // including null. For example, setting A and then B leaves A. Assigning null first
                // leaves the property open for a later value.
                if (_errorType is null)
                    _errorType = value;
            }
	    }

        public IEnumerable<string> FileContent { get; set; }

        public string FilePath { get; set; }

        public DateTime? FirstEntry { get; set; }

        public DateTime? LastEntry { get; set; }

        public string Mlfb { get; set; }

	    public string MlfbText
	    {
            get => _mlfbText;
            set
            {
	            _mlfbText = value;
                PublishPropertyChanged(nameof(MlfbText));
            }
	    }
		
        /// <summary>
        /// This and the other auto-properties raise no change notification, so a bound view is not
        /// updated when they change.
        /// </summary>
        public int OrdersCount { get; set; }

        #endregion Properties

        public CommercialData CommercialData { get; set; }

	    public double Price
	    {
            get => _price;
            set
            {
                _price = value;
                PublishPropertyChanged(nameof(Price));
            }
	    }

        #region Methodes

        private void PublishPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Methodes

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Implementation
    }
}
