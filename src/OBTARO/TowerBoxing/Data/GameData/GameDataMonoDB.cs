/*
 * Keeps a serialized, inspector-hidden list of character data on a singleton component; Characters
 * hands out that same list instance, so callers' changes affect the stored list.
 */
using System.Collections.Generic;

using Tortavel.ToolKit;

using UnityEngine;

using OBTARO.TowerBoxing.Data;
using OBTARO.TowerBoxing.Gameplay.Models;

namespace OBTARO.TowerBoxing.Data.GameData
{
	public class GameDataMonoDB : MonoSingleton<GameDataMonoDB>
	{
		[HideInInspector]
		[SerializeField]
		List<CharacterData> _characters 			= new List<CharacterData>();
		
		public GameDataMonoDB() 
		{

		}
		
		public override void Init()
		{
			base.Init();
		}
		
		public List<CharacterData> Characters
		{
			get { return _characters; }
		}
	}
}
