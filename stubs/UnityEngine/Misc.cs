// Stand-in for the Unity engine: audio, logging, the application, and the navmesh agent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
	}

	// Keeps state only; `played` records every clip it was asked to play.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public List<AudioClip> played = new List<AudioClip>();
		float time;

		public bool isPlaying { get; private set; }
		public void Play()
		{
			played.Add(clip);
			isPlaying = clip != null;
			time = 0;
		}
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { played.Add(clip); }

		internal override void Tick()
		{
			if (isPlaying && !loop && (time += Time.unscaledDeltaTime * pitch) >= clip.length) isPlaying = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message, "");
		public static void LogWarning(object message) => Write(message, "Warning: ");
		public static void LogError(object message) => Write(message, "Error: ");
		static void Write(object message, string kind)
		{
			string text = message?.ToString() ?? "Null";
			Host.Log.Add(text);
			Console.WriteLine(kind + text);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}
}

namespace UnityEngine.AI
{
	// No navmesh: the agent moves straight toward its destination, facing where it goes.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		Vector3 target;
		bool hasPath;

		public Vector3 destination { get => target; set => SetDestination(value); }
		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}
		public void Stop() => isStopped = true;
		public void Resume() => isStopped = false;
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0;

		internal override void Tick()
		{
			if (!hasPath || isStopped) return;
			Vector3 from = transform.position, flat = target - from;
			transform.position = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
			flat.y = 0;
			if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
