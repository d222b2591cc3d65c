// Stands in for the Unity engine: behaviours, scripts, coroutines and script attributes.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		internal bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag)
					return;
				enabledFlag = value;
				EngineHost.EnabledChanged(this);
			}
		}

	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineHost.CallMethod(this, methodName, value, true) as IEnumerator;
			return routine == null ? null : EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.methodName == methodName); }

		public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.routine == routine); }

		public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutines(this, c => c == routine); }

		public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }

		public void CancelInvoke(string methodName) { EngineHost.CancelInvokes(this, methodName); }

		public bool IsInvoking() { return EngineHost.IsInvoking(this, null); }

		public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }

	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal float resumeTime;
		internal int lastStepFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		/// <summary>
		/// The progress here is only 0 or 1, unlike Unity, which reports values in between while
		/// the operation runs. A new operation also counts as done at once.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// This stub discards the menu name, whereas Unity keeps it on the attribute.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// This stub discards the types, whereas Unity keeps them and adds the required components
		/// when the script is added.
		/// </summary>
		public RequireComponent(Type type) { }
		public RequireComponent(Type type, Type otherType) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

}
