/*
 * Holds an assignable music clip and looks up the title music object on wake.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicController : MonoBehaviour
{
	public AudioClip NewMusic;

	public virtual void Awake()
	{
		GameObject goMusic = GameObject.Find("Title Music");
	}

	public virtual void Main()
	{
	}
}
