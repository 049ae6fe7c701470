/*
 * Runs the game's front end as one component, drawn with immediate-mode GUI in OnGUI. Start loads
 * every button texture from Resources and lays out rects in an 800x480 reference space through
 * GetWidth and GetHeight. OnGUI shows a timed loading screen until the bar fills from Time.time,
 * then draws one screen per pass: quit dialog, help, level picker or main menu. Buttons move
 * between screens by flipping the Isdialog, helpdialog and levelshow flags, and createLevelItem
 * reads PlayerPrefs keys to decide which levels are unlocked.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// An AudioSource is required because the audio property plays click sounds and is stopped and
/// restarted by the sound toggle.
/// </summary>
[System.Serializable]
[RequireComponent (typeof(AudioSource))]
public class live_manue : MonoBehaviour
{
	
	public GUIStyle playStyle;
	public GUIStyle moreStyle;
	public GUIStyle soundon,soundoff;
	public GUIStyle backStyle;
	public GUIStyle sharebtn;
	public  Texture2D title;
	public  Texture2D bg;
	public  Texture2D name1;
	public  Texture2D aboutUs;
	public Texture2D dialogframe;
	public GUIStyle yes;
	public GUIStyle no;
	public GUIStyle help;
	/// <summary>
	/// Static, so it is shared by every instance. Start resets it to true and loadingbar clears it
	/// when the bar is full, which moves OnGUI from the loading screen to the menus.
	/// </summary>
	[System.NonSerialized]
	public static bool showtitle=true;
	
	
	public Rect playPos;
	public bool IsSound=true;
	/// <summary>
	/// These flags choose the screen OnGUI draws. When several are set, the quit dialog wins, then
	/// help, then the level picker.
	/// </summary>
	public bool Isdialog;
	public bool helpdialog;
	public bool levelshow;
	public Rect morePos;
	public Rect titlePos;
	public Rect namePos;
	public Rect helpose;
	public Rect soundpos;
	public Rect sharepos;
	public Rect aboutCPos;
	public Rect backPos;
	public AudioClip onbuttonclick;
	[System.NonSerialized]
	public static bool isMenuAds=true;
	private bool loadbar;
	/// <summary>
	/// Set each Update to seconds since game start times 0.09. loadingbar clamps it to 0..1 to get
	/// the fill fraction.
	/// </summary>
	public float progress;
	public Vector2 pos; 
	public Vector2 size;
	public Texture2D progressBarEmpty;
	
	public Texture2D loadingtexture;
	public Texture2D progressBarFull;
    	private float w;
    	private float h;
		public int counter;
		private AsyncOperation async;			
		
		public Rect levelFramePos;
		public Rect backPos1;
		/// <summary>
		/// Set when an unlocked level button is pressed. From then on, MapMenu starts Load on every
		/// pass.
		/// </summary>
		private bool isLoadingLevel;
		public GUIStyle buttonStyle;
		public GUIStyle backStyle1;
				public GUIStyle level1Texture;
				public GUIStyle level2Texture;
				public GUIStyle level3Texture;
				public GUIStyle level4Texture;
				public GUIStyle level5Texture;
				public GUIStyle level6Texture;
				
				public  Texture2D levelFrame;
				public Texture LevelLockedTexture;
		
 /// <summary>
 /// Every Rect is computed here from the screen size at startup, so later resolution changes do not
 /// move the buttons. In most styles the hover and pressed states share one texture.
 /// </summary>
 public virtual void Start()
		{
			audio.volume=0.5f;
			showtitle=true;
        	loadbar=true;
        	w = Screen.width;
      		h = Screen.height;
			pos = new Vector2 (w*0.3f, h* 0.85f);
      		size = new Vector2 (w*0.35f, h*0.03f);
			
			
			playStyle.normal.background = (Texture2D)Resources.Load("MainMenu/menu_Play_N"); 
			playStyle.hover.background = (Texture2D)Resources.Load("MainMenu/menu_Play_H"); 
			playStyle.active.background = (Texture2D)Resources.Load("MainMenu/menu_Play_H"); 
			
			
			bg=(Texture2D)Resources.Load("MainMenu/menu_bg");
			name1=(Texture2D)Resources.Load("MainMenu/name");
			
			sharebtn.normal.background = (Texture2D)Resources.Load("MainMenu/Share_off"); 
			sharebtn.hover.background = (Texture2D)Resources.Load("MainMenu/Share_on"); 
			sharebtn.active.background = (Texture2D)Resources.Load("MainMenu/Share_on"); 
			
			dialogframe = Resources.Load("dialog_frame") as Texture2D;

			aboutUs = (Texture2D)Resources.Load("Help");
			title = Resources.Load("Loading") as Texture2D;
			
			yes.normal.background = (Texture2D)Resources.Load("Yes_OFF");
			yes.hover.background = (Texture2D)Resources.Load("Yes_ON");
			yes.active.background = (Texture2D)Resources.Load("Yes_ON");
			
			no.normal.background = (Texture2D)Resources.Load("No_OFF");
			no.hover.background = (Texture2D)Resources.Load("No_ON");
			no.active.background = (Texture2D)Resources.Load("No_ON");
			
			
			moreStyle.normal.background = (Texture2D)Resources.Load("MainMenu/more-games_off"); 
			moreStyle.hover.background = (Texture2D)Resources.Load("MainMenu/more-games_on");
			moreStyle.active.background = (Texture2D)Resources.Load("MainMenu/more-games_on"); 
			
			soundon.normal.background=(Texture2D)Resources.Load("MainMenu/music_on");
			soundon.hover.background=(Texture2D)Resources.Load("MainMenu/music_on");
			soundon.active.background=(Texture2D)Resources.Load("MainMenu/music_on");
			
			soundoff.normal.background=(Texture2D)Resources.Load("MainMenu/music_off");
			soundoff.hover.background=(Texture2D)Resources.Load("MainMenu/music_off");
			soundoff.active.background=(Texture2D)Resources.Load("MainMenu/music_off");
			
			help.normal.background=(Texture2D)Resources.Load("MainMenu/menu_Help_N");
			help.hover.background=(Texture2D)Resources.Load("MainMenu/menu_Help_H");
			help.active.background=(Texture2D)Resources.Load("MainMenu/menu_Help_H");
			
			
		
			backStyle.normal.background = (Texture2D)Resources.Load("back"); 
			backStyle.hover.background = (Texture2D)Resources.Load("back-on");
			backStyle.active.background = (Texture2D)Resources.Load("back-on"); 
			
			
			// Arguments are reference units. On a 1600x960 screen, playPos becomes x 0, y 300,
			// width 620, height 120.
			playPos= new Rect(GetWidth(0), GetHeight(150), GetWidth(310), GetHeight(60));
			morePos = new Rect(GetWidth(0), GetHeight(365), GetWidth(250), GetHeight(60));
			
			
			titlePos = new Rect(0, 0, GetWidth(800), GetHeight(480));
			
			namePos = new Rect(GetWidth(20), GetHeight(35), GetWidth(350), GetHeight(100));
			
			helpose= new Rect(GetWidth(0), GetHeight (295), GetWidth(270), GetHeight(60));
			soundpos= new Rect(GetWidth(700), GetHeight(10), GetWidth(60), GetHeight(60));
			sharepos= new Rect(GetWidth(0), GetHeight (220), GetWidth(290), GetHeight(60));
			
			
			aboutCPos =new Rect(0, 0,GetWidth (800),GetHeight(480));
			backPos= new Rect(GetWidth(0), GetHeight(270), GetWidth (80), GetHeight(50));
			
			//////////////////// LEVEL FRAME
			
			levelFramePos=new Rect(0,0,GetWidth(800),GetHeight(480));
			backPos1= new Rect(GetWidth (0), GetHeight (420), GetWidth(130), GetHeight(50));
			
			LevelLockedTexture=(Texture)Resources.Load("LevelsMenu/lock");
			
			levelFrame=(Texture2D)Resources.Load("LevelsMenu/level screen");
			backStyle1.normal.background = (Texture2D)Resources.Load("back"); 
			backStyle1.hover.background= (Texture2D)Resources.Load("back-on");
			backStyle1.active.background= (Texture2D)Resources.Load("back-on");
			
			
			
			level1Texture.normal.background=(Texture2D)Resources.Load("LevelsMenu/Level 1");
			level1Texture.hover.background=(Texture2D)Resources.Load("LevelsMenu/Level 1");
			level1Texture.active.background=(Texture2D)Resources.Load("LevelsMenu/Level 1");
			
			level2Texture.normal.background=(Texture2D)Resources.Load("LevelsMenu/Level 2");
			level2Texture.hover.background=(Texture2D)Resources.Load("LevelsMenu/Level 2");
			level2Texture.active.background=(Texture2D)Resources.Load("LevelsMenu/Level 2");
			
			level3Texture.normal.background=(Texture2D)Resources.Load("LevelsMenu/Level 3");
			level3Texture.hover.background=(Texture2D)Resources.Load("LevelsMenu/Level 3");
			level3Texture.active.background=(Texture2D)Resources.Load("LevelsMenu/Level 3");
			
			level4Texture.normal.background=(Texture2D)Resources.Load("LevelsMenu/Level 4");
			level4Texture.hover.background=(Texture2D)Resources.Load("LevelsMenu/Level 4");
			level4Texture.active.background=(Texture2D)Resources.Load("LevelsMenu/Level 4");
			
			level5Texture.normal.background=(Texture2D)Resources.Load("LevelsMenu/Level 5");
			level5Texture.hover.background=(Texture2D)Resources.Load("LevelsMenu/Level 5");
			level5Texture.active.background=(Texture2D)Resources.Load("LevelsMenu/Level 5");
			
			level6Texture.normal.background=(Texture2D)Resources.Load("LevelsMenu/Level 6");
			level6Texture.hover.background=(Texture2D)Resources.Load("LevelsMenu/Level 6");
			level6Texture.active.background=(Texture2D)Resources.Load("LevelsMenu/Level 6");
			// Level 1 is unlocked on every start. Any other level whose LockedLevel key is 0 or
			// missing stays locked in createLevelItem.
			PlayerPrefs.SetInt("LockedLevel1",1);
			PlayerPrefs.Save();
			
		}
		
		 /// <summary>
		 /// Unity reports the Android back button as Escape. Because OnGUI checks showtitle first,
		 /// the quit dialog only appears after loading ends.
		 /// </summary>
		 public virtual void Update () 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
				Isdialog=true;
			// progress reaches 1 when Time.time is about 11.1 s (1/0.09). Time.time counts from
			// game start, so if this scene starts again later, the bar is already full.
			progress = Time.time*0.09f;
			
		}
		
		 public virtual void OnGUI()
		{
			if(showtitle){
				showTitle();
				loadingbar();
			}else{
				if(Isdialog)
					quitdialog();
				else if(helpdialog)
					showAboutWindow();
				else if(levelshow)
					MapMenu();
				else
					showgui();
			}
			
		}
		
		 public virtual void showgui ()
		{
			GUI.DrawTexture(titlePos, bg);
			GUI.DrawTexture(namePos,name1);
			
			if (GUI.Button(playPos , "" , playStyle))
			{
				levelshow=true;
				audio.PlayOneShot(onbuttonclick);
			}
		
			if (GUI.Button(sharepos , "" , sharebtn))
			{
			}
			
			if (GUI.Button(morePos , "" , moreStyle))
			{	
	           Application.OpenURL("https://apps.example/artist/studio/id000000000");
		        
			}
			if (GUI.Button(helpose , "" , help))
			{
				helpdialog=true;
		        }

			// The two checks are separate. After a tap flips IsSound, the opposite button is drawn
			// at the same rect in the same pass.
			if(IsSound)
			{
				if (GUI.Button(soundpos , "" , soundon))
				{
					IsSound=false;
					audio.Stop();
				}
			}
			
			if(!IsSound)
			{
				if (GUI.Button(soundpos , "" , soundoff))
				{
					IsSound=true;
					audio.Play();
					audio.PlayOneShot(onbuttonclick);
				}
			}

		}
		
		 /// <summary>
		 /// Yes calls Application.Quit. No clears Isdialog, which returns to whichever screen the
		 /// other flags select.
		 /// </summary>
		 public virtual void quitdialog()
		{
			GUI.DrawTexture(titlePos, bg);
			GUI.DrawTexture (new Rect (GetWidth(130),GetHeight(100),GetWidth(550),GetHeight(350)), dialogframe);
			if(GUI.Button(new Rect(GetWidth (305),GetHeight (250),GetWidth (150),GetHeight (65)),"",yes))
			{	
				Application.Quit();
				audio.PlayOneShot(onbuttonclick);
			}
			
			if(GUI.Button(new Rect(GetWidth (353),GetHeight (350),GetWidth (150),GetHeight (65)),"", no))
		        {	
				Isdialog=false;
				audio.PlayOneShot(onbuttonclick);
			}
		}
		
		 /// <summary>
		 /// Converts a y value from the 480-high reference to pixels by way of a percentage, then
		 /// truncates to int. For example, 240 on a 720-high screen gives 50%, which is 360 pixels.
		 /// </summary>
		 public virtual int GetHeight(float value){
		
		value =((value *100) /480);
		
		return (int)(Screen.height * value / 100);
		
	}
	
	 /// <summary>
	 /// Uses the same conversion against an 800-wide reference. For example, 400 on a 1280-wide
	 /// screen gives 640 pixels.
	 /// </summary>
	 public virtual int GetWidth (float value){
		
		value =  ((value *100) /800);
		return (int)(Screen.width *value /100);
	}

		
		


	/// <summary>
	/// Draws the full-screen frame, a back button that clears levelshow, and six level buttons in
	/// two rows of three.
	/// </summary>
	public virtual void MapMenu()
     { 
          GUI.DrawTexture(levelFramePos,levelFrame);

	          if (GUI.Button(backPos1 , "" , backStyle1)) 
			  {	
	                  levelshow = false;
		              audio.PlayOneShot(onbuttonclick);
			  }
			  
			  
			  if(isLoadingLevel)
			  StartCoroutine(Load());
					
			  
          createLevelItem (1,GetWidth(150),GetHeight(160),GetWidth(120),GetHeight(100),level1Texture);
	      createLevelItem (2,GetWidth(330),GetHeight(160),GetWidth(120),GetHeight(100),level2Texture);
	      createLevelItem (3,GetWidth(520),GetHeight(160),GetWidth(120),GetHeight(100),level3Texture);
	      createLevelItem (4,GetWidth (150),GetHeight(300),GetWidth(120),GetHeight(100),level4Texture);
	      createLevelItem (5,GetWidth(330),GetHeight(300),GetWidth(120),GetHeight(100),level5Texture);
	      createLevelItem (6,GetWidth(520),GetHeight(300),GetWidth(120),GetHeight(100),level6Texture);
			 
     }
		
	/// <summary>
	/// The level number is also the scene build index passed to Application.LoadLevel.
	/// </summary>
	public virtual void createLevelItem (int level, float x, float y, float w, float h, GUIStyle levelStyle)
	{
		bool isLocked;
		// GetInt returns 0 for a missing key. Zero means locked, and any other value unlocks the
		// level.
		if(PlayerPrefs.GetInt("LockedLevel" + level)==0) 
			isLocked=true; 
		else 
			isLocked=false;
				
		Rect levelButton = new Rect(x, y, w, h);
					
							
		// GUI.Button is evaluated first, so a locked button is still drawn and reacts to taps. The
		// && only discards the press.
		if (GUI.Button(levelButton,"",levelStyle) && !isLocked ) {
			audio.PlayOneShot (onbuttonclick);
			isLoadingLevel = true;
			Application.LoadLevel(level);
		}
		
		if(isLocked)
			{
				// buttonStyle is shared by all items, so its background is reassigned on each
				// call.
				buttonStyle.normal.background = (Texture2D)LevelLockedTexture;
				
				// The lock icon sits 38 by 10 reference units inside the button and is 40 by 60 in
				// size. Pressing it does nothing.
				if (GUI.Button(new Rect(x+GetWidth(38), y+GetHeight(10), GetWidth(40), GetHeight(60)), "", buttonStyle))
				{	
				}
			}
	}

		
		 /// <summary>
		 /// The fill width is size.x times the clamped progress. For example, 0.5 on a 1280-wide
		 /// screen gives 448*0.5 = 224 pixels.
		 /// </summary>
		 public virtual void loadingbar()
		{
			// Draw empty progress bar 
		    GUI.DrawTexture (new Rect(GetWidth(290),GetHeight(430),GetWidth(200),GetHeight(40)),loadingtexture);
   
			// draw the filled-in part:
   			GUI.DrawTexture(new Rect(pos.x, pos.y, size.x *Mathf.Clamp01(progress), size.y), progressBarFull,ScaleMode.ScaleAndCrop , false ,size.x / size.y);
   			
		print("prograssbar..."+ Mathf.Clamp01(progress));
   			
   			// Clamp01 returns exactly 1 for any value of 1 or more, so this equality holds once
   			// the time threshold passes.
   			if(Mathf.Clamp01(progress) == 1)
   			{
   				showtitle=false;
   			}
		}
		
		public virtual void loadDisplayAd()
			{
			}
			
	
	/// <summary>
	/// Turns on the large handheld activity indicator, then yields once with a zero-length wait.
	/// </summary>
	public virtual IEnumerator Load()
	{	
	
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds (0);
	}
	
	
	
	 public virtual void showAboutWindow()
		{
			 GUI.DrawTexture(aboutCPos,aboutUs);
			
          if (GUI.Button(backPos , "" , backStyle)) 
			  {	
	                  helpdialog = false;
		              audio.PlayOneShot(onbuttonclick);
			  }
			
		}
		
		public virtual void showTitle () 
		{
			GUI.DrawTexture(aboutCPos, title);
        }
}
