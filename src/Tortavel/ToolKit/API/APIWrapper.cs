using System;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Base of every service wrapper: a singleton that Init sets up once. Listeners are created
	/// before Setup, so an SDK that answers during its own init is heard.
	/// </summary>
	public abstract class APIWrapper<T> : SimpleSingleton<T>, IAPIWrapperInterface where T : APIWrapper<T>, new()
	{
		#region Events
		public event Action Initialized;
		#endregion

		#region Init & Destroy
		private bool _initialized = false;
		private APIs _api = APIs.None;

		public void Init()
		{
			if (_initialized) return;
			_initialized = true;

			CreateEventListeners();
			Setup();
		}

		public void Destroy()
		{
			if (!_initialized) return;
			_initialized = false;

			RemoveEventListeners();
		}

		protected abstract void Setup();
		protected abstract void CreateEventListeners();
		protected abstract void RemoveEventListeners();
		#endregion

		#region Send Public Events
		protected void SendInitializedEvent()
		{
			if (Initialized != null) Initialized();
		}
		#endregion

		#region Getters/Setters
		public void SetAPI(APIs api)
		{
			_api = api;
		}

		public APIs API
		{
			get { return _api; }
		}
		#endregion
	}
}
