// Stand-in for the Unity engine's MonoBehaviour: lifetime flags driven by Engine, coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }

		Coroutine StartCoroutine(string methodName, object value, bool hasArg)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, hasArg, value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = Engine.Invoke(this, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine);
		}

		public void StopAllCoroutines() { Coroutine.StopAll(this); }
	}
}
