/*
 * Holds a model id and routes the public Show and Hide calls to virtual hooks that subclasses
 * override; here the hooks do nothing.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class ModelView : BaseView
	{
		private int _modelID;

		public int ModelID {
			get { return _modelID; }
			set { _modelID = value; }
		}

		public void Show() {
			ShowActions();
		}

		public void Hide() {
			HideActions();
		}
		protected virtual void ShowActions() {}
		protected virtual void HideActions() {}
	}
}
