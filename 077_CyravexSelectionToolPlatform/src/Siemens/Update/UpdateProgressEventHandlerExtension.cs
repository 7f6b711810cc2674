using System;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
    /// <summary>
    ///     Extension methods for building and calling a <see cref="UpdateProgressEventHandler" />
    /// </summary>
    public static class UpdateProgressEventHandlerExtension
    {
        /// <summary>
        ///     Invokes the specified handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
		/// <param name="step">The step.</param>
		/// <param name="percent">The percent.</param>
		/// <param name="detailsPercent">The details percent.</param>
		public static void Invoke(this UpdateProgressEventHandler handler,
			UpdateSteps step,
			double? percent,
			double? detailsPercent)
        {
            // Extension methods may be called on a null delegate, so an event with no subscribers
            // is invoked safely this way.
            if (handler == null)
                return;

			var newProgressEventArgs = new ProgressEventArgs {CurrentUpdateStep = step};

            // Null leaves the percent at its default of 0 rather than keeping an earlier value;
            // each call builds new args.
            if (percent != null)
                newProgressEventArgs.Percent = percent.Value;

            if (detailsPercent != null)
                newProgressEventArgs.DetailPercent = detailsPercent.Value;

            handler(newProgressEventArgs);
        }

        /// <summary>
        ///     Invokes the specified handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
		/// <param name="exception">The exception.</param>
		public static void Invoke(this UpdateProgressEventHandler handler, Exception exception)
        {
            if (handler == null)
                return;

			// Failure args carry no percentages; ToString then shows the exception message.
			var newProgressEventArgs = new ProgressEventArgs {CurrentUpdateStep = UpdateSteps.Failed, Exception = exception};

            handler(newProgressEventArgs);
        }
    }
}
