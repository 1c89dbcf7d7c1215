/*
 * Runs the main menu scene. On start it rescales child GUITextures to the real screen, loads the
 * sound setting, coins and XP from PlayerPrefs, and parks the menu and settings panels off-screen
 * before showing the menu. The flags `menupage`, `settingspage` and `exitpage` decide which taps
 * Update answers. Show coroutines set their flag only after their tweens run, while Hide
 * coroutines and taps clear it, so taps during an animation are ignored. Panels move with iTween
 * in viewport units, with ±1.5 or 10 off-screen. Play Games sign-in events keep the sign-in and
 * sign-out buttons in step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using System;
using System.Xml.Serialization;
using System.Collections.Generic; 
using System.Security.Cryptography.X509Certificates;
using Prime31;
public class Newmenu : MonoBehaviour {
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	/// <summary>
	/// Base of the feed dialog request; ShareToFacebook appends the escaped query string to it.
	/// </summary>
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	/// <summary>
	/// Set in Awake; MenuCamera reaches ShowMenu through this.
	/// </summary>
	public static Newmenu instance;
	public GUITexture  dummy;
	public AudioClip buttonsound;
	public GameObject Quitpopup;
	public GUITexture yes,no;
	public bool menupage,settingspage,exitpage;
	public static bool playgame;
	/// <summary>
	/// Static, so it keeps its value across scene loads; ShowMenu sets it to 2.
	/// </summary>
	public static int firsttime=1;
	// All elements in menupage
	public GameObject sbg;
	public GUITexture Title;
	// Settings page
	public GUITexture settings_home;
	public GUITexture settings_moregames;
	public GUITexture sounddummy;
	// Upper part

	public GUITexture soundbutton;
	public GameObject topbar;
	public GUIText totalcoins;
	public GUIText skilltext;
	public GUITexture settingsbutton;
	public GUITexture fb,leaderboard,achievements,store,moregames,play,noads;
	public GameObject moreg;
	/// <summary>
	/// Static and reloaded from PlayerPrefs in Awake, so the toggle survives restarts.
	/// </summary>
	public static bool sound=true;
	public GameObject gplus;
	public GUITexture signin;
	public GUITexture signout;
	public GUITexture bg;
	


	/// <summary>
	/// Scratch ratios overwritten for each texture inside SetUIResolution.
	/// </summary>
	private float DivideX; 
	private float DivideY; 
	private float DivideWidth; 
	private float DivideHeight; 
	/// <summary>
	/// Reference resolution the pixel insets were laid out for; SetUIResolution scales from it to
	/// the real screen.
	/// </summary>
	public float ScreenWidth; 
	public float ScreenHeight;
	public GUITexture[] allTextures ;

/// <summary>
/// Subscribing here and unsubscribing in OnDisable keeps the static GPGManager events from calling
/// a menu that has been disabled or destroyed.
/// </summary>
void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += handleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;
		GPGManager.userSignedOutEvent += CheckGoogleSignin;
	}

	void HandleauthenticationFailedEvent (string obj)
	{
		Debug.Log ("Authentication failed :: "+obj);
	}
	
	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= handleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;
		GPGManager.userSignedOutEvent -= CheckGoogleSignin;
	}

	/// <summary>
	/// After a sign-in succeeds, it swaps the buttons, then may open achievements or leaderboards
	/// depending on the game config flags.
	/// </summary>
	void handleauthenticationSucceededEvent (string obj)
	{
		CheckGoogleSignin ();
		if (GameConfigs2015.ShowAchievementsOnSignIn)
			GSConfig.ShowAchievements ();
		if (GameConfigs2015.ShowLeaderBoardsOnSignIn)
			GSConfig.ShowLeaderBoard ();
	}

void Awake()
	{
		instance = this;
		// Only the exact string "False" turns sound off; a missing key reads as an empty string
		// and so counts as on.
		sound = PlayerPrefs.GetString("sound") != "False";
		CheckSound ();
		menupage = false;
		settingspage = false;
		exitpage = false;
		// Viewport y of 10 is far above the screen, so the quit popup starts hidden.
		Quitpopup.transform.position = new Vector3(0,10,0);
	}
	void Start () 
	{
		moreg.SetActive(true);

		if(gameConfigs.mee)
			gameConfigs.mee.runActions(gameConfigs.MENU_page,1);
  		allTextures= transform.GetComponentsInChildren<GUITexture>();
		SetUIResolution();

		// The inset starts half a screen left and down from the anchor and spans 1.1 times the
		// screen, e.g. 1280 wide gives x -640 and width 1408.
		bg.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width*1.1f,Screen.height*1.1f);




		CheckGoogleSignin ();
		// Font size is 3% of screen width, e.g. a 1280-pixel screen gives 38 after truncation.
		skilltext.fontSize=(int)(Screen.width*0.03f);
		totalcoins.fontSize=(int)(Screen.width*0.03f);
		totalcoins.text=PlayerPrefs.GetInt("TotalMoney").ToString();
		skilltext.text=PlayerPrefs.GetInt("TotalXP").ToString();
		iTween.FadeTo(dummy.gameObject, iTween.Hash("alpha",0,"delay",0.2f));
		// Both panels are parked at once, then ShowMenu brings the menu in one second later.
		StartCoroutine("HideMenuElements");
		StartCoroutine("HideSettingspage");
		Invoke("ShowMenu",1);
		// Moving test from 1 to 2 keeps this branch from running again while the value stays 2.
		if(gameConfigs.test==1)
		{
			ShowAd();
			gameConfigs.test=2;
		}
	}
	/// <summary>
	/// Called by the Invoke in Start and by MenuCamera.
	/// </summary>
	public void ShowMenu()
	{
		StartCoroutine ("ShowMenuElements");
		firsttime=2;
	}
//-----------------------------------------------------ALL ANIMATION STARTS HERE!!!
	IEnumerator ShowMenuElements()
	{
		Title.enabled=true;
		moreg.SetActive(true);
		
		iTween.MoveTo(topbar.gameObject,iTween.Hash("y",0.94f,"time",0.5,"easeType",iTween.EaseType.easeOutExpo ));
		iTween.MoveTo(skilltext.gameObject,iTween.Hash("y",0.93f,"time",0.5,"easeType",iTween.EaseType.easeOutExpo ));
		iTween.MoveTo(totalcoins.gameObject,iTween.Hash("y",0.93f,"time",0.5,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(settingsbutton.gameObject,iTween.Hash("x",0.92f,"time",0.882f,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(fb.gameObject,iTween.Hash("x",0.185f,"time",0.7,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(gplus.gameObject,iTween.Hash("x",0f,"time",0.9,"easeType",iTween.EaseType.easeOutExpo ));
		iTween.MoveTo(noads.gameObject,iTween.Hash("x",0.07f,"time",0.91f,"easeType",iTween.EaseType.easeOutExpo ));

		iTween.MoveTo(leaderboard.gameObject,iTween.Hash("y",0.13f,"time",1.1,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(achievements.gameObject,iTween.Hash("y",0.13f,"time",1.3,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(store.gameObject,iTween.Hash("y",0.92f,"time",1,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(moregames.gameObject,iTween.Hash("y",0.27f,"time",1,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(play.gameObject,iTween.Hash("y",0.404f,"time",1,"easeType",iTween.EaseType.easeOutExpo ));						
		iTween.MoveTo(Title.gameObject,iTween.Hash("x",0.45f,"time",0.78f,"easeType",iTween.EaseType.easeOutExpo ));						



		yield return new WaitForSeconds(1);		
		menupage=true;

	}
	
//------------------------------------------------------------------------ANIMATION END!!!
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

		// Overrides the scaled value so the title keeps a fixed pixel size on every screen.
		Title.pixelInset = new Rect(-141.3f,-10.3f,280,110);
	}
	/// <summary>
	/// Rechecks every second while signed in but without the PGSSignedIn key, then refreshes the
	/// buttons.
	/// </summary>
	void waitAndCheckImage()
	{
		
		if(!PlayerPrefs.HasKey("PGSSignedIn")&&PlayGameServices.isSignedIn())
			Invoke("waitAndCheckImage",1);
		else
			CheckGoogleSignin ();
		
	}

	IEnumerator ShowExitPage()
	{
		// The popup appears and `exitpage` turns on only after the 0.5 s menu hide has had time to
		// run.
		yield return new WaitForSeconds (0.5f);
		Quitpopup.transform.position = new Vector3(0,0,0);
		exitpage = true;
		}

	IEnumerator HideExitPage()
	{
		yield return new WaitForSeconds (0.2f);

		Quitpopup.transform.position = new Vector3(0,10,0);
		exitpage = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The phone's back key opens the quit popup: the reverse of what no does.
		if (menupage && Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Clearing `menupage` first stops a second Escape or a tap from acting on the menu
			// while it hides.
			menupage = false;
			StartCoroutine ("HideMenuElements");
			StartCoroutine ("ShowExitPage");
		}
		// Each rect in a page is tested separately, so one tap inside overlapping rects fires
		// every one of them.
		if (Input.GetMouseButtonDown (0)) 
		{
			if (menupage) 
			{
				if (settingsbutton.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (settingsbutton.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					menupage = false;
					StartCoroutine ("HideMenuElements");
					StartCoroutine ("ShowSettingspage");
					print ("settings");
				}
				if (fb.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					print ("fb");
					PlayButtonSound ();
					iTween.PunchScale (fb.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					ShareToFacebook ("https://play.google.com/store/apps/details?id=com.examplestudio.trainsimulation2018", gameConfigs.mee.gameName, gameConfigs.mee.gameName, gameConfigs.mee.description, "https://www.facebook.com/");
				}
				// Requires the button to be active and the player signed out, so the tap goes to
				// only one of signin or signout.
				if (signin.GetScreenRect().Contains (Input.mousePosition)&&signin.gameObject.active&&!PlayGameServices.isSignedIn())
				{
					PlayButtonSound ();
					iTween.PunchScale (signin.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					PlayGameServices.authenticate ();
				}
				// else: signin and signout share a place, so the tap that signs in must not sign out.
				else if (signout.GetScreenRect().Contains (Input.mousePosition)&&signout.gameObject.active&&PlayGameServices.isSignedIn())
				{
					PlayButtonSound ();
					iTween.PunchScale (signout.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					PlayGameServices.signOut ();
				}
				if (leaderboard.GetScreenRect ().Contains (Input.mousePosition)) {
					PlayButtonSound ();
					iTween.PunchScale (leaderboard.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					GSConfig.ShowLeaderBoard ();
				}
				if (achievements.GetScreenRect ().Contains (Input.mousePosition)) {
					PlayButtonSound ();
					iTween.PunchScale (achievements.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					GSConfig.ShowAchievements ();
				}
				
				if (store.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (store.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					// `JStore.store` is set before the scene change; the 0.2 s delay lets the
					// sound and punch start first.
					JStore.store=1;
					Invoke("StorePage",0.2f);
				}
				if (moregames.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (moregames.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					Application.OpenURL ("market://search?q=pub:Example Studio");
				}

				if (play.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (play.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					// The 0.3 s delay lets the tap feedback play before TrainSelection loads.
					Invoke ("NextPage", 0.3f);
					print ("play");
				}
				if (noads.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					
					PlayButtonSound ();
					// Buys the first SKU in InAppPurchaseManager.allSkus.
					GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus[0]);

				}
			}
			
			// `settingspage` only turns true when ShowSettingspage ends 0.6 s later, so the tap
			// that opened settings can't press a settings button too.
			if (settingspage) 
			{
				if (soundbutton.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					// Flipping then calling CheckSound applies the volume, moves the marker and
					// saves the choice.
					sound = !sound;
					CheckSound ();
				}
				if (settings_home.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (settings_home.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					settingspage = false;
					StartCoroutine ("HideSettingspage");
					StartCoroutine ("ShowMenuElements");
				}
				if (settings_moregames.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (settings_moregames.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					Application.OpenURL ("market://search?q=pub:Example Studio");
				}
				
			}
			if (exitpage) 
			{
				if (yes.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (yes.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					Application.Quit ();
				}
				
				if (no.GetScreenRect ().Contains (Input.mousePosition)) 
				{
					PlayButtonSound ();
					iTween.PunchScale (no.gameObject, iTween.Hash ("x", 0.01, "y", 0.01));
					// The flag is cleared at once so further taps can't hit yes while the popup is
					// leaving.
					exitpage = false;
					StartCoroutine ("HideExitPage");
					StartCoroutine ("ShowMenuElements");
				}
			}
			
			}
		}
		
	/// <summary>
	/// Exactly one of signin and signout stays active, matching the current Play Games state.
	/// </summary>
	public void CheckGoogleSignin ()
	{
		if (PlayGameServices.isSignedIn ()) {
						signin.gameObject.SetActive (false);
						signout.gameObject.SetActive (true);
				} else {
						signin.gameObject.SetActive (true);
						signout.gameObject.SetActive (false);	
				}
	}

	void StorePage(){
		Application.LoadLevel ("Store");
	}
	//-----------------------------------------------------ALL ANIMATION STARTS HERE!!!
	IEnumerator HideMenuElements()
	{
		
		moreg.SetActive(false);
		iTween.MoveTo(topbar.gameObject,iTween.Hash("y",1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));
		iTween.MoveTo(skilltext.gameObject,iTween.Hash("y",1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));
		iTween.MoveTo(totalcoins.gameObject,iTween.Hash("y",1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(settingsbutton.gameObject,iTween.Hash("x",1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(fb.gameObject,iTween.Hash("x",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(gplus.gameObject,iTween.Hash("x",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(leaderboard.gameObject,iTween.Hash("y",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(achievements.gameObject,iTween.Hash("y",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(store.gameObject,iTween.Hash("y",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(moregames.gameObject,iTween.Hash("y",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(play.gameObject,iTween.Hash("y",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(noads.gameObject,iTween.Hash("x",-1.5f,"time",0.1,"easeType",iTween.EaseType.linear ));	
		Title.enabled = false;
			yield return new WaitForSeconds(0.5f);
		menupage=false;
		
	}
	/// <summary>
	/// AudioListener.volume mutes or unmutes every sound in the scene; the saved string is "True"
	/// or "False", which Awake reads back.
	/// </summary>
	void CheckSound()
	{
		if (sound == true)
		{
			AudioListener.volume = 1;
			sounddummy.transform.position = new Vector3(0.478f,0.27f,4);
			PlayerPrefs.SetString("sound",sound.ToString());
		}
		if (sound == false) { 
			AudioListener.volume = 0;
			sounddummy.transform.position = new Vector3(0.521f,0.27f,4);
			PlayerPrefs.SetString("sound",sound.ToString());
			print(sound);
		}
	}
	
	/// <summary>
	/// Moves the settings panel on-screen, then hides the plus buttons once `settingspage` turns
	/// on.
	/// </summary>
	IEnumerator ShowSettingspage()
	{
		moreg.SetActive(false);
		iTween.MoveTo(sbg.gameObject,iTween.Hash("y",0,"time",0.3,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(settings_home.gameObject,iTween.Hash("y",0.1,"time",0.4,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(settings_moregames.gameObject,iTween.Hash("y",0.1,"time",0.6,"easeType",iTween.EaseType.linear ));				
		yield return new WaitForSeconds(0.6f);
			settingspage=true;
		PlusButtonsAPIExample.mee.HideButtons();
	}
	
	/// <summary>
	/// Start also calls this to park the settings panel at once; near-zero tween times make it
	/// jump.
	/// </summary>
	IEnumerator HideSettingspage()
	{
		iTween.MoveTo(sbg.gameObject,iTween.Hash("y",1,"time",0.01,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(settings_home.gameObject,iTween.Hash("y",-1.5,"time",0.01,"easeType",iTween.EaseType.linear ));						
		iTween.MoveTo(settings_moregames.gameObject,iTween.Hash("y",-1.5,"time",0.001,"easeType",iTween.EaseType.linear ));				
		yield return new WaitForSeconds(0.6f);
		settingspage = false;
	}
	void NextPage()
	{
	Application.LoadLevel ("TrainSelection");
	}

	void PlayButtonSound()
	{
		// Reuses this object's one AudioSource, so a new tap restarts the click instead of
		// layering it.
		GetComponent<AudioSource> ().clip = buttonsound;
		GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Each argument is URL-escaped before it is added as a query parameter.
	/// </summary>
	void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string redirectParameter)
	{
		Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID + "&link=" + WWW.EscapeURL(linkParameter) + "&name="
			+ WWW.EscapeURL(nameParameter) + "&caption=" + WWW.EscapeURL(captionParameter) + "&description=" +
			WWW.EscapeURL(descriptionParameter) + "&redirect_uri=" + WWW.EscapeURL(redirectParameter));


	}
	void ShowAd()
	{
	}
	
}
