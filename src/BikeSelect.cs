/*
 * A bike selection screen drawn with the immediate-mode GUI and scaled from a 1280x800 layout to
 * the real screen. The chosen bike index, each bike's lock flag, the cash balance and the sound
 * setting all live in PlayerPrefs, and OnGUI reads and writes them directly on every pass. Left
 * and right buttons use iTween to slide the current bike out and its neighbour in from the
 * opposite side. A locked bike shows a buy button that spends cash, and an unlocked bike shows a
 * play button that loads the gameplay scene after a short delay. A purchase sets a flag that
 * Update turns into a coroutine, which hides the message canvas two seconds later.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BikeSelect : MonoBehaviour {
	
	/// <summary>
	/// These models are indexed by "Bike_Num", and so are title_locked, title_unlocked and price_,
	/// so each of those needs at least as many entries as this array.
	/// </summary>
	public GameObject[] biker_ ;
	public GameObject canvas;
	public GameObject canvas1;
	public GUIStyle left_;
	public GUIStyle right_;
	public GUIStyle back_;
	public GUIStyle play_;
	public GUIStyle buy_;
	public GUIStyle cash_;
	public Texture title_;
	public Texture[] title_locked;
	public Texture[] title_unlocked;
	public Texture loading_;

	/// <summary>
	/// While this is true, OnGUI draws only the loading texture, so no button can be pressed until
	/// the scene changes.
	/// </summary>
	public bool load_ ;

	public int[] price_;
	
	/// <summary>
	/// pos_ is the centre resting spot, pos_1 lies off to the right at x=10, and pos_2 lies off to
	/// the left at x=-10.
	/// </summary>
	public Vector3 pos_ = new Vector3(0.4f,1.0f,-7);
	public Vector3 pos_1 = new Vector3(10,1.0f,-7);
	public Vector3 pos_2 = new Vector3(-10,1.0f,-7);
	
	public GameObject objsound_;
	public AudioClip sound_clip, purchase_sound, selectBike_, buzz_;

	/// <summary>
	/// This is the layout size passed to AutoResize, and every Rect below is in these units.
	/// </summary>
	public int Swidth = 1280;
	public int Sheight = 800;
	public float time = 2f;

	public bool cong_ ,sorry_ ; 
	void Start () {
	
		GameObject.Find("admob").SendMessage("RequestInterstitial");

		// Bikes 0 and 1 are marked unlocked on every start.
		PlayerPrefs.SetInt ("BikeLock" + 0, 1); 
		PlayerPrefs.SetInt ("BikeLock" + 1, 1); 

		// A "Sound" value of 0 means sound is on, and every clip below checks it the same way.
		if (PlayerPrefs.GetInt ("Sound", 0) == 0)
			objsound_.audio.Play ();
		iTween.MoveTo (biker_ [PlayerPrefs.GetInt ("Bike_Num", 0)], pos_, 4);
	  
		 StartCoroutine(soundPlay());
	}

	public IEnumerator soundPlay() {

		if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			yield return new WaitForSeconds(1f);
			audio.clip = selectBike_;
			audio.Play();}
	}
		

	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape))
			StartCoroutine(loadPre ());
		
		if (cong_)
			StartCoroutine (Congratulation ());

		if (sorry_)
			StartCoroutine (Congratulation ());

		
	}
	public IEnumerator Congratulation()
	{
		// The flags are cleared before the yield, so the calls Update makes on later frames skip
		// the wait.
		if(cong_ || sorry_)
		{
			cong_=false;
			sorry_=false;
			yield return new WaitForSeconds(2);
			canvas1.SetActive (false);
			canvas.SetActive (false);
		}
	}

	void OnGUI () {
	
		AutoResize (Swidth, Sheight);
		if (load_) {
			GUI.DrawTexture (new Rect (Swidth / 2 - loading_.width / 2, Sheight - loading_.height - 20, loading_.width, loading_.height), loading_);
		} else {
			// The left button is hidden at index 0, so the index never goes below zero.
			if (PlayerPrefs.GetInt ("Bike_Num", 0) != 0) {
				if (GUI.Button (new Rect (50, Sheight / 2 - 76, 143, 152), string.Empty, left_)) {

					if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
						audio.clip = sound_clip;
						audio.Play ();
					}
					// For example, at index 2, bike 2 slides to x=10, the index becomes 1, and
					// bike 1 jumps to x=-10 before sliding to x=0.4.
					iTween.MoveTo (biker_ [PlayerPrefs.GetInt ("Bike_Num", 0)], pos_1, 4);
					PlayerPrefs.SetInt ("Bike_Num", PlayerPrefs.GetInt ("Bike_Num", 0) - 1);
					biker_ [PlayerPrefs.GetInt ("Bike_Num", 0)].transform.position = pos_2;
					iTween.MoveTo (biker_ [PlayerPrefs.GetInt ("Bike_Num", 0)], pos_, 4);
				}
			}
		 
			// With five bikes, the right button disappears at index 4.
			if (PlayerPrefs.GetInt ("Bike_Num", 0) < biker_.Length - 1) {
				if (GUI.Button (new Rect (Swidth - 143 - 50, Sheight / 2 - 76, 143, 152), string.Empty, right_)) {
					if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
						audio.clip = sound_clip;
						audio.Play ();
					}
					iTween.MoveTo (biker_ [PlayerPrefs.GetInt ("Bike_Num", 0)], pos_2, 4);
					PlayerPrefs.SetInt ("Bike_Num", PlayerPrefs.GetInt ("Bike_Num", 0) + 1);
					biker_ [PlayerPrefs.GetInt ("Bike_Num", 0)].transform.position = pos_1;
					iTween.MoveTo (biker_ [PlayerPrefs.GetInt ("Bike_Num", 0)], pos_, 4);
				}
			}

			GUI.Label (new Rect (Swidth - 213 - 10, 90, 206, 77), "    " + PlayerPrefs.GetInt ("Cash", 0), cash_);

			// A missing "BikeLock" key reads as 0, which means locked.
			if (PlayerPrefs.GetInt ("BikeLock" + PlayerPrefs.GetInt ("Bike_Num", 0), 0) == 0) {
				GUI.DrawTexture (new Rect (Swidth / 2 - title_locked [PlayerPrefs.GetInt ("Bike_Num", 0)].width / 2, 200, title_locked [PlayerPrefs.GetInt ("Bike_Num", 0)].width, title_locked [PlayerPrefs.GetInt ("Bike_Num", 0)].height), title_locked [PlayerPrefs.GetInt ("Bike_Num", 0)]);

				if (GUI.Button (new Rect (Swidth - 220, Sheight - 90, 158, 41), string.Empty, buy_)) {

					if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
						this.audio.clip = purchase_sound;
						this.audio.Play ();
					}

					// A price equal to the cash is enough: with cash 500 and price 500, the
					// purchase leaves 0.
					if (price_ [PlayerPrefs.GetInt ("Bike_Num", 0)] <= PlayerPrefs.GetInt ("Cash")) {
						if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
							this.audio.clip = purchase_sound;
							this.audio.Play ();
						}
						PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) - price_ [PlayerPrefs.GetInt ("Bike_Num", 0)]);
						// On the next pass OnGUI takes the unlocked branch and shows the play
						// button.
						PlayerPrefs.SetInt ("BikeLock" + PlayerPrefs.GetInt ("Bike_Num", 0), 1);
						Debug.Log ("congo");

						canvas.SetActive (true);
						cong_ = true;
					} else {
						if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
							this.audio.clip = buzz_;
							this.audio.Play ();
						}

						canvas1.SetActive (true);
						sorry_ = true;

					}
				}

			} else {
				GUI.DrawTexture (new Rect (Swidth / 2 - title_unlocked [PlayerPrefs.GetInt ("Bike_Num", 0)].width / 2, 200, title_unlocked [PlayerPrefs.GetInt ("Bike_Num", 0)].width, title_unlocked [PlayerPrefs.GetInt ("Bike_Num", 0)].height), title_unlocked [PlayerPrefs.GetInt ("Bike_Num", 0)]);
				if (GUI.Button (new Rect (Swidth - 250, Sheight - 90, 158, 41), string.Empty, play_)) {
					
					GameObject.Find("admob").SendMessage("ShowInterstitial");
					GameObject.Find("admob").SendMessage("RequestInterstitial");
					
					if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
						this.audio.clip = sound_clip;
						this.audio.Play ();
					}
					
					// Setting this before the delay in loadNext makes the loading texture show
					// while the wait runs.
					load_ = true;
					StartCoroutine(loadNext ());
				}
			}
			if (GUI.Button(new Rect(80,Sheight-90,158,41),string.Empty,back_)) {
				if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
					this.audio.clip = sound_clip;
					this.audio.Play ();
				}
				StartCoroutine(loadPre ());
			}
			GUI.DrawTexture (new Rect (380, 50, 530, 170), title_);
		}
	}
	public IEnumerator loadNext() {
		// The half-second wait gives the click sound time to play before the scene unloads.
		yield return new WaitForSeconds (0.5f);	
		Application.LoadLevel ("gameplay_Harley 2");
	}
	public IEnumerator loadPre() {
		yield return new WaitForSeconds (0.5f);	
		Application.LoadLevel(0);
	}

	
	/// <summary>
	/// Each axis scales separately by actual size over layout size, so 1920x1080 gives 1.5 by 1.35,
	/// and the layout stretches when the aspect ratios differ.
	/// </summary>
	public static void AutoResize(int screenWidth, int screenHeight) {
		
		Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
		
		
	}

}
