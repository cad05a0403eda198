/*
 * Spawns a character or the player body from inspector-set prefabs at the origin with no rotation.
 */
using UnityEngine;

//ゲームシーン上にキャラクターをセットする
[System.Serializable]
public class CharacterObjectManager : MonoBehaviour{
	
	public GameObject[] CharacterPrefabs;//キャラクターのプレハブ格納用
	
	public GameObject PlayerBodyPrefab;//ボディのプレハブ格納用 
	
	public virtual GameObject CreateCharacter(CHARAID cid){
		// The prefab is picked by CHARAID cast to int, so CharacterPrefabs must follow CHARAID
		// order.
		return Instantiate(CharacterPrefabs[(int)cid],new Vector3(0,0,0),Quaternion.identity) as GameObject;
	} 
	
	public virtual GameObject CreatePlayerBody(){
		GameObject pbody = Instantiate(PlayerBodyPrefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
		// A fixed name in place of Unity's "(Clone)" name.
		pbody.name = "plBody";
		return pbody; 
	}
	
	
}
