namespace Shared.CE.DomainModel.Utilization
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides data for the <see cref="EncoderUtilization"/> component.
    /// </summary>
    public sealed class EncoderDataProvider
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderDataProvider"/> class.
        /// </summary>
        public EncoderDataProvider()
        {
            // Keys are sampling times, looked up by exact double equality, so a caller must pass
            // one of these five values exactly; any other time finds no entry. Example: 125 maps
            // to 1, 250 to 0.7, while 400 and 500 share 0.3.
            this.SamplingTimeUtilizations = new Dictionary<Double, Double>()
            {
                { 62.5, 1.8 },
                { 125, 1 },
                { 250, 0.7 },
                { 400, 0.3 },
                { 500, 0.3 },
            };
        }

        #endregion // Constructors

        #region Public Properties

        /// <summary>
        /// Gets the sampling time number to utilization mapping.
        /// </summary>
        public IReadOnlyDictionary<Double, Double> SamplingTimeUtilizations { get; }

        #endregion // Public Properties
    }
}
