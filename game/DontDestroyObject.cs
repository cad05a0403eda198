/*
 * In Awake, if the tag search finds more than one DontDestroyObject, this object is destroyed;
 * otherwise it survives scene loads, so at most one stays.
 */
using UnityEngine;

///<summary>
///前シーンオブジェクトがデストロイされないよう、シーン遷移時はこのスクリプトをアタッチすればオッケー
///名前を指定する必要がある[旧：前シーンからこのスクリプトを持つオブジェクトを削除する]
///</summary>
[System.Serializable]
public class DontDestroyObject : MonoBehaviour{
	
	//インスタンスの初期化時に呼ばれます。Startよりも先に、スクリプト初期化順の中で呼ばれます。 
	public virtual void  Awake() {
		
		GameObject[] dontDestroyList = GameObject.FindGameObjectsWithTag("DontDestroyObject");
		if(dontDestroyList.Length > 1){
			Destroy(gameObject);
		}else{
			DontDestroyOnLoad(gameObject);
		}
	}	
}
