/*
 * Fades the fog colour, the skybox blend, the sunlight and the ambient light as this object nears
 * and then passes the Spawner along z. It also triggers forest spawns and the teardown of the
 * cave_body it tracks. Each fade has its own progress value that grows with deltaTime times
 * playerModel.animSpeed and stops once it reaches 1. On the way in, from distance 50 down to 11,
 * the scene darkens and the sky blends toward the second texture; on the way out, at -30 and below
 * and only while the Spawner's biom is 1, the changes reverse. cave_body1 is filled in through
 * FindCaveBody, which cave_body calls from its Start.
 */
using UnityEngine;

[System.Serializable]
public class CaveAtmosphere : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public Texture SkyTexture1;
	public Texture SkyTexture2;
	public float blend = 0;
	/// <summary>
	/// Fog channels are stored as floats from 0 to 255 and cast to bytes every frame in Update.
	/// </summary>
	public float FogRed = 173f;
	public float FogGreen = 200f;
	public float FogBlue = 255f;
	public float tParam = 0.0f;
	public float t_Param = 0.0f;
	public float tParam1 = 0.0f;
	public float t_Param1 = 0.0f;
	public float tParam2 = 0.0f;
	public float t_Param2 = 0.0f;
	public Light SunLight;
	public main_cave_body main_cave_body;
	public cave_body cave_body1;
	public Player playerModel = null;
	public bool spawn_forest = true;
	public bool spawn_forest1 = true;
	// Use this for initialization
	public void Start () {
		playerPref = (Spawner)FindObjectOfType(typeof(Spawner));
		blend = 0;//_Blend
	}
	
	// Update is called once per frame
	public void Update () {
		// The distance is truncated to an int. A negative value means this object is now behind
		// the Spawner.
		distance = (int )(transform.position.z - playerPref.transform.position.z);
		// The fog colour is written every frame, so the last values left by ApplyFogIn or
		// ApplyFogOut stay in effect after their fades stop.
		RenderSettings.fogColor = new Color32( (byte)FogRed, (byte)FogGreen, (byte)FogBlue, 255 );
		if(distance <= 38 && tParam < 1.0f) ApplyFogIn();
		if(distance <= 50 && tParam1 < 1.0f){
		// At animSpeed 1 the blend reaches 1 after four seconds, because the progress grows by
		// 0.25 per second.
		tParam1 += Time.deltaTime * 0.25f * playerModel.animSpeed;
        blend = Mathf.Lerp(0.0f,1.0f,tParam1);
        }
        if(distance <= -30 && t_Param < 1.0f && playerPref.biom == 1) ApplyFogOut();
		if(distance <= -40 && t_Param1 < 1.0f && playerPref.biom == 1){
		t_Param1 += Time.deltaTime * 0.3f * playerModel.animSpeed;
        blend = Mathf.Lerp(1.0f,0.0f,t_Param1);
        }
        // Raises the sun from 0.2 back to 0.8; at animSpeed 1 this takes five seconds, at 0.2 per
        // second.
        if(distance <= -30 && t_Param2 < 1.0f && playerPref.biom == 1){
		t_Param2 += Time.deltaTime * 0.2f * playerModel.animSpeed;
        SunLight.intensity = Mathf.Lerp(0.2f,0.8f,t_Param2);
        RenderSettings.ambientIntensity = Mathf.Lerp(0.3f,1.2f,t_Param2);
        }
        
        // Dims the sun from 0.8 to 0.2 once the distance is 11 or less; at animSpeed 1 this takes
        // two seconds.
        if(distance <= 11 && tParam2 < 1.0f){
		tParam2 += Time.deltaTime * 0.5f * playerModel.animSpeed;
        SunLight.intensity = Mathf.Lerp(0.8f,0.2f,tParam2);
        RenderSettings.ambientIntensity = Mathf.Lerp(1.2f,0.3f,tParam2);
        }
        
        //cave
        RenderSettings.skybox.SetFloat( "_Blend", blend );
        // Tears down once cave_body1 is more than 29 units behind. Deactivate disables this
        // object, so Update stops running afterwards.
        if( cave_body1 != null && cave_body1.distance < -29 && playerPref.biom == 1) Deactivate();
        // Each flag lets its forest spawn happen at most once; Deactivate does not reset these
        // flags.
        if( cave_body1 != null && cave_body1.distance < 36 && playerPref.biom == 1 && spawn_forest == true){
        	cave_body1.SpawnForest();
        	spawn_forest = false;
        }
        if( cave_body1 != null && cave_body1.distance < 6 && playerPref.biom == 1 && spawn_forest1 == true){
        	cave_body1.SpawnForest1();
        	spawn_forest1 = false;
        }
        
        
		
	}
	/// <summary>
	/// Destroys the cave segment and resets the main cave first. It then restores the fog values
	/// and all six progress values, sets spawn_biom on the Spawner, and disables this object last.
	/// </summary>
	public void Deactivate(){
		cave_body1.destr();
		main_cave_body.reset();
		FogRed = 173f;
     	FogGreen = 200f;
     	FogBlue = 255f;
     	tParam = 0;
   		t_Param = 0;
   		tParam1 = 0;
   		t_Param1 = 0;
   		tParam2 = 0; 
   		t_Param2 = 0;
   		playerPref.spawn_biom = true;
		gameObject.SetActive(false);
	}
	
	public void FindCaveBody(){
	cave_body1 = (cave_body)FindObjectOfType(typeof(cave_body));
	}
	
	public void ApplyFogIn(){
		tParam += Time.deltaTime * 0.5f * playerModel.animSpeed;
        FogRed = Mathf.Lerp(173f, 0f,tParam);
        FogGreen = Mathf.Lerp(200f, 0f,tParam);
        FogBlue = Mathf.Lerp(255f,0f,tParam);
	}
	public void ApplyFogOut(){
		t_Param += Time.deltaTime * 0.3f * playerModel.animSpeed;
        FogRed = Mathf.Lerp(0f, 173f,t_Param);
        FogGreen = Mathf.Lerp(0f, 200f,t_Param);
        FogBlue = Mathf.Lerp(0f, 255f,t_Param);
	}
}
