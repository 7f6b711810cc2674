using System;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
    /// <summary>
    /// Dispatches the current update progress
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class ProgressEventArgs : EventArgs
    {
		/// <summary>
		/// Gets the current update step.
		/// </summary>
		/// <value>
		/// The current update step.
		/// </value>
		public UpdateSteps CurrentUpdateStep { get; internal set; }

		/// <summary>
		/// Gets the detail percent.
		/// </summary>
		/// <value>
		/// The detail percent.
		/// </value>
		public double DetailPercent { get; internal set; }

		/// <summary>
		/// Gets the exception.
		/// </summary>
		/// <value>
		/// The exception.
		/// </value>
		public Exception? Exception { get; internal set; }

		/// <summary>
		/// Gets the percent.
		/// </summary>
		/// <value>
		/// The percent.
		/// </value>
		public double Percent { get; internal set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
	        // A failed step shows the error message instead of percentages; the message is empty
	        // when no exception is attached.
	        return CurrentUpdateStep == UpdateSteps.Failed
		        ? $"Step: {CurrentUpdateStep} | Error: {Exception?.Message}"
		        : $"Step: {CurrentUpdateStep} | Percent: {Percent}% | DetailPercent: {DetailPercent}%";
        }
    }
}
