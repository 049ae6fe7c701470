/*
 * Runs the in-level HUD and the end-of-level menus for a Unity scene using the immediate-mode GUI.
 * Start resets the shared static flags and builds rects and button styles scaled to the screen.
 * Update turns Escape and touches on the jump button into pause and jump flags. OnGUI draws the
 * jump button, then showgui picks one of four exclusive end states (time over, level complete,
 * killed, paused), and showhud draws the pause button, health bar and score. The countdown depends
 * on showgui refreshing startTime before OnGUI computes timeLeft.
 */
using System;
using UnityEngine;

[System.Serializable]
public class gameGUI : MonoBehaviour
{
	/// <summary>
	/// Filled by healthbar from PlayerProperties.playerHealth, except when that value is exactly
	/// 1000.
	/// </summary>
	public float currentHealth;
	private int btnHealthWidth;
	private int btnHealthHeight;
	private int btnHealthY;
	private int btnHealthX;
	private float SW;
	private float SH;
	private Texture clockBG;
	private Texture clockFG;
	/// <summary>
	/// Static fields persist across scene loads and are reachable without an instance, so Start
	/// zeroes them each time a level begins.
	/// </summary>
	public static int currentscore;
	/// <summary>
	/// Both this and targetscore must be met before showhud treats the level as won.
	/// </summary>
	public int Tanktargetscore = 1;
	public static int currentTankscore;
	public int targetscore = 5;
	public static bool kill;
	public static bool stopescene;
	public static bool open_gate;
	public static bool levelcomplet;
	public bool timeOver;
	public bool show = true;
	public GUIStyle labels;
	private bool ispaused;
	/// <summary>
	/// Not a fixed start time while playing: showgui overwrites it every pass with seconds since
	/// level load plus one, so timeDuration minus startTime is the number of seconds left.
	/// </summary>
	private double startTime;

	/// <summary>
	/// Seconds allowed for the level; resuming from pause adds the paused seconds, so paused time
	/// doesn't count against the player.
	/// </summary>
	public double timeDuration = 160;

	private int timeLeft;
	private double timer;
	private int w;
	private int h;
	private float time1;
	/// <summary>
	/// Whole seconds since level load at the moment of pausing; the resume button reads it back.
	/// </summary>
	private int pauseTime;
	public GUISkin myskin;
	public Texture2D background;
	public Texture2D pause_logo;
	public Texture2D fail_logo;
	public Texture2D level_logo;
	public Texture2D level5_s;
	public Texture2D level5_e;
	public Texture2D level6_s;
	public Texture2D level6_e;
	private bool isGameOverAds = true;
	private bool isleadAds = true;
	private bool isPauseAds = true;
	/// <summary>
	/// Guards the end-of-level clip so it starts once instead of on every OnGUI pass.
	/// </summary>
	private bool ismusic;
	public AudioClip music;
	public Texture2D jump_tex;
	public Texture2D jump_tex2;
	/// <summary>
	/// Held in GUI coordinates, whose origin is the top left.
	/// </summary>
	public Rect jump_rect;
	public bool isjump;
	/// <summary>
	/// Set on levels 5 and 6 only, where an intro popup blocks the HUD until tapped.
	/// </summary>
	public bool show_popup;
	private Texture2D levelfailedtxture;
	private Texture2D TitleTexture;
	private Texture2D LevelPausedTexture;
	public GUIStyle RestartButtonStyle;
	public GUIStyle LevelsButtonStyle;
	public GUIStyle NextButtonStyle;
	public GUIStyle ResumeButtonStyle;
	public GUIStyle PausedButtonStyle;
	private Rect GroupRect;
	private Rect pauseRect;
	public float char_pos;
	public CharacterController character;

	public void Awake () {

		startTime = Time.time;
	}

	public void Start () {
		char_pos=character.transform.position.y;	
		Handheld.StopActivityIndicator();
		open_gate=false;
		if(Application.loadedLevel==5 || Application.loadedLevel==6) show_popup=true; else show_popup=false;
		Time.timeScale=1;
		timeOver = false;
		levelcomplet=false;
		stopescene=false;
		RadarSystem.showmap=false;
		ismusic = false;
		kill= false;
		show = true;
		ispaused=false;
		currentscore = 0;
		currentTankscore=0;
		currentHealth = 100;
		// The health bar sizes below scale with screen height only, which keeps its proportions on
		// any aspect ratio; for example, SH 480 gives a width of 159, a height of 20, Y 9 and X
		// 48.
		SW = Screen.width;
		SH = Screen.height;
		btnHealthWidth = (int)(SH * 0.332f);
		btnHealthHeight = (int)(SH * 0.043f);
		btnHealthY = (int)(SH * 0.02f);
		btnHealthX = (int)(SH * 0.1f);
		jump_rect=new Rect(Screen.width*0.87f,Screen.height*0.5f, Screen.width*0.1f, Screen.height*0.15f);
		clockBG = Resources.Load("clockBG") as Texture;
		clockFG = Resources.Load("clockFG") as Texture;

		labels.normal.textColor=Color.white;
	   	labels.fontSize = GetWidth(20);
	    labels.font = Resources.Load("28 Days Later_0") as Font;
		labels.fontStyle=FontStyle.Bold;
		// Both rects use the 800x480 reference layout through GetWidth and GetHeight.
		GroupRect=new Rect(0,0,GetWidth(800),GetHeight(480));
		pauseRect=new Rect(GetWidth(3),GetHeight(5),GetWidth(30),GetHeight(30));
			levelfailedtxture=Resources.Load("failed-frame") as Texture2D;
		TitleTexture=Resources.Load("level-cmplted-frame") as Texture2D;
		LevelPausedTexture=Resources.Load("pause-menu-frame") as Texture2D;
			RestartButtonStyle.normal.background=Resources.Load("restart-btn-off") as Texture2D;
			RestartButtonStyle.hover.background=Resources.Load("restart-btn-on") as Texture2D;
			RestartButtonStyle.active.background=Resources.Load("restart-btn-on") as Texture2D;
			LevelsButtonStyle.normal.background=Resources.Load("main-menu-btn-off") as Texture2D;
			LevelsButtonStyle.hover.background=Resources.Load("main-menu-btn-on") as Texture2D;
			LevelsButtonStyle.active.background=Resources.Load("main-menu-btn-on") as Texture2D;
			NextButtonStyle.normal.background=Resources.Load("next-btn-off") as Texture2D;
			NextButtonStyle.hover.background=Resources.Load("next-btn-on") as Texture2D;
			NextButtonStyle.active.background=Resources.Load("next-btn-on") as Texture2D;
			ResumeButtonStyle.normal.background=Resources.Load("resume-btn-off") as Texture2D;
			ResumeButtonStyle.hover.background=Resources.Load("resume-btn-on") as Texture2D;
			ResumeButtonStyle.active.background=Resources.Load("resume-btn-on") as Texture2D;
			PausedButtonStyle.normal.background=Resources.Load("pause") as Texture2D;
			PausedButtonStyle.hover.background=Resources.Load("pause_f") as Texture2D;

	}

	public void Update () {

	w=Screen.width;
	h=Screen.height;
	timer=startTime;
			// Escape pauses only while no end state is active, so a finished or failed level can't
			// be paused.
			if(Input.GetKeyDown(KeyCode.Escape) && kill==false && timeOver==false && levelcomplet==false && ispaused==false)
			{
			ispaused=true;
			Test.ispaused=true;
			pauseTime=(int)Time.timeSinceLevelLoad;
			stopescene=true;
			RadarSystem.showmap=true;
	        }
	        if (Input.touchCount > 0) {
	    for (int t = 0; t < Input.touchCount; t++) {
	     
	        Vector3 pos =Input.GetTouch(t).position;
	        // Touch positions have their origin at the bottom left; flipping y matches the
	        // top-left origin of jump_rect.
	        pos.y=Screen.height-pos.y;
	        
	        // isjump is true only on the frame a touch begins inside the button, and the break
	        // keeps later touches from clearing it again.
	        if(jump_rect.Contains(pos))
	     if( Input.GetTouch(t).phase == TouchPhase.Began)   {isjump=true; break;} else isjump=false;
			else isjump=false;       
	    }  } 
	    else    {      isjump=false;   }

	}
	public void OnGUI() {
			if(show_popup){
				// The popup is a full-screen button; any tap dismisses it, and the normal HUD
				// takes over on the next pass.
				if(Application.loadedLevel==5) {if(GUI.Button (new Rect (Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1), String.Empty, myskin.customStyles[27] )) show_popup=false;} 
				else if (Application.loadedLevel==6) {if(GUI.Button (new Rect (Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1), String.Empty, myskin.customStyles[28] )) show_popup=false;}
			}
			else{
			GUI.skin=myskin;
			
			// While isjump is set, the character is placed at this object's height plus 0.05 by
			// writing its position directly, not through physics.
			if(isjump==true)
		{	
			GUI.DrawTexture(jump_rect,jump_tex2);
			float jump_pos=this.transform.position.y+0.05f;
			Vector3 charPosition=character.transform.position;
			charPosition.y=jump_pos;
			character.transform.position=charPosition;
		}
			else 
			GUI.DrawTexture(jump_rect,jump_tex);
			
				// showgui must run first because it refreshes startTime, which timeLeft is built
				// from; for example, with timeDuration 160, 100 s into the level startTime is 101,
				// leaving 59.
				showgui();
				timeLeft = (int)(timeDuration - startTime);
				if(timeLeft <= 0) timeOver = true;
				if(show==true)
				{
					showhud();	
				}
				
			}
	}
	/// <summary>
	/// Uses the same pause entry as Escape and the pause button, under the same no-end-state
	/// condition.
	/// </summary>
	public void OnApplicationPause(){
			if(kill==false && timeOver==false && levelcomplet==false && ispaused==false)
			{
				ispaused=true;
				Test.ispaused=true;
				timer=startTime;
				pauseTime=(int)Time.timeSinceLevelLoad;
				stopescene=true;
				RadarSystem.showmap=true;
				
			}

	}
	public void showhud(){ 
			if(GUI.Button(pauseRect,"",PausedButtonStyle )){
				ispaused=true;
				Test.ispaused=true;
				timer=startTime;
				pauseTime=(int)Time.timeSinceLevelLoad;
				stopescene=true;
				RadarSystem.showmap=true;
			} 
			healthbar();
			// The label shows only the soldier count; tank kills count toward the goal but are not
			// displayed.
			if(currentscore < targetscore || currentTankscore < Tanktargetscore) { GUI.Box (new Rect (0.01f*w,0.1f*h,200,40), "    " +currentscore +"/" +targetscore, labels); }
			else if(currentscore >=targetscore && currentTankscore >=Tanktargetscore) 
			{
				// On levels 5 and 6, meeting the targets opens the gate, and completion waits for
				// Prison1.released, with an ending image drawn full screen in the meantime.
				if(Application.loadedLevel==5 || Application.loadedLevel==6) 
				{
					open_gate=true;
				 if(Prison1.released==true)
				{		 
				if(Application.loadedLevel==5)GUI.DrawTexture(new Rect (Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1),level5_e);
				else if(Application.loadedLevel==6)GUI.DrawTexture(new Rect (Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1),level6_e);
				   // completlevel sets levelcomplet four seconds later, and showgui then turns
				   // that into the Success dialog.
				   Invoke("completlevel",4);
				}
				}
				else {Invoke("completlevel",4);}
			}
		
	}
	public void completlevel()
	{
	levelcomplet=true;
	}
	public void showgui(){
			// The countdown advances only while no end state is active, so it freezes during
			// pause, death or completion.
			if(timeOver==false && levelcomplet==false && ispaused==false && kill==false)
			 
			startTime=Time.timeSinceLevelLoad+1;

			// Each branch requires a fixed combination of all four flags, so at most one dialog is
			// drawn per pass.
			if(timeOver == true && levelcomplet==false && ispaused==false && kill==false)
			{
			show=false;
			stopescene=true;
			RadarSystem.showmap=true;
			if(isGameOverAds) isGameOverAds=false;	
				ShowDialog(Dialogs.TimeOver);	
			}
			if(timeOver == false && levelcomplet==true && ispaused==false && kill==false)
			{
					// Unlocks the next level by build index; for example, finishing index 3 writes
					// LockedLevel4 = 1.
					PlayerPrefs.SetInt("LockedLevel"+(Application.loadedLevel+1),1);
					show=false;
					ShowDialog(Dialogs.Success);
					if(ismusic==false) 
					{
					this.audio.clip=music;
					this.audio.Play();
					this.audio.volume=1;
					ismusic=true;
					}
					stopescene=true;
					RadarSystem.showmap=true;
					
			}
			if(kill==true && timeOver == false && levelcomplet==false && ispaused==false)
			{
					if(ismusic==false) 
					{
					this.audio.clip=music;
					this.audio.Play();
					this.audio.volume=1;
					ismusic=true;
					}
					show=false;
					ShowDialog(Dialogs.Crashed);
					stopescene=true;
					if(isGameOverAds) isGameOverAds=false;	
					RadarSystem.showmap=true;

							
			}
			if(kill==false && timeOver==false && levelcomplet==false && ispaused ==true)
			{
				show=false;
				// Audio is stopped here and restarted by the resume button in ShowDialog.
				this.audio.Stop();
				if(isPauseAds) isPauseAds=false;	
				ShowDialog(Dialogs.Paused);
		}
	}

	/// <summary>
	/// Draws one dialog per call; as immediate-mode GUI, it must be called on every OnGUI pass for
	/// as long as the dialog stays up. Button heights are taken from screen width so the buttons
	/// keep their aspect ratio.
	/// </summary>
	public void ShowDialog(Dialogs dialog) {
		if(dialog == Dialogs.Success)
		{
	    GUI.DrawTexture(new Rect (Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1),background);
		 GUI.DrawTexture(new Rect(Screen.width*0.32f,Screen.height*0.2f,Screen.width*0.42f,Screen.height*0.1f),level_logo);

			if(GUI.Button(new Rect(Screen.width*0.405f,Screen.height*0.39f,Screen.width*0.18f,Screen.width*0.05f),"",myskin.customStyles[25]  )){ Application.LoadLevel(0); }
			// Level 6 gets no Next button.
			if(Application.loadedLevel!=6)if(GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.525f,Screen.width*0.293f,Screen.width*0.05f),"",myskin.customStyles[26] )) {	Application.LoadLevel(Application.loadedLevel+1) ; }
			if(GUI.Button(new Rect(Screen.width*0.405f,Screen.height*0.665f,Screen.width*0.18f,Screen.width*0.05f),"",myskin.customStyles[24] )) 	{ 
			// These flags are static and outlive the scene load, so they are cleared before the
			// reload.
			show=true;
			levelcomplet=false; 
			stopescene=false; 
			RadarSystem.showmap=false;
			Time.timeScale=1; 
			Application.LoadLevel(Application.loadedLevelName); }


		}	
		else if(dialog == Dialogs.Crashed)
		{
		 GUI.DrawTexture(new Rect (Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1),background);
	 GUI.DrawTexture(new Rect(Screen.width*0.32f,Screen.height*0.2f,Screen.width*0.42f,Screen.height*0.1f),fail_logo);
			if(GUI.Button(new Rect(Screen.width*0.405f,Screen.height*0.39f,Screen.width*0.18f,Screen.width*0.05f),"",myskin.customStyles[25]  )){ Application.LoadLevel(0); }
			if(GUI.Button(new Rect(Screen.width*0.405f,Screen.height*0.525f,Screen.width*0.18f,Screen.width*0.05f),"",myskin.customStyles[24] )) 	{
			 show=true; kill=false; stopescene=false;RadarSystem.showmap=false;	 Application.LoadLevel(Application.loadedLevelName); 
			 }
		
	    }
	    else if(dialog == Dialogs.TimeOver)
	    {
			// Laid out in the 800x480 reference space and scaled by GetWidth and GetHeight.
			GUI.BeginGroup(GroupRect);		
			GUI.DrawTexture(new Rect(GetWidth(80),GetHeight(70),GetWidth(650),GetHeight(400)),levelfailedtxture);

			if (GUI.Button (new Rect (GetWidth(220), GetHeight(280), GetWidth(120), GetHeight(65)), String.Empty, RestartButtonStyle )) 
			{	
	     	 show=true;
			 timeOver = false; 
			 stopescene=false;	
			 RadarSystem.showmap=false;
			 Application.LoadLevel (Application.loadedLevelName);	
			} 
			
			if (GUI.Button (new Rect (GetWidth(470), GetHeight(280), GetWidth(120), GetHeight(65)),String.Empty,LevelsButtonStyle))
			{
			// This loads the menu by scene name, while the other dialogs load build index 0.
			Application.LoadLevel("menu");
			}
			GUI.EndGroup ();
	    }
	  else if(dialog == Dialogs.Paused) {
	   GUI.DrawTexture(new Rect (Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1),background);
	   
	   GUI.DrawTexture(new Rect(Screen.width*0.32f,Screen.height*0.2f,Screen.width*0.42f,Screen.height*0.1f),pause_logo);

			if(GUI.Button(new Rect(Screen.width*0.405f,Screen.height*0.39f,Screen.width*0.18f,Screen.width*0.05f),"",myskin.customStyles[25]  )){ Application.LoadLevel(0); }
			if(GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.525f,Screen.width*0.293f,Screen.width*0.05f),"",myskin.customStyles[23] )) 
			{
				stopescene=false; RadarSystem.showmap=false;	ispaused=false;Test.ispaused=false;	
			  show=true;
			  Time.timeScale=1;
		    	this.audio.Play();
		    	// Extends the time limit by the whole seconds spent paused; pausing at 50 s and
		    	// resuming at 80 s adds 30.
		    	timeDuration+=(int)(Time.timeSinceLevelLoad-pauseTime);
			 }
			if(GUI.Button(new Rect(Screen.width*0.405f,Screen.height*0.665f,Screen.width*0.18f,Screen.width*0.05f),"",myskin.customStyles[24] ))
			{
				  Application.LoadLevel(Application.loadedLevelName); 
				  stopescene=false;
	    	}
	   }
	}
	public void healthbar(){  
		float barWidth;
			// A playerHealth of exactly 1000 draws from currentHealth (100 after Start) on a 0-100
			// scale; any other value is copied into currentHealth and read on a 0-1000 scale. In
			// both cases a full bar is btnHealthWidth/1.23, for example 159/1.23 ≈ 129 px, and
			// health 500 gives about 65 px.
			if(PlayerProperties.playerHealth==1000) barWidth=(currentHealth) / 100 * btnHealthWidth /1.23f; else  {currentHealth = PlayerProperties.playerHealth ;   barWidth=(currentHealth) / 1000 * btnHealthWidth /1.23f;}
	     if(PlayerProperties.playerHealth > 0) 
	     {
	    	 	GUI.DrawTexture(new Rect(SH*0.14f, btnHealthY+(btnHealthY*1.8f), barWidth, btnHealthHeight - (btnHealthHeight * 1.6f)),clockFG);
	    	 	GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight),clockBG);
	    }
	    // Health below 1 raises the static kill flag, which showgui turns into the Crashed dialog.
	    if(PlayerProperties.playerHealth < 1) kill = true ;
		 }
	/// <summary>
	/// Converts a value from the 480-pixel-high reference layout to pixels; on a 720-high screen,
	/// GetHeight(240) gives 360.
	/// </summary>
	public int GetHeight(float value) {
		float v=(value*100)/480;
	  return (int)(Screen.height*v/100);
	}

	/// <summary>
	/// The width counterpart against an 800-pixel reference; GetWidth(20) on a 1600-wide screen
	/// gives 40.
	/// </summary>
	public int GetWidth(float value)  {
	     float v=(value*100)/800;
	  return (int)(Screen.width*v/100);
	}
}
