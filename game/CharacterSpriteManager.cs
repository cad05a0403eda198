/*
 * Returns a sprite from CharacterSprites, with the int id used as the index.
 */
using UnityEngine;

//リザルト画面にキャラ画像を表示するための設定
[System.Serializable]
public class CharacterSpriteManager : MonoBehaviour {
	
	public Sprite[] CharacterSprites;
	
	public virtual Sprite GetCharacterSprite(int cid){
		return CharacterSprites[cid];
	}
	
}
