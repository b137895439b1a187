/*
 * Exception types for device providers: a wrapper that keeps the inner exception's message along
 * with a criticality flag, and event arguments that carry an exception.
 */
using System;

namespace Norrano.ULightingEffects {
	public class UleDeviceProviderException : ApplicationException {
		public UleDeviceProviderException(Exception innerException, bool isCritical) : base(innerException?.Message, innerException) {
			IsCritical = isCritical;
		}
		public bool IsCritical { get; }
	}
	public class UleExceptionEventArgs : EventArgs {
		public UleExceptionEventArgs(Exception exception, bool isCritical = false, bool @throw = false) {
			Exception = exception;
			IsCritical = isCritical;
			Throw = @throw;
		}
		public Exception Exception { get; }
		public bool IsCritical { get; }
		/// <summary>
		/// Only Throw is settable, so a handler can change it.
		/// </summary>
		public bool Throw { get; set; }
	}
}
