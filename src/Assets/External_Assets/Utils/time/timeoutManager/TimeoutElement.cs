using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.External_Assets.Utils.time.timeoutManager
{
	/// <summary>
	/// Reference type: the element that Add returns is the one the engine keeps and updates, so
	/// Remove finds it after it has run.
	/// </summary>
	public class TimeoutElement
	{
		public Action _CallBack;
		public float _Delay;
		public int _RepeatTimes;
		public float _ExecuteTime;
	}
}
