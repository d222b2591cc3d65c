// Stands in for the Unity engine: legacy animation, the animator and audio, with blank clips and animator states that play for their length and then send their registered events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		internal float startTime = float.NegativeInfinity;
		internal bool playing;
		internal bool eventsSent;
		/// <summary>
		/// The time set on the state while it was stopped: it holds it, and Play goes on from there.
		/// </summary>
		float stoppedTime;

		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float length { get { return clip.length; } }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }

		public float time
		{
			get { return playing ? (Time.time - startTime) * speed : stoppedTime; }
			set { startTime = Time.time - (speed == 0f ? 0f : value / speed); stoppedTime = playing ? 0f : value; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		internal bool isPlaying { get { return playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || time < length); } }

		internal void Start()
		{
			playing = true;
			eventsSent = false;
			startTime = Time.time - (speed == 0f ? 0f : stoppedTime / speed);
			stoppedTime = 0f;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip { get; set; } = new AnimationClip { name = "Default" };
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return states.Any(s => s.isPlaying); } }

		/// <summary>
		/// An unknown name makes and keeps a new state with a blank zero-length clip, so this
		/// indexer never gives null and Play(name) always gives true, unlike Unity, where a missing
		/// animation gives null and Play gives false.
		/// </summary>
		public AnimationState this[string name] { get { return State(name); } }

		AnimationState State(string name)
		{
			AnimationState state = states.FirstOrDefault(s => s.name == name);
			if (state == null)
			{
				AnimationClip stateClip = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
				state = new AnimationState { name = name, clip = stateClip, wrapMode = wrapMode };
				states.Add(state);
			}
			return state;
		}

		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip, wrapMode = wrapMode }); }

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>
		/// A clip still playing goes on (only a clip with a length plays on after the frame it starts; a queued one has not started).
		/// </summary>
		public bool Play(string animationName)
		{
			AnimationState played = State(animationName);
			if (played.playing && played.time > 0f && played.time < played.length)
				return true;
			foreach (AnimationState other in states)
				other.playing = false;
			played.Start();
			return true;
		}

		public AnimationState PlayQueued(string animationName) { return PlayQueued(animationName, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string animationName, QueueMode queue)
		{
			AnimationState state = State(animationName);
			if (queue == QueueMode.PlayNow || !isPlaying)
				Play(animationName);
			else
			{
				state.playing = true;
				state.startTime = states.Where(s => s.isPlaying && s != state).Max(s => s.startTime + s.length / (s.speed == 0f ? 1f : s.speed));
			}
			return state;
		}

		public bool IsPlaying(string animationName) { return states.Any(s => s.name == animationName && s.isPlaying); }

		public void Stop()
		{
			foreach (AnimationState state in states)
				state.playing = false;
		}

		public void Stop(string animationName) { State(animationName).playing = false; }

		internal void SendEvents()
		{
			foreach (AnimationState state in states.Where(s => s.playing && !s.eventsSent && s.time >= s.length).ToList())
			{
				state.eventsSent = true;
				foreach (KeyValuePair<string, object> animationEvent in EngineHost.AnimationEvents(state.name))
					gameObject.SendMessage(animationEvent.Key, animationEvent.Value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal string[] tags;
		internal float enteredAt;
		internal float speed;

		public bool IsTag(string tag) { return tags != null && tags.Contains(tag); }
		/// <summary>
		/// The length is fixed at 1 second here, unlike Unity, which gives the length of the
		/// state's clip, so normalizedTime counts seconds scaled by speed.
		/// </summary>
		public float length { get { return 1f; } }
		public float normalizedTime { get { return (Time.time - enteredAt) * speed / length; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		readonly Dictionary<string, float> enteredStates = new Dictionary<string, float>();
		string playedState;
		float enteredAt;

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
		public int layerCount { get { return Math.Max(1, layerWeights.Count == 0 ? 1 : layerWeights.Keys.Max() + 1); } }

		void Set(string name, object value)
		{
			object old;
			name = name ?? string.Empty;
			if (!parameters.TryGetValue(name, out old) || !old.Equals(value))
			{
				enteredAt = Time.time;
				if (true.Equals(value))
					enteredStates[name] = Time.time;
			}
			parameters[name] = value;
		}

		internal void SendEvents()
		{
			foreach (KeyValuePair<string, float> state in enteredStates.Where(s => (Time.time - s.Value) * speed >= 1f).ToList())
			{
				enteredStates.Remove(state.Key);
				bool played = state.Key == playedState;
				// A played state ends with its clip, as the other states do; an event that plays it again starts it anew.
				if (played)
					playedState = null;
				if (played || GetBool(state.Key))
					foreach (KeyValuePair<string, object> animationEvent in EngineHost.AnimationEvents(state.Key))
						gameObject.SendMessage(animationEvent.Key, animationEvent.Value, SendMessageOptions.DontRequireReceiver);
			}
		}

		T Get<T>(string name) { object value; return parameters.TryGetValue(name, out value) && value is T ? (T)value : default(T); }

		public void SetBool(string name, bool value) { Set(name, value); }
		public void SetBool(int id, bool value) { Set(id.ToString(), value); }
		public bool GetBool(string name) { return Get<bool>(name); }
		public bool GetBool(int id) { return Get<bool>(id.ToString()); }

		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			playedState = stateName;
			enteredAt = Time.time - normalizedTime;
			enteredStates[stateName] = enteredAt;
		}

		/// <summary>
		/// The controller's default state, which the animator enters when it goes live (set by a scene description).
		/// </summary>
		public string defaultState;

		/// <summary>
		/// This does nothing here, unlike Unity, where it puts the animator into playback mode.
		/// </summary>
		public void StartPlayback() { }
		public void StopPlayback()
		{
			if (defaultState != null)
				Play(defaultState);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string[] tags = parameters.Where(p => true.Equals(p.Value)).Select(p => p.Key).Concat(playedState == null ? new string[0] : new[] { playedState }).ToArray();
			return new AnimatorStateInfo { tags = tags, enteredAt = enteredAt, speed = speed };
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pan { get; set; }
		public bool loop { get; set; }
		public float time { get { return playing ? Time.time - startedAt : 0f; } set { startedAt = Time.time - value; } }
		public bool isPlaying { get { return playing && clip != null && (loop || time < clip.length); } }

		public void Play() { playing = true; startedAt = Time.time; }
		/// <summary>
		/// Pausing here is the same as Stop, so time reads 0 afterwards, unlike Unity, where a
		/// paused source keeps its playback position.
		/// </summary>
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
	}
}
