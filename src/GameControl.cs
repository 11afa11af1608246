/*
 * Runs the in-game HUD and the pause and game-over flow. Start turns on the bike picked by the
 * saved "Bike_Num" preference, points the camera at it and sets up the ad providers. Update
 * switches pause on Escape through pause_ and Time.timeScale. OnGUI scales all drawing from the
 * Swidth by Sheight layout through AutoResize, then draws the cash label and pause button during
 * play, the pause popup while paused, and the game-over popup with one ad after GameOver sets
 * gameOver.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class GameControl : MonoBehaviour
{
	public bool gameOver;

	public GameObject[] bikes_;
	public SmoothFollow cam_;

	public bool pause_;

	public int Swidth = 1280;
	public int Sheight = 800;

	public Texture pause_bg;
	public Texture gameover_bg;

	public GUIStyle pause_btn;
	public GUIStyle cash_;

	public GUIStyle menu_btn;
	public GUIStyle retry_btn;
	public GUIStyle resume_btn;


	public Texture lb_tex;
	public GUIStyle yes_btn;
	public GUIStyle no_btn;

	public GameObject objsound_;

	public GUIStyle textStyle;
	public GUIStyle text_Style;

	public bool is_ads;

	public String en_ = "null";

	
	// Use this for initialization
	public virtual void  Start (){
		
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		GameObject.Find("admob").SendMessage("RequestInterstitial");




		
		// The saved index, default 0, must fall inside bikes_; the same index picks the camera
		// target and the bike read by HerdleSpawn.
		bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].active = true;
		

		if(PlayerPrefs.GetInt ("Sound",0) == 0){
		}
		

		cam_.target = bikes_[PlayerPrefs.GetInt("Bike_Num",0)].transform;
		
		is_ads= false;


	}
	
	// Update is called once per frame
	public virtual void  Update (){


		if(Input.GetKeyDown(KeyCode.Escape)){

			// Escape pauses only during live play and resumes only while paused, so it does
			// nothing once the game is over.
			if(!pause_ && !gameOver){
				pause_ = true;
				Time.timeScale = 0;
			}
			else if(pause_){
				pause_ = false;
				Time.timeScale = 1;
			}
		}
	}
	
	public virtual void  GameOver (){
		gameOver = true;
		
	}


	public virtual void  OnGUI (){
				

		// Must run before any drawing so every Rect below, written in 1280x800 layout units, is
		// scaled to the real screen.
		AutoResize (Swidth,Sheight);	



		if(!pause_ && !gameOver){
			
			// At the default width, 1280 - 1250 puts the label 30 units from the left edge.
			GUI.Label (new Rect (Swidth - 1250 , 110 ,250 ,77 ),""+PlayerPrefs.GetInt("Cash", 0),cash_);
			
			
			// At the default width the button starts at 1280 - 82 = 1198, near the right edge.
			if(GUI.Button (new Rect(Swidth - 72 - 10 , 110 ,77 ,79) ,"" ,pause_btn)){
				pause_ = true;
				Time.timeScale = 0;


				// If the Unity ad is not ready, the admob object shows its interstitial and is
				// asked at once to load the next one.
				if(Advertisement.IsReady()){
					Advertisement.Show();
				}else{
					GameObject.Find("admob").SendMessage("ShowInterstitial");
					GameObject.Find("admob").SendMessage("RequestInterstitial");
					
				}


			}

			
			
		}
		
		if(pause_){


			PausePopUp();
		}
		

		if(gameOver)
		{	
			GameOver_popup();

			// OnGUI can run several times per frame, so is_ads makes sure the game-over ad is
			// shown only once.
			if(!is_ads){
				is_ads= true;
				Advertisement.Show();
			}

		}

	}


	public virtual void  LeaderBoard_PopUp (){

		GUI.DrawTexture (new Rect(Swidth/2 - lb_tex.width/2, Sheight/2 - lb_tex.height/2 , lb_tex.width ,lb_tex.height),lb_tex);

		GUI.Label (new Rect(Swidth/2 - 125 , Sheight/2 , 300 , 100) , PlayerPrefs.GetFloat("HighScore", 0).ToString("F0") + " km", text_Style);
		
		
		if(GUI.Button(new Rect(Swidth/2 - 159 - 40 , Sheight/2 + 80 , 159 , 127) ,"" ,yes_btn)){
			
			gameObject.SendMessage("SignIn");
			
		}
		if(GUI.Button(new Rect(Swidth/2 + 40 , Sheight/2 + 80 , 159 , 127) ,"" ,no_btn)){
			
		}


	}


	public virtual void  PausePopUp (){


		GUI.DrawTexture (new Rect(90, 100 ,1100 ,600) ,pause_bg);




		// Time.timeScale is global and survives a scene load, so it is set back to 1 first. At
		// defaults the three buttons start at x 434, 588 and 742.
		if(GUI.Button(new Rect(Swidth/2 - 104 - 52 - 50 , Sheight/2 + 50 , 132 , 135) ,"" ,menu_btn)){
						Time.timeScale = 1;
						Application.LoadLevel (0);
		}

		if(GUI.Button(new Rect(Swidth/2 - 52  , Sheight/2 + 50 , 132 , 135) ,"" ,retry_btn)){
						Time.timeScale = 1;
						Application.LoadLevel (Application.loadedLevelName);
		}
		if(GUI.Button(new Rect(Swidth/2 + 52 + 50 , Sheight/2 + 50 , 132 , 135) ,"" ,resume_btn)){
						Time.timeScale = 1;
						pause_ = false;
		}


	}
	
	public virtual void  GameOver_popup (){
				



		GUI.DrawTexture (new Rect(90 , 100 , 1100 , 600) ,gameover_bg);

		float cash = bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].transform.position.z/200;


			
		if(GUI.Button(new Rect(Swidth/2 - 104 - 40 , Sheight/2 + 80 , 132 , 135) ,"" ,menu_btn)){
						
						Application.LoadLevel (0);
				}
			
		if(GUI.Button(new Rect(Swidth/2 + 40  , Sheight/2 + 80 , 132 , 135) ,"" ,retry_btn)){
			

						Application.LoadLevel (Application.loadedLevelName);
				}



				
	}

	/// <summary>
	/// For a 1920x1200 screen and a 1280x800 layout, the ratio is (1.5, 1.5), so a 100-unit button
	/// draws 150 pixels wide.
	/// </summary>
	public static  void  AutoResize (int screenWidth , int screenHeight){

		Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));

	}
}
