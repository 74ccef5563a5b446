/*
 * Adds no behavior beyond DriveByView.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class TankView : DriveByView
	{
		
	}
}
