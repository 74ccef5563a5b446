/*
 * Raises ScreenTap when exactly one touch presses: 1 for the left half of the screen, including
 * the exact middle, and -1 for the right half.
 */
using System;
using UnityEngine;

namespace OBTARO.TowerBoxing.UserInterface
{
	public class UITouchDetection : MonoBehaviour
	{
		public event Action<int> ScreenTap;
		
		private void OnPress(bool isPressed)
		{
			if (isPressed && (UICamera.touchCount == 1))
			{
				Vector2 touch = UICamera.lastTouchPosition;

				if (touch.x <= Screen.width * 0.5f)
				{
					if (ScreenTap != null)
					{
						ScreenTap(1);
					}
				}
				else
				{
					if (ScreenTap != null)
					{
						ScreenTap(-1);
					}	
				}
			}
		}
	}
}
