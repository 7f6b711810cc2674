/*
 * Picks one of three icon resources, set as properties by the view, for a SubsystemType value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Ui.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Determines the corresponding icon for a subsystem type.
    /// </summary>
    internal class SubsystemTypeToIconConverter : IValueConverter
    {
        /// <summary>
        /// These stay null until assigned, and an unassigned icon makes Convert return null for its
        /// type.
        /// </summary>
        public IconResource EvaluationImage { get; set; }

        public IconResource DetectionImage { get; set; }

        public IconResource ReactionImage { get; set; }

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-SubsystemType values and members other than these three fall through to null.
            if (value is SubsystemType subsystemType)
                switch (subsystemType)
                {
                    case SubsystemType.Evaluation:
                        return EvaluationImage;
                    case SubsystemType.Detection:
                        return DetectionImage;
                    case SubsystemType.Reaction:
                        return ReactionImage;
                }

            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back always yields null.
            return null;
        }
    }
}
