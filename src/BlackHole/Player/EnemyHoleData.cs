/*
 * Adds to the base setup a random skin from DataManager's skin table; integer Random.Range
 * excludes its upper bound, so the index stays in range.
 */
using System;
using BlackHole.Managers;
using Newtonsoft.Json;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class EnemyHoleData : HoleData
	{
		public override void InitializeData()
		{
			base.InitializeData();
			var skinsArray = new Skins_BlackHole[DataManager.Instance.SkinData.Count];
			DataManager.Instance.SkinData.Values.CopyTo(skinsArray,0);
			CurrentSkinData = skinsArray[UnityEngine.Random.Range(0, skinsArray.Length)];
		}
	}
}
