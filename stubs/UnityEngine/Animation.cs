// Stand-in for the Unity engine: legacy Animation clips and states, and the Animator's state machine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }
	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode = WrapMode.Once;
	}

	public class TrackedReference
	{
		internal TrackedReference Copy() => (TrackedReference)MemberwiseClone();
		public static implicit operator bool(TrackedReference exists) => !(exists is null);
	}

	public sealed class AnimationState : TrackedReference
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1;
		public bool enabled;
		public float length => clip.length;
		public float normalizedTime { get => time / length; set => time = value * length; }
	}

	public sealed class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public AnimationCullingType cullingType;

		public AnimationState this[string name] => states.Find(s => s.name == name);
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip;
		}

		public bool isPlaying => states.Exists(s => s.enabled);
		public bool IsPlaying(string name) => this[name]?.enabled == true;

		public bool Play(PlayMode mode = PlayMode.StopSameLayer)
		{
			if (clip == null) return false;
			if (!states.Exists(s => s.clip == clip)) AddClip(clip, clip.name);
			return Run(states.Find(s => s.clip == clip));
		}
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) => Run(this[animation]);
		// No blending: the state becomes the playing one (from 0 unless it is playing already); the others stop.
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Run(this[animation]); }

		bool Run(AnimationState state)
		{
			if (state == null) return false;
			foreach (AnimationState s in states) if (s != state) Rewind(s);
			if (!state.enabled) state.time = 0;
			state.enabled = true;
			return true;
		}

		// Stopping rewinds a state to its start, as in Unity.
		public void Stop() { foreach (AnimationState s in states) Rewind(s); }
		public void Stop(string name) { if (this[name] != null) Rewind(this[name]); }
		static void Rewind(AnimationState s) { s.enabled = false; s.time = 0; }

		internal override void OnLive() { if (playAutomatically) Play(); }

		internal override void Tick()
		{
			foreach (AnimationState s in states.Where(s => s.enabled))
			{
				s.time += Time.deltaTime * s.speed;
				if (s.time < s.length) continue;
				// A clip that plays once stops at its end and its time goes back to the start.
				if (s.clip.wrapMode == WrapMode.Loop) s.time %= s.length;
				else Rewind(s);
			}
		}
	}

	public enum AnimatorConditionMode { If, IfNot, Greater, Less }

	public struct AnimatorCondition
	{
		internal string parameter;
		internal AnimatorConditionMode mode;
		internal float threshold;
		public AnimatorCondition(string parameter, AnimatorConditionMode mode, float threshold = 0)
		{
			this.parameter = parameter;
			this.mode = mode;
			this.threshold = threshold;
		}
	}

	// A controller is data the host builds: states with a length and their clips' events, and transitions between them.
	public class RuntimeAnimatorController : Object
	{
		internal List<(string name, float length, bool loop)> states = new List<(string, float, bool)>();
		internal List<(string state, string function, float time)> events = new List<(string, string, float)>();
		internal List<(string from, string to, bool atEnd, AnimatorCondition[] conditions)> transitions = new List<(string, string, bool, AnimatorCondition[])>();

		public void AddState(string name, float length, bool loop = false) { states.Add((name, length, loop)); }
		// An animation event: the function is sent to the Animator's GameObject when the state's time passes time.
		public void AddEvent(string state, string function, float time) { events.Add((state, function, time)); }
		// from null = any state; atEnd waits until the current state's normalizedTime reaches 1.
		public void AddTransition(string from, string to, bool atEnd, params AnimatorCondition[] conditions)
		{
			transitions.Add((from, to, atEnd, conditions));
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime;
		public bool IsName(string name) => this.name != null && (name == this.name || name == "Base Layer." + this.name);
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		string state;
		float time;
		Dictionary<string, float> values = new Dictionary<string, float>();
		public float speed = 1;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => controller;
			set { controller = value; state = null; time = 0; }
		}

		public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
		public bool GetBool(string name) => GetFloat(name) != 0;
		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0;

		float Length => controller.states.Find(s => s.name == Current).length;
		bool Loop => controller.states.Find(s => s.name == Current).loop;
		// How many times the state's time has passed an event at t: once for a state that plays once, each loop for a looping one.
		double Passes(float at, float t) => Loop ? System.Math.Floor((at - t) / Length) : at >= t ? 0 : -1;
		string Current => state ?? (state = controller.states[0].name);

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (controller == null || controller.states.Count == 0) return default;
			return new AnimatorStateInfo { name = Current, normalizedTime = time / Length };
		}

		bool Holds(AnimatorCondition c)
		{
			float v = GetFloat(c.parameter);
			switch (c.mode)
			{
				case AnimatorConditionMode.If: return v != 0;
				case AnimatorConditionMode.IfNot: return v == 0;
				case AnimatorConditionMode.Greater: return v > c.threshold;
				default: return v < c.threshold;
			}
		}

		// The state advances and sends the events it passes, then the first transition that holds is taken (any-state ones first).
		internal override void Tick()
		{
			if (controller == null || controller.states.Count == 0) return;
			float before = time;
			time += Time.deltaTime * speed;
			foreach (var e in controller.events.Where(e => e.state == Current).ToList())
				if (Passes(time, e.time) > Passes(before, e.time)) gameObject.SendMessage(e.function);
			float normalized = time / Length;
			foreach (var t in controller.transitions.Where(t => t.from == null).Concat(controller.transitions.Where(t => t.from == Current)))
			{
				if (t.from == null && t.to == Current || t.atEnd && normalized < 1 || !t.conditions.All(Holds)) continue;
				state = t.to;
				time = 0;
				return;
			}
		}
	}
}
