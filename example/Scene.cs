// What the Unity editor would hold for the scenes: objects with their components and Inspector
// values, and blank placeholder assets (clips, sounds, textures) where art would be.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Scene
{
	public static GameObject Make(string name, Transform parent = null, string tag = null, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.SetParent(parent, false);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	public static GameObject At(this GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Off(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// A UI object: its transform is a RectTransform.
	public static GameObject Ui(string name, Transform parent)
	{
		return Make(name, parent, null, typeof(RectTransform));
	}

	public static GameObject Pic(string name, Transform parent)
	{
		return Picture(name, parent).gameObject;
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Picture(string name, Transform parent)
	{
		return Ui(name, parent).AddComponent<Image>();
	}

	public static AnimationClip Clip(string name, float length, bool loop = false)
	{
		return new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
	}

	public static AudioClip Sound(string name, float length = 1f)
	{
		return new AudioClip { name = name, length = length };
	}

	public static Animation Clips(GameObject go, params AnimationClip[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips)
			anim.AddClip(clip, clip.name);
		return anim;
	}
}
