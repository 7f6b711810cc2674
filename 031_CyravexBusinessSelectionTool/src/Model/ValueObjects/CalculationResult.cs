/*
 * Wraps a calculation result that is either a DataTable or a ValueWithUnit, together with a
 * CalculationStatus. Value exposes whichever was passed as an object, and _isDataTable records
 * that the table form was used.
 */
using System;
using System.Data;
using System.Globalization;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class CalculationResult
    {
        private readonly bool _isDataTable;
        private ValueWithUnit _valueWithUnit;
        private readonly DataTable _dataTable;

        /// <summary>
        /// A null table marks the result Incomplete. The ValueWithUnit constructor makes no such
        /// check.
        /// </summary>
        public CalculationResult(DataTable value)
        : this(value, CalculationStatus.Complete)
        {
            if (value == null)
                Status = CalculationStatus.Incomplete;
        }

        public CalculationResult(ValueWithUnit value)
            : this(value, CalculationStatus.Complete)
        {
        }

        public CalculationResult(DataTable value, CalculationStatus status)
        {
            _dataTable = value;
            Value = value;
            Status = status;
            // Set only by the table constructors, so it stays false for value results.
            _isDataTable = true;
        }

        public CalculationResult(ValueWithUnit value, CalculationStatus status)
        {
            _valueWithUnit = value;
            // Value and ValueWithUnit are set together here, but both have public setters and can
            // later diverge.
            Value = value;
            Status = status;
        }

        public bool IsCompleted => Status == CalculationStatus.Complete;

        public ValueWithUnit ValueWithUnit
        {
            get => _valueWithUnit;
            set => _valueWithUnit = value;
        }

        public DataTable DataTable => _dataTable;
        
        public bool IsSummary { get; set; }
        public bool IsTextId { get; set; }

        public CalculationStatus Status { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            // Returns an empty string when Value is null; otherwise it converts ValueWithUnit with
            // the invariant culture.
            return Value != null ? Convert.ToString(ValueWithUnit, CultureInfo.InvariantCulture) : string.Empty;
        }
    }
}
