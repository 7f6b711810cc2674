using System;

namespace Cyravex.Talnedor.Product.MigrateMlfbsWizard
{
    /// <summary>
    ///     Exception for the migrate mlfbs wizard.
    /// </summary>
    public class MigrateMlfbsWizardException : Exception
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="MigrateMlfbsWizardException" /> class.
        /// </summary>
        public MigrateMlfbsWizardException()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MigrateMlfbsWizardException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public MigrateMlfbsWizardException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MigrateMlfbsWizardException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public MigrateMlfbsWizardException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
