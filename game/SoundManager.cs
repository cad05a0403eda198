using UnityEngine;

///<summary>
///BGMとSEの再生。DontDestroyObjectと同じオブジェクトに付けて、シーンをまたいで１つだけ使う
///</summary>
[System.Serializable]
public class SoundManager : MonoBehaviour{
	
	[System.NonSerialized]
	public static SoundManager Instance = null;
	
	public AudioSource BGMSource;       //BGM用
	public AudioSource SESource;        //SE用
	public AudioClip[] BGMClips;        //BGMNAMEの番号順
	public AudioClip[] SEClips;
	
	public virtual void  Awake(){
		// 前のシーンから残っているものがあればそちらを使う。こちらはDontDestroyObjectが削除する
		if(Instance == null){
			Instance = this;
		}
	}
	
	//BGMはループ再生
	public virtual void  PlayBGM(int id){
		// id indexes BGMClips directly; a value outside the array throws IndexOutOfRangeException.
		BGMSource.clip = BGMClips[id];
		BGMSource.loop = true;
		BGMSource.Play();
	}
	
	public virtual void  StopBGM(){
		BGMSource.Stop();
	}
	
	//SEは１回だけ再生
	public virtual void  PlaySE(int id){
		// PlayOneShot lets sound effects overlap on the one source without replacing its clip.
		SESource.PlayOneShot(SEClips[id]);
	}
}
