using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation
{
    /// <summary>
    /// Base class for a channel based calculation
    /// </summary>
    public interface IChannelComponent
    {
        /// <summary>
        /// Used safety testing guideline
        /// </summary>
        SafetyStandard Standard { get; }
        /// <summary>
        /// Mean time to dangerous failure in years, as the kernel's MTTFd results are stated in
        /// years.
        /// </summary>
        double Mttfd { get; }
        /// <summary>
        /// Dangerous failure rate in 1/h, the unit used by every LambdaD result of the calculation
        /// kernel.
        /// </summary>
        double LambdaD { get; }
        /// <summary>
        /// maximum service life of one channel [y]
        /// </summary>
        double T1 { get;  }
        /// <summary>
        /// Test interval in hours; derive it through the kernel's T2 method from T2Frequency so
        /// both stay consistent.
        /// </summary>
        double T2 { get; }
        /// <summary>
        /// Unit of the testing frequency behind T2; None means no test interval is set.
        /// </summary>
        FrequencyTimeSpan T2Frequency { get; }
    }
}
