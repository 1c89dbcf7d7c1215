/*
 * Shows a pause overlay. On Start it scales its child GUITextures from the ScreenWidth by
 * ScreenHeight reference to the real screen, then deactivates itself until something else turns it
 * on. Every button sets Time.timeScale back to 1. Home loads Menu, retry loads Loading, and resume
 * only hides the overlay.
 */
using UnityEngine;

public class Pausepage : MonoBehaviour {

	public GUITexture resume,home,retry;
	private float DivideX; 
	private float DivideY; 
	private float DivideWidth; 
	private float DivideHeight; 
	public float ScreenWidth; 
	public float ScreenHeight;
	public GUITexture[] allTextures;
	// Use this for initialization
	void Start () {
		allTextures= transform.GetComponentsInChildren<GUITexture>();
		SetUIResolution ();
		// Scaling runs before deactivation so the insets are right whenever the overlay is turned
		// on.
		gameObject.SetActive (false);
	}
	void SetUIResolution() 
	{
		foreach (GUITexture obj in allTextures)
		{
			DivideX = ScreenWidth/obj.pixelInset.x;
			DivideY = ScreenHeight/obj.pixelInset.y;
			DivideWidth = ScreenWidth/obj.pixelInset.width;
			DivideHeight = ScreenHeight/obj.pixelInset.height;
			
			obj.pixelInset = new Rect(Screen.width /DivideX, Screen.height /DivideY, Screen.width/DivideWidth, Screen.height /DivideHeight);
		}
		
	}
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0) && gameObject.activeInHierarchy == true) 
		{
			if (home.GetScreenRect ().Contains (Input.mousePosition)) 
			{

				// timeScale is global and survives a scene load, so it is reset before LoadLevel.
				Time.timeScale = 1;
				Application.LoadLevel("Menu");
	
				
			}
			if (retry.GetScreenRect ().Contains (Input.mousePosition)) 
			{

				Time.timeScale = 1;
				Application.LoadLevel("Loading");

			}
			if (resume.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				Time.timeScale = 1;
				gameObject.SetActive (false);
			}
		}
			
	}
}
