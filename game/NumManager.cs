/*
 * Holds two inspector-set arrays of digit sprites for other scripts.
 */
using UnityEngine;

//テクスチャに記載された数字の参照
[System.Serializable]
public class NumManager : MonoBehaviour{
	public Sprite[] QueNumSprites;//クエスチョンナンバー用
	public Sprite[] ScNumSprites;//出馬表スクロール用
}
