using System;
using System.Globalization;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math
{
  /// <summary>
  /// Mathematische Ausnahmeklasse.
  /// </summary>
  [Serializable]
  public class MathException : Exception
  {
    #region CONSTRUCTION AND INITIALIZATION

    /// <summary>
    /// Constructor of the class.
    /// </summary>
    /// <param name="message">Message information for the exception.</param>
    public MathException(string message)
      : base(message) { }

    /// <summary>
    /// Constructor of the class.
    /// </summary>
    /// <param name="message">Message information for the exception.</param>
    /// <param name="parameters">Additional Information for the message in this case the parameters.</param>
    public MathException(string message, params object[] parameters)
      : this(string.Format(CultureInfo.InvariantCulture, message, parameters))
    { }

    #endregion CONSTRUCTION AND INITIALIZATION
  }

}
