using System.Collections.Generic;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// One kind of service of APIManager: keeps the wrappers UseAPI chose and picks the ones that
	/// serve each request by the MultipleAPIUseMode.
	/// </summary>
	public abstract class APIGroup<TWrapper> where TWrapper : class
	{
		private readonly List<TWrapper> _wrappers = new List<TWrapper>();
		private readonly List<APIs> _apis = new List<APIs>();
		private MultipleAPIUseMode _mode = MultipleAPIUseMode.None;
		private int _next = 0;

		#region Choosing
		/// <summary>
		/// Replaces the chosen wrappers. Each is attached to the group before its Init, so answers
		/// given during Init reach the group.
		/// </summary>
		public void UseAPI(MultipleAPIUseMode mode, params APIs[] apis)
		{
			foreach (TWrapper wrapper in _wrappers) DetachWrapper(wrapper);
			_wrappers.Clear();
			_apis.Clear();
			_mode = mode;
			_next = 0;

			foreach (APIs api in apis)
			{
				IAPIWrapperInterface created = APIManager.CreateWrapper(api);
				TWrapper wrapper = created as TWrapper;
				if (wrapper == null)
				{
					ZedLogger.Log("No " + typeof(TWrapper).Name + " for " + api, LoggerContext.General);
					continue;
				}

				_wrappers.Add(wrapper);
				_apis.Add(api);
				AttachWrapper(wrapper);
				created.Init();
			}
		}

		/// <summary>
		/// The wrappers that serve one request. Cycle moves on to the next wrapper with every call;
		/// Select takes the wrapper of the given social media.
		/// </summary>
		protected List<TWrapper> Choose(SocialMedia media)
		{
			List<TWrapper> chosen = new List<TWrapper>();
			if (_wrappers.Count == 0) return chosen;

			switch (_mode)
			{
				case MultipleAPIUseMode.OnlyFirst:
					chosen.Add(_wrappers[0]);
					break;
				case MultipleAPIUseMode.Cycle:
					chosen.Add(_wrappers[_next]);
					_next = (_next + 1) % _wrappers.Count;
					break;
				case MultipleAPIUseMode.All:
					chosen.AddRange(_wrappers);
					break;
				case MultipleAPIUseMode.Select:
					int index = _apis.IndexOf(ToAPI(media));
					if (index >= 0) chosen.Add(_wrappers[index]);
					break;
			}
			return chosen;
		}

		protected List<TWrapper> Choose()
		{
			return Choose(SocialMedia.None);
		}

		protected List<TWrapper> Wrappers
		{
			get { return _wrappers; }
		}

		protected virtual void AttachWrapper(TWrapper wrapper)
		{
		}

		protected virtual void DetachWrapper(TWrapper wrapper)
		{
		}

		private static APIs ToAPI(SocialMedia media)
		{
			switch (media)
			{
				case SocialMedia.Facebook: return APIs.Facebook;
				case SocialMedia.Twitter: return APIs.Twitter;
				case SocialMedia.GooglePlus: return APIs.GooglePlus;
			}
			return APIs.None;
		}
		#endregion
	}
}
