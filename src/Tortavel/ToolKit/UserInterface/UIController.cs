using System.Collections.Generic;
using UnityEngine;

namespace Tortavel.ToolKit.UserInterface
{
	/// <summary>
	/// Runs a set of UI groups: initialises them once on Start, cycles them every frame, hides
	/// them together, and blocks or unblocks all UI input.
	/// </summary>
	public class UIController : MonoBehaviour
	{
		[SerializeField]
		protected UIElementsGroup _fadeInGroup;

		private readonly List<UIElementsGroup> _groups = new List<UIElementsGroup>();
		private bool _initialized;

		protected bool Initialized
		{
			get { return _initialized; }
		}

		private void Start()
		{
			Init();
		}

		private void Update()
		{
			Cycle(Time.deltaTime);
		}

		private void OnDestroy()
		{
			if (_initialized)
			{
				RemoveEventListeners();
			}
		}

		/// <summary>
		/// Subclasses add their groups first, then call this.
		/// </summary>
		protected virtual void Init()
		{
			if (_initialized)
			{
				return;
			}

			_initialized = true;
			if (_fadeInGroup != null && !_groups.Contains(_fadeInGroup))
			{
				_groups.Add(_fadeInGroup);
			}

			foreach (UIElementsGroup group in _groups)
			{
				group.Init();
			}

			CreateEventListeners();
		}

		protected virtual void Cycle(float deltaTime)
		{
			foreach (UIElementsGroup group in _groups)
			{
				group.Cycle(deltaTime);
			}
		}

		protected virtual void CreateEventListeners()
		{
		}

		protected virtual void RemoveEventListeners()
		{
		}

		protected void AddGroup(UIElementsGroup group)
		{
			_groups.Add(group);
		}

		/// <summary>
		/// Hides every group and returns the longest hide time.
		/// </summary>
		public float Hide()
		{
			float longest = 0f;
			foreach (UIElementsGroup group in _groups)
			{
				longest = Mathf.Max(longest, group.Hide());
			}

			return longest;
		}

		public void BlockAllInput()
		{
			UICamera.ignoreAllEvents = true;
		}

		public void UnblockAllInput()
		{
			UICamera.ignoreAllEvents = false;
		}
	}
}
