using System;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
	/// <summary>
	/// Provides the application wide event IStatusUpdateListener::OnStatusChanged.
	/// </summary>
	public sealed class GlobalStatusUpdateListener : IStatusUpdateListener
	{
		public static GlobalStatusUpdateListener Instance { get; } = new GlobalStatusUpdateListener();

		private static readonly object m_Lock = new();

		private IStatusCalculationService m_StatusCalculationService;

		/// <summary>
		/// Initializes the global instance. New calls won't change old one.
		/// </summary>
		public void Init(IStatusCalculationService statusCalculationService)
		{
			lock (m_Lock)
			{
				// The first non-null service wins; later calls are ignored, and a null argument
				// leaves the instance unset.
				if (m_StatusCalculationService != null) return;
				m_StatusCalculationService = statusCalculationService;
				m_StatusCalculationService.RegisterListener(this);
			}
		}

		/// <summary>
		/// Will be invoked when IStatusUpdateListener::OnStatusChanged is executed by the app.
		/// </summary>
		public event EventHandler<EventArgs> StatusUpdate;

		/// <summary>
		/// Implementation of IStatusUpdateListener::OnStatusChanged
		/// </summary>
		void IStatusUpdateListener.OnStatusChanged()
		{
			// Handlers run on whatever thread the service uses to call OnStatusChanged.
			StatusUpdate?.Invoke(this, EventArgs.Empty);
		}
	}
}
