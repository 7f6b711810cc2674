namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation
{
    /// <summary>
    /// Role of an article inside a safety function; the ISO PFHd calculations take it as input, and
    /// CcfFactor is only relevant for Evaluation.
    /// </summary>
    public enum SubsystemType
    {
        /// <summary>
        /// Kein Teilsystem, die Sicherheitsfunktion besteht komplett aus diesem Artikel.
        /// </summary>
        None,
        /// <summary>
        /// Auswerteeinheit
        /// </summary>
        Evaluation,
        /// <summary>
        /// Sensor/Detektion (auch Eingabe)
        /// </summary>
        Detection,
        /// <summary>
        /// Reaktion
        /// </summary>
        Reaction
    }
}
