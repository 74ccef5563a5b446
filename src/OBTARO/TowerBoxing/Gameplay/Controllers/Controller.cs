/*
 * Base Unity component that maps Start, Update and OnDestroy onto the overridable Init,
 * Cycle(deltaTime) and Destroy hooks, with Init adding event listeners and Destroy removing them.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Controllers
{
	public class Controller : MonoBehaviour
	{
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
			Destroy();
		}

		protected virtual void Init()
		{
			CreateEventListeners();
		}

		protected virtual void Destroy()
		{
			RemoveEventListeners();
		}

		protected virtual void Cycle(float deltaTime)
		{
		}

		protected virtual void CreateEventListeners()
		{
		}

		protected virtual void RemoveEventListeners()
		{
		}
	}
}
