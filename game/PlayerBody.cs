/*
 * Forwards a 2D trigger contact with an ItemSeed-tagged object to CallBack, when one is set; all
 * other contacts are ignored.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerBody : MonoBehaviour
{
	public Action<GameObject> CallBack;

	public PlayerBody()
	{
	}

	public virtual void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "ItemSeed" && CallBack != null)
		{
			CallBack(col.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
