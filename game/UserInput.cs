/*
 * Turns Unity's per-frame touch and Escape input into static state that other scripts poll through
 * the Get methods. UpdateFunc must run once per frame, after Initialize or SetCamera has set
 * RayCam; while RayCam is null it returns without updating anything. A touch is Began on the first
 * frame it is seen, Moved on each later frame it stays, Ended on the frame it lifts, and Canceled
 * on the next frame with no touch. Only the first touch's position is tracked.
 */
using UnityEngine;

//マウス・タッチを一元化
[System.Serializable]
public class UserInput : MonoBehaviour{
	
	//マウスとか・・・
	[System.NonSerialized]
	private static Camera RayCam;
	[System.NonSerialized]
	private static bool touch_flg;
	[System.NonSerialized]
	private static GameObject touch_object = null;
	[System.NonSerialized]
	private static string touch_object_name;
	[System.NonSerialized]
	private static int touch_count;
	[System.NonSerialized]
	private static TouchPhase touch_state;
	[System.NonSerialized]
	private static Vector2 touch_pos;
	[System.NonSerialized]
	private static Vector2 touch_dpos;
	[System.NonSerialized]
	private static Vector2 touch_endpos;//WordWindow絡みで定義。基本的に意味なし
	[System.NonSerialized]
	private static bool PushBackKey = false;
	
	public static void Initialize(){
		Global.DebugPrint("UserInput Initialize");
		touch_flg = false;
		touch_object = null;
		touch_object_name = string.Empty;
		touch_count = 0;
		touch_state = TouchPhase.Ended;
		// -12345 on both axes marks that there is no touch position.
		touch_pos = new Vector2(-12345,-12345);
		touch_dpos = new Vector2(0,0);
		touch_endpos = new Vector2(0,0);//WordWindow絡みで定義。基本的に意味なし
		PushBackKey = false;
		//main cameraでOK
		RayCam = Camera.main;
	}//Initialize
	
	public static void SetCamera(Camera cam){
		RayCam = cam;
	}//SetCamera
	
	public static void UpdateFunc(){
		
		if(RayCam == null)return;
		
		if(!touch_flg){
			if(Input.touchCount > 0){
				Global.DebugPrint("UserInput Touch");
				touch_flg = true;
				//マウス座標を、2D座標に変換
				touch_object = chkObject2D();
				if(touch_object != null)touch_object_name = touch_object.name;
				// The touch count is sampled only at the start and is not updated while the touch
				// moves.
				touch_count = Input.touchCount;
				touch_state = TouchPhase.Began;
				touch_pos = Input.GetTouch (0).position;
				touch_dpos = new Vector2(0,0);
				//WordWindow絡みで定義。基本的に意味なし
				touch_endpos = new Vector2(0,0);
				touch_endpos = touch_pos;
			}else{
				// Reached on each idle frame after Ended, so Ended is reported for one frame only.
				touch_flg = false;
				touch_object_name = string.Empty;
				touch_object = null;
				touch_count = 0;
				touch_state = TouchPhase.Canceled;
				touch_pos = new Vector2(-12345,-12345);
				touch_dpos = new Vector2(0,0);
				//WordWindow絡みで定義。基本的に意味なし
				touch_endpos = new Vector2(0,0);
			}
		}else{
			if(Input.touchCount > 0){
				touch_state = TouchPhase.Moved;
				// Change since the previous frame, in screen pixels, taken before touch_pos is
				// overwritten.
				touch_dpos = Input.GetTouch (0).position - touch_pos;
				touch_pos = Input.GetTouch (0).position;
				touch_endpos = touch_pos;
			}else{
				touch_flg = false;
				touch_object = null;
				touch_count = 0;
				touch_object_name = string.Empty;
				touch_state = TouchPhase.Ended;
				//WordWindow絡みで定義。基本的に意味なし
				touch_endpos = touch_pos;
			}
		}
		// Cleared every frame and set again while Escape is held, because GetKey is true on every
		// held frame, not only on the press.
		if(PushBackKey == true)PushBackKey = false;
		
		if (Input.GetKey(KeyCode.Escape)) {
			// escape（back）が押された際の処理
			PushBackKey = true;
		}
		
	}//UpdateFunc
	
	private static GameObject chkObject2D(){
		GameObject rtobj = null;
		// Uses Input.mousePosition rather than the touch position, and converts it from screen to
		// world space through RayCam.
		Vector2 WorldPos2D = RayCam.ScreenToWorldPoint(Input.mousePosition);//Vector2型
		
		// A downward ray is cast only when some collider overlaps the point, and the object of the
		// collider it hits is returned; otherwise the result is null.
		Collider2D col = Physics2D.OverlapPoint(WorldPos2D);
		if(col){
			RaycastHit2D ray = Physics2D.Raycast(WorldPos2D, -Vector2.up);
			if(ray){
				
				Global.DebugPrint("[chkObject2D] hit object is "+ray.collider.gameObject.name);
				rtobj = ray.collider.gameObject;
			}
		}
		return rtobj;
	}//chkObject2D
	
	
	public static bool GetTouchFlg(){
		return touch_flg;
	}//GetTouchFlg
	public static GameObject GetTouchObject(){
		return touch_object;
	}//GetTouchObject
	
	public static string GetTouchObjectName(){
		return touch_object_name;
	}//GetTouchObjectName
	
	public static int GetTouchCount(){
		return touch_count;
	}//GetTouchCount
	
	public static bool GetTouchFirstFlg(){
		return (touch_state == TouchPhase.Began)?true:false;
	}//GetTouchFirstFlg
	
	public static bool GetTouchMoveFlg(){
		return (touch_state == TouchPhase.Moved)?true:false;
	}//GetTouchMoveFlg
	
	public static bool GetTouchEndFlg(){
		return (touch_state == TouchPhase.Ended)?true:false;
	}//GetTouchEndFlg
	
	public static TouchPhase GetTouchState(){
		return touch_state;
	}//GetTouchState
	
	public static Vector2 GetTouchPosition(){
		return touch_pos;
	}//GetTouchPosition
	
	public static Vector2 GetTouchDeltaPosition(){
		return touch_dpos;
	}//GetTouchDeltaPosition
	
	//WordWindow絡みで定義。基本的に意味なし
	public static Vector2 GetEndTouchPosition(){
		return touch_endpos;
	}//GetEndTouchPosition
	
	public static bool GetBackKeyForAndroid(){
		return PushBackKey;
	}//GetBackKeyForAndroid
}
