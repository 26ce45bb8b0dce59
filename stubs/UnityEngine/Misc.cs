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
		public List<AudioClip> played = new List<AudioClip>();

		public void Play() { played.Add(clip); }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { played.Add(clip); }
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message, "");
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

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}
		public void Stop() => isStopped = true;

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
