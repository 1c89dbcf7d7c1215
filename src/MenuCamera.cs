/*
 * Once `daily` goes inactive, this moves the camera to t3's position and rotation over two seconds
 * and fades the `dummy` overlay out. It brings the main menu in through `Newmenu.instance` and
 * swaps the sounds. `test`'s source plays during the move, then this object's own clip plays once
 * before `test`'s source is enabled again. The `moveStarted` flag lets only the first `MoveCam`
 * run act.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
public class MenuCamera : MonoBehaviour {

	public GUITexture dummy;
	public GameObject daily;
	public GameObject test;
	public GameObject t1,t2,t3;
	bool moveStarted;
	public bool move;
	
	/// <summary>
	/// `i` grows by deltaTime/time each frame; with time 2 at 60 fps that is about 0.0083 a frame,
	/// so it passes 1 after about 120 frames, and Lerp clamps the overshoot so the last frame lands
	/// exactly on endPos.
	/// </summary>
	IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos,  float time, Quaternion startrot, Quaternion endrot)
	{
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp (startPos, endPos, i);
			thisTransform.rotation = Quaternion.Lerp (startrot, endrot, i);
			yield return null;
		}
	}	IEnumerator MoveCam()
	{ if(!moveStarted){moveStarted=true;
	iTween.FadeTo(dummy.gameObject, iTween.Hash("alpha",0,"delay",0.2f));
		test.GetComponent<AudioSource>().enabled=true;
		StartCoroutine (MoveObject (gameObject.transform, transform.position,t3.transform.position,  2.0f, transform.rotation, t3.transform.rotation));
		// Waiting 1.5 s of the 2 s move starts the menu animation half a second before the camera
		// arrives.
		yield return new WaitForSeconds(1.5f);
		Newmenu.instance.ShowMenu();
		yield return new WaitForSeconds(0.5f);
		test.GetComponent<AudioSource>().enabled = false;
		GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		test.GetComponent<AudioSource>().enabled = true;
	}
	}
		
		void Update()
	{
		if(!daily.gameObject.active){
			StartCoroutine("MoveCam");
		}
	}
}
