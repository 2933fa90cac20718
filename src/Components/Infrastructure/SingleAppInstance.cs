using System;
using System.Threading;

namespace JalriRen.Components.Infrastructure
{
	/// <summary>
	/// Holds a named mutex while the first copy of the program runs; later copies can't take it.
	/// </summary>
	internal sealed class SingleAppInstance : IDisposable
	{
		private readonly Mutex _mutex;
		private bool _disposed;

		public SingleAppInstance(string appGuid)
		{
			_mutex = new Mutex(true, "Local\\" + appGuid, out bool createdNew);
			CanRunApp = createdNew;
		}

		/// <summary>
		/// True for the copy that created the mutex.
		/// </summary>
		public bool CanRunApp { get; }

		/// <summary>
		/// Releases the mutex on the first call only. It may come from another thread than the one
		/// that took the mutex; closing the handle frees it then.
		/// </summary>
		public void Dispose()
		{
			if (_disposed) return;
			_disposed = true;

			if (CanRunApp)
			{
				try { _mutex.ReleaseMutex(); }
				catch (ApplicationException) { }
			}

			_mutex.Dispose();
		}
	}
}
