namespace Siemens.Dalrilin.CableDimensioning.Common.Exceptions
{
    /// <summary>
    /// Raised when a cable dimensioning calculation cannot be carried out with the given arguments.
    /// Callers (the CPD product) catch this type, so the step-specific exceptions derive from it.
    /// </summary>
    public class CableDimensioningException : Exception
    {
        public CableDimensioningException()
        {
        }

        public CableDimensioningException(string message) : base(message)
        {
        }
    }

    /// <summary>No correction factor for the ambient air temperature.</summary>
    public class CorrectionFactorAmbientAirTempException : CableDimensioningException
    {
        public CorrectionFactorAmbientAirTempException(string message) : base(message)
        {
        }
    }

    /// <summary>No correction factor for the grouping of circuits or conductors.</summary>
    public class CorrectionFactorGroupingException : CableDimensioningException
    {
        public CorrectionFactorGroupingException(string message) : base(message)
        {
        }
    }

    /// <summary>No cross-section table for the conductor, isolation and installation method.</summary>
    public class CrossSectionToInstallationMethodTableException : CableDimensioningException
    {
        public CrossSectionToInstallationMethodTableException(string message) : base(message)
        {
        }
    }

    /// <summary>No voltage drop value for the given parameters.</summary>
    public class VoltageDropException : CableDimensioningException
    {
        public VoltageDropException(string message) : base(message)
        {
        }
    }

    /// <summary>A curve could not be interpolated at the requested point.</summary>
    public class InterpolationException : CableDimensioningException
    {
        public InterpolationException(string message) : base(message)
        {
        }
    }
}
