using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.External_Assets.Utils.time.timeoutManager
{
	/// <summary>
	/// Value type: a copy read from a collection does not update the stored element.
	/// </summary>
	public struct TimeoutElement
	{
		public Action _CallBack;
		public float _Delay;
		public int _RepeatTimes;
		public float _ExecuteTime;
	}
}
