/*
 * Defines an exception type whose three constructors forward an optional message and inner
 * exception to the base Exception.
 */
using System;

namespace Cyravex.SelectionTool.Product.MigrationWizard {
	
	public class MigrationWizardException : Exception {
		public MigrationWizardException() {
		}

		public MigrationWizardException(string message) : base(message) {
		}

		public MigrationWizardException(string message, Exception inner) : base(message, inner) {
		}
	}

}
