/*
 * Draws an on-screen radar square with enemy and mission blips, plus a timer panel for up to three
 * rescue missions. Start places the square through setMapLocation and arms the three mission
 * deadlines. On each GUI pass, OnGUI draws the background, then the timer rows, then the blips
 * through DrawBlipsForEnemies. Mission state lives in static fields, so any code can mark a
 * mission entered or finished through Radar's statics, and every Radar instance reads the same
 * values. When a deadline passes, the current level is reloaded, and Start resets the flags and
 * deadlines when the reloaded Radar starts.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class Radar : MonoBehaviour {
	public Texture blipEnemy;
	public Texture blipMission;
	public Texture radarBG;
	/// <summary>
	/// Only a starting value: while missionStart is set, OnGUI resizes and repositions this
	/// rectangle on every pass.
	/// </summary>
	public Rect windowRect = new Rect(50, 50, 100, 100);
	/// <summary>
	/// Shared scratch text for the timer rows; the three instance copies take its value when the
	/// component is created.
	/// </summary>
	static public string jobtext = "Время  ";
	public string jobtext1 = jobtext;
	public string jobtext2 = jobtext;
	public string jobtext3 = jobtext;
	public Texture jobtexture1;
	public Texture jobtexture2;
	public Texture jobtexture3;
	public Texture jobtexture;
	public GUIStyle stt;
	public bool jobmissss;
	/// <summary>
	/// For each mission, jobmissN shows its row, the _in flag marks it entered (yellow), and the
	/// _out flag marks it done (green, which wins over _in).
	/// </summary>
	static public bool jobmiss1;
	static public bool jobmiss2;
	static public bool jobmiss3;
	static public bool jobmiss1_in;
	static public bool jobmiss2_in;
	static public bool jobmiss3_in;
	static public bool jobmiss1_out;
	static public bool jobmiss2_out;
	static public bool jobmiss3_out;
	/// <summary>
	/// Once Start has run, these are absolute deadlines in seconds of Time.realtimeSinceStartup;
	/// Start replaces these defaults.
	/// </summary>
	static public float mission_time1 = 1000;
	static public float mission_time2 = 600;
	static public float mission_time3 = 300;
	public bool missionStart;
	public float TimeMissLevel;
	public Transform centerObject;
	/// <summary>
	/// Converts world units to radar pixels; the radar radius in world units is
	/// mapWidth*0.5/mapScale.
	/// </summary>
	public float mapScale = 0.3f;
	/// <summary>
	/// Radar side as a percentage of screen width; for example, 15 on a 1280-pixel-wide screen
	/// gives 192 pixels.
	/// </summary>
	public int mapSizePercent = 15;
	public bool checkAIscript;
	public string enemyTag = "Enemy";
	public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
	private float mapWidth;
	private float mapHeight;
	private Vector2 mapCenter = new Vector2();
	public Vector2 mapCenterCustom = new Vector2();
	public virtual void  Start (){
		setMapLocation();
		missionStart = true;
		// Deadlines on the Time.realtimeSinceStartup clock, set from now so a reloaded level gets its full time.
		mission_time1 = 450 + Time.realtimeSinceStartup;
		mission_time2 = 300 + Time.realtimeSinceStartup;
		mission_time3 = 150 + Time.realtimeSinceStartup;
		// All three rows are shown, with none entered or finished.
		jobmiss1 = true;
		jobmiss2 = true;
		jobmiss3 = true;
		jobmiss1_in = false;
		jobmiss2_in = false;
		jobmiss3_in = false;
		jobmiss1_out = false;
		jobmiss2_out = false;
		jobmiss3_out = false;
	}
	public virtual void  OnGUI (){
		float pipPosX = (centerObject.transform.position.x*mapScale);
		float pipPosZ = (centerObject.transform.position.z*mapScale);
		GUI.DrawTexture(new Rect(mapCenter.x-mapWidth/2, mapCenter.y-mapHeight/2, mapWidth, mapHeight),radarBG);
		if(this.missionStart){
			// The panel is three quarters of the radar width, capped at 250, and half its height,
			// capped at 100. It sits a quarter width past the radar's right edge, 5 pixels from
			// the top.
			if(mapWidth*3/4>=250){windowRect.width = 250;}
			else{windowRect.width = mapWidth*3/4;}
			if(mapHeight/2>=100){windowRect.height = 100;}
			else{windowRect.height = mapHeight/2;}
			windowRect.x = mapCenter.x+mapWidth*3/4;
			windowRect.y = 5;
			// Copies mission one's entered flag into an instance field on every pass.
			jobmissss = jobmiss1_in;
			if(jobmiss1 || jobmiss2 || jobmiss3){
				int minutes = 0;
				int seconds = 0;
				int secondsLeft = 0;
				// The GUILayout rows below are laid out inside windowRect, stacking one row per
				// shown mission.
				GUI.BeginGroup(windowRect);
				if(jobmiss1){
					// A finished mission stops counting down; its deadline is pushed far out so it
					// cannot trigger a reload.
					if(jobmiss1_out){
						jobtext = "Out freinds";
						mission_time1 = 1000000;
					}
					else
					{
						// Whole seconds remaining; for example, deadline 460 at time 335.7 gives
						// 124, so minutes is 2 and seconds is 4, shown as 2:04.
						secondsLeft = (int)(mission_time1-Time.realtimeSinceStartup);
						if(secondsLeft<0)
						{
							// When the time runs out, the whole current level is reloaded.
							Application.LoadLevel(Application.loadedLevelName);
						}
						minutes = (int) Mathf.Floor(secondsLeft / 60);
						seconds = (int) Mathf.Floor(secondsLeft - (minutes*60));
						jobtext = "Save freinds Time " + minutes.ToString("0") + ":" + seconds.ToString("00");
					}
					// Colour and icon default to the pending look, then are overridden by entered,
					// then by finished.
					stt.normal.textColor = Color.cyan;
					jobtexture = jobtexture2;
					if(jobmiss1_in){
						stt.normal.textColor = Color.yellow;
						jobtexture = jobtexture3;
					}
					if(jobmiss1_out){
						stt.normal.textColor = Color.green;
						jobtexture = jobtexture1;
					}
				    GUILayout.BeginHorizontal("Box");	
				    GUILayout.Label(jobtexture, GUILayout.Width(20), GUILayout.Height(20));
				    GUILayout.Label(jobtext, stt);
                    GUILayout.EndHorizontal();
				}
				// Same as mission one, using the second mission's flags and deadline.
				if(jobmiss2){
					if(jobmiss2_out){
						jobtext = "Out freinds";
						mission_time2 = 1000000;
					}
					else
					{
						secondsLeft = (int)(mission_time2-Time.realtimeSinceStartup);
						if(secondsLeft<0)
						{
							Application.LoadLevel(Application.loadedLevelName);
						}
						minutes = (int) Mathf.Floor(secondsLeft / 60);
						seconds = (int) Mathf.Floor(secondsLeft - (minutes*60));
						jobtext = "Save freinds Time " + minutes.ToString("0") + ":" + seconds.ToString("00");
					}
					stt.normal.textColor = Color.cyan;
					jobtexture = jobtexture2;
					if(jobmiss2_in){
						stt.normal.textColor = Color.yellow;
						jobtexture = jobtexture3;
					}
					if(jobmiss2_out){
						stt.normal.textColor = Color.green;
						jobtexture = jobtexture1;
					}
				    GUILayout.BeginHorizontal("Box");	
				    GUILayout.Label(jobtexture, GUILayout.Width(20), GUILayout.Height(20));
				    GUILayout.Label(jobtext, stt);
                    GUILayout.EndHorizontal();
				}
				// Same as mission one, using the third mission's flags and deadline.
				if(jobmiss3){
					if(jobmiss3_out){
						jobtext = "Out freinds";
						mission_time3 = 100000;
					}
					else
					{
						secondsLeft = (int)(mission_time3-Time.realtimeSinceStartup);
						if(secondsLeft<0)
						{
							Application.LoadLevel(Application.loadedLevelName);
						}
						minutes = (int) Mathf.Floor(secondsLeft / 60);
						seconds = (int) Mathf.Floor(secondsLeft - (minutes*60));
						jobtext = "Save freinds Time " + minutes.ToString("0") + ":" + seconds.ToString("00");
					}
					stt.normal.textColor = Color.cyan;
					jobtexture = jobtexture2;
					if(jobmiss3_in){
						stt.normal.textColor = Color.yellow;
						jobtexture = jobtexture3;
					}
					if(jobmiss3_out){
						stt.normal.textColor = Color.green;
						jobtexture = jobtexture1;
					}
				    GUILayout.BeginHorizontal("Box");	
				    GUILayout.Label(jobtexture, GUILayout.Width(20), GUILayout.Height(20));
				    GUILayout.Label(jobtext, stt);
                    GUILayout.EndHorizontal();
				}
		    	GUI.EndGroup();
			}
		}
		// Blips are drawn last so they appear over the radar background.
		DrawBlipsForEnemies();
	}
	/// <summary>
	/// Places a blip at the object's bearing and distance from centerObject, rotated by its yaw so
	/// the radar turns with it. Objects beyond the radar radius are not drawn, and within 20 units
	/// the blip grows from 4 to 8 pixels.
	/// </summary>
	public virtual void  drawBlip (GameObject go,System.Object aTexture){
		Vector3 cpos = centerObject.position;
		Vector3 pos = go.transform.position;
	    int size=4;
        float distance = Vector3.Distance(cpos, pos);
		if(distance < 20){
			size = 8;
		}
		float deltaX = cpos.x - pos.x;
	    float deltaY = cpos.z - pos.z;
		// Bearing in degrees from the x/z offset, shifted by 270 and the centre's yaw to get a
		// screen angle; cos and sin then give pixel offsets from mapCenter.
		float angleMove = Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
		float blipX = distance*Mathf.Cos(angleMove * Mathf.Deg2Rad);
	    float blipY = distance*Mathf.Sin(angleMove * Mathf.Deg2Rad);
	    blipX*=mapScale;
	    blipY*=mapScale;
	    // Radius check in world units; for example, mapWidth 192 and mapScale 0.3 give 320.
	    if(distance <= mapWidth*0.5F/mapScale){
	    	GUI.DrawTexture(new Rect(mapCenter.x+blipX-2,mapCenter.y+blipY-2,size,size),(Texture)aTexture);
		}
	}
	/// <summary>
	/// Like drawBlip, but the distance is clamped to the radar radius so far targets stay pinned on
	/// the rim. The blip is a fixed 10-pixel square centred on its point.
	/// </summary>
	public virtual void  drawBlipMission (GameObject go,System.Object aTexture){
		Vector3 cpos = centerObject.position;
		Vector3 pos = go.transform.position;
		float distance = Vector3.Distance(cpos, pos);
		if(distance >= mapWidth*0.5F/mapScale){
			distance = mapWidth*0.5F/mapScale;
		}
		float deltaX = cpos.x - pos.x;
	    float deltaY = cpos.z - pos.z;
		float angleMove = Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
		float blipX = distance*Mathf.Cos(angleMove * Mathf.Deg2Rad);
	    float blipY = distance*Mathf.Sin(angleMove * Mathf.Deg2Rad);
	    blipX*=mapScale;
	    blipY*=mapScale;
	    GUI.DrawTexture(new Rect(mapCenter.x+blipX-5,mapCenter.y+blipY-5,10,10),(Texture)aTexture);
	}
	public virtual void  DrawBlipsForEnemies (){
		// Objects are looked up by tag on every GUI pass, so newly spawned or destroyed objects
		// show at once.
		var ems = GameObject.FindGameObjectsWithTag(enemyTag);
		string pointName;
		foreach (GameObject go in ems) drawBlip(go,blipEnemy);
		// Contender objects use the clamped mission style, so they stay visible at the rim.
		ems = GameObject.FindGameObjectsWithTag("Contender");
		foreach (GameObject go in ems) drawBlipMission(go,blipEnemy);
		if (missionStart){
			ems = GameObject.FindGameObjectsWithTag("Mission");
			foreach (GameObject go in ems){
				// Reuses the shared jobtexture field; each mission point starts with the pending
				// icon.
				jobtexture = jobtexture2;
				pointName = go.name;
				// Only these three exact object names are drawn; any other Mission-tagged object
				// is skipped.
				if (pointName == "Mission Point1"){
					if (jobmiss1_in){
						jobtexture = jobtexture3;
					}
					if (jobmiss1_out){
						jobtexture = jobtexture1;
					}
			    	drawBlipMission(go,jobtexture);
				} else if (pointName == "Mission Point2"){
					if (jobmiss2_in){
						jobtexture = jobtexture3;
					}
					if (jobmiss2_out){
						jobtexture = jobtexture1;
					}
			    	drawBlipMission(go,jobtexture);
				} else if (pointName == "Mission Point3"){
					if (jobmiss3_in){
						jobtexture = jobtexture3;
					}
					if (jobmiss3_out){
						jobtexture = jobtexture1;
					}
			    	drawBlipMission(go,jobtexture);
				}
			}
		}	
	}
	public virtual void  setMapLocation (){
		// The radar is square and sized from the current screen width; it is called from Start, so
		// the size is fixed then.
		mapWidth = (float)Screen.width*mapSizePercent/100;
		mapHeight = mapWidth;
		if(radarLocation==radarLocationValues.topLeft){
			mapCenter = new Vector2(mapWidth/2,mapHeight/2);
		}
		else if(radarLocation == radarLocationValues.topCenter){
			mapCenter = new Vector2(Screen.width/2,mapHeight/2);
		}
		else if(radarLocation == radarLocationValues.topRight){
			// Top right is the only preset inset 10 pixels from the screen edges.
			mapCenter = new Vector2(Screen.width-mapWidth/2-10,mapHeight/2+10);
		}
		else if(radarLocation == radarLocationValues.middleLeft){
			mapCenter = new Vector2(mapWidth/2,Screen.height/2);
		}
		else if(radarLocation == radarLocationValues.middleCenter){
			mapCenter = new Vector2(Screen.width/2,Screen.height/2);
		}
		else if(radarLocation == radarLocationValues.middleRight){
			mapCenter = new Vector2(Screen.width-mapWidth/2,Screen.height/2);
		}
		else if(radarLocation == radarLocationValues.bottomLeft){
			mapCenter = new Vector2(mapWidth/2,Screen.height-mapHeight/2);
		}
		else if(radarLocation == radarLocationValues.bottomCenter){
			mapCenter = new Vector2(Screen.width/2,Screen.height-mapHeight/2);
		}
		else if(radarLocation == radarLocationValues.bottomRight){
			mapCenter = new Vector2(Screen.width-mapWidth/2,Screen.height-mapHeight/2);
		}
		else if(radarLocation == radarLocationValues.custom){
			// Custom uses mapCenterCustom directly as the centre in screen pixels.
			mapCenter = mapCenterCustom;
		}
	}
	public virtual void  Main (){
	}
}
