/*
 * Plays sound effect 10 through the shared SoundManager whenever PlayCountSE is called.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CountAnimeSound : MonoBehaviour
{
	public CountAnimeSound()
	{
	}

	public virtual void PlayCountSE()
	{
		SoundManager.Instance.PlaySE(10);
	}

	public virtual void Main()
	{
	}
}
