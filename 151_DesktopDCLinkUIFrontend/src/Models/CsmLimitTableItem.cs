// Missing class written from its caller (CsmLimitsViewModel): one row of the control supply module's limit table.
using System.ComponentModel;

namespace Desktop.DCLink.UI.Frontend.Models
{
    /// <summary>
    /// A fixed row: the output current with its unit and label. A new row replaces it when the values change.
    /// </summary>
    public sealed class CsmLimitTableItem(double outputCurrent, string unitText, string currentText) : ICsmLimitTableItem
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public double OutputCurrent { get; } = outputCurrent;

        public string UnitText { get; } = unitText;

        public string CurrentText { get; } = currentText;
    }
}
