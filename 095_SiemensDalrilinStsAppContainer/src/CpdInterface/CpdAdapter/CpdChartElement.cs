/*
 * Exposes an engine ChartElement's series list, text, visibility and unit as a read-only CPD
 * adapter. Changes on the chart element are forwarded as change notices for Value and DisplayText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sts.Engine;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    public class CpdChartElement : ICpdElementAdapter<IList<ChartSeriesElement>>, INotifyPropertyChanged
    {
        private readonly ChartElement chartElement;

        private CpdChartElement() {}

        public CpdChartElement(ChartElement chartElement)
        {
            this.chartElement = chartElement;
            this.chartElement.PropertyChanged += this.ChartElement_PropertyChanged;
        }
        
        /// <summary>
        /// Whatever property changed on the chart element, only Value and DisplayText are announced
        /// to listeners.
        /// </summary>
        private void ChartElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Value)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.DisplayText)));
        }


        public IList<ChartSeriesElement> Value
        {
            get => this.chartElement.Value;
            // The series list can only be read through this adapter; any assignment throws
            // NotSupportedException.
            set => throw new NotSupportedException();
        }

        public string DisplayText => this.chartElement.DisplayText;
        public bool IsVisible => this.chartElement.IsVisible;
        public string Unit => this.chartElement.Unit;

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
