// Stand-in for the Unity engine: MonoBehaviour, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void StopCoroutine(Coroutine coroutine)
		{
			if (coroutine != null)
				coroutine.stop();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	/** A running coroutine: steps once a frame when what it waits for is over. */
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		float resumeTime;
		AsyncOperation operation;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool ready { get { return !finished && Time.time >= resumeTime && (operation == null || operation.isDone); } }

		internal void stop()
		{
			finished = true;
			Engine.coroutines.Remove(this);
		}

		internal void step()
		{
			if (!routine.MoveNext())
			{
				stop();
				return;
			}
			object current = routine.Current;
			WaitForSeconds wait = current as WaitForSeconds;
			// A yielded Coroutine is not waited on, so the caller resumes on the next frame,
			// unlike Unity, which resumes it only after the yielded coroutine ends.
			resumeTime = wait != null ? Time.time + wait.seconds : Time.time + Time.deltaTime / 2;
			operation = current as AsyncOperation;
		}
	}
}
