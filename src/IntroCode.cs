/*
 * Runs the intro screen. Start looks up the shared MainProcessCode, so it must run before init or
 * process. init clears the previous scene, sets main state 2000, spawns the intro prefab, syncs
 * the sound buttons and starts music if none is playing. process is then polled to react to input.
 */
using UnityEngine;

[System.Serializable]
public class IntroCode : MonoBehaviour {
	
	[System.NonSerialized]
	public static MainProcessCode	mainProcessCode;
	[System.NonSerialized]
	public static GameObject		objectIntroBase;
	[System.NonSerialized]
	public static int				intro_count;
	
	// Use this for initialization
	public void Start () {
		mainProcessCode			= (MainProcessCode)GameObject.Find ("System/MainProcessCode" ).GetComponent(typeof(MainProcessCode));
	}
	
	/// <summary>
	/// Destroys everything else before spawning the intro prefab, so old scene objects never
	/// overlap the new base object.
	/// </summary>
	public void init () {
		mainProcessCode.destroyAll();
		
		MainProcessCode.main_state		= 2000;
		MainProcessCode.sub_state		= 0;
		MainProcessCode.wait_timer		= 0;
		
		objectIntroBase					= Instantiate( Resources.Load("Prefabs/prefabIntroBase", typeof( GameObject ) ) ) as GameObject;
		
		intro_count						= 0;
		
		setStatus();
		
		if( MainProcessCode.show_review ) {
			mainProcessCode.showReview( true );
		}
		
		if( !SoundCode.checkBGM() ) {
			SoundCode.playBGM( 0, true );
		}
	}
	
	/// <summary>
	/// Only a volume of exactly 1.0 shows the ON button, and any other value shows OFF.
	/// </summary>
	public void setStatus() {
		if( MainProcessCode.data_volume == 1.0f ) {
			objectIntroBase.transform.FindChild( "anim/base/INPUT_BUTTON_SOUND_ON" ).gameObject.SetActive( true );
			objectIntroBase.transform.FindChild( "anim/base/INPUT_BUTTON_SOUND_OFF" ).gameObject.SetActive( false );
		}
		else {
			objectIntroBase.transform.FindChild( "anim/base/INPUT_BUTTON_SOUND_ON" ).gameObject.SetActive( false );
			objectIntroBase.transform.FindChild( "anim/base/INPUT_BUTTON_SOUND_OFF" ).gameObject.SetActive( true );
		}
	}
	
	public void destroy() {
		Destroy( objectIntroBase );
		
		objectIntroBase	= null;
		
		Resources.UnloadAsset (objectIntroBase);
	}
	
	/// <summary>
	/// Each input code is checked separately, so more than one branch can run in a single call.
	/// </summary>
	public void process() {
		if( mainProcessCode.checkInput( 20000003 ) ) {
			SoundCode.playSE( 0, true );
			
			mainProcessCode.setChangeState( 3000, 0 );
		}
		
		if( mainProcessCode.checkInput( 20000000 ) ) {
			SoundCode.playSE( 0, true );
			
			mainProcessCode.reviewCall();
		}
		
		if( mainProcessCode.checkInput( 20000001 ) ) {
			// Volume 0 is applied to both music and effects and saved before the buttons are
			// refreshed.
			MainProcessCode.data_volume	= 0;
			
			SoundCode.setBGMVolume( MainProcessCode.data_volume );
			SoundCode.setSEVolume( MainProcessCode.data_volume );
			
			mainProcessCode.saveData();
			setStatus();
			SoundCode.playSE( 0, true );
		}
		
		if( mainProcessCode.checkInput( 20000002 ) ) {
			MainProcessCode.data_volume	= 1.0f;
			
			SoundCode.setBGMVolume( MainProcessCode.data_volume );
			SoundCode.setSEVolume( MainProcessCode.data_volume );
			
			mainProcessCode.saveData();
			setStatus();
			SoundCode.playSE( 0, true );
		}
		
		
		// The counter only goes up. The retention data is written only on the hundredth detection,
		// and the 101st and later detections do nothing.
		if( mainProcessCode.checkInput( 3000 ) ) {
			intro_count++;
			Debug.Log( intro_count );
			if( intro_count == 100 ) {
				SoundCode.playSE( 0, true );
				
				mainProcessCode.debugSetRetentionData();
				mainProcessCode.saveData();
			}
		}
	}
}
