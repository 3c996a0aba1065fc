using UnityEngine;

/// <summary>
/// Each method raises its static event with no null check. At least one handler must be subscribed
/// before the call, or a NullReferenceException is thrown.
/// </summary>
public class EventBroadcaster : MonoBehaviour {

	/// <summary>
	/// Every event shares this parameterless signature, so handlers receive no data about the
	/// event.
	/// </summary>
	public delegate void EventAction();

    /// <summary>
    /// Static events keep their subscribers alive across scenes. A destroyed subscriber must
    /// unsubscribe, or it is still invoked.
    /// </summary>
    public static event EventAction TouchDown_Click_Event;

	public static event EventAction Enemy_killed_Event;
	public static event EventAction Enemy_Bullet_HitPlayerEvent;
	public static event EventAction BulletHitEnemy_Event;
	public static event EventAction Headshot_Event;
	public static event EventAction Fire_Button_Click_Event;
	public static event EventAction Firing_Event;
	public static event EventAction SwapGun_Click_Event;
	public static event EventAction SwapGun_Event;
	public static event EventAction Reload_ButtonClickedEvent;
	public static event EventAction GunReload_Event;
	public static event EventAction AirStrikeButtonClicked_Event;
	public static event EventAction GameOver_Event;
	public static event EventAction GamePaused_Event;
	public static event EventAction GameResumed_Event;
	public static event EventAction LevelCompleted_Event;
	public static event EventAction HideButtonClicked_Event;
	public static event EventAction HealthPackButtonClicked_Event;
	public static event EventAction UpadteHealthPack_Event;
	public static event EventAction SniperViewButtonClicked_Event;
	public static event EventAction EnemyFiringStarted_Event;
	public static event EventAction GameTimeOver_Event;
	public static event EventAction Settings_Music_Button_Clicked_Event;
	public static event EventAction Popup_Event;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Invoked when the enemy starts firing
	public void EnemyFiringStarted(){
		EnemyFiringStarted_Event();
	}

	//Invoked when the air strike button is clicked
	public void AirStrike(){
		AirStrikeButtonClicked_Event();
	}

	//Invoked when the game is paused
	public void GamePaused(){
		GamePaused_Event();
	}

	//Invoked when the game is resumed from pause state
	public void GameResumed(){
		GameResumed_Event();
	}

	//Invoked when the gameover condition is satisfied
	public void GameOver(){
		GameOver_Event();
	}

	//Invoked when the reload button is clicked
	public void ReloadButtonClicked(){
		Reload_ButtonClickedEvent();
	}	

	//Invoked when the gun is reloaded
	public void GunReloadEvent(){
		GunReload_Event();
	}

	//Invoked when the level is completed
	public void LevelCompleted(){
		LevelCompleted_Event();
	}	

	//Invoked when enemy is killed by headshot
	public void HeadShot(){
		Headshot_Event();
	}

	//Invoked when bullet hits an enemy
	public void BulletHitEnemy(){
		BulletHitEnemy_Event();
	}

	//Invoked when the swap gun button is clicked
	public void SwapGunButtonClicked(){
		SwapGun_Click_Event();
	}

	//Invoked when the gun is swaped
	public void SwapGun(){
		SwapGun_Event();
	}

	//Invoked when the fire button is clicked
	public void FireButtonClicked(){
		Fire_Button_Click_Event();
	}

    //Invoked when gun is fired
    public void FiringEvent(){
    	Firing_Event();
    }
	//Invoked when enemy is killed
	public void EnemyKilled(){
		Enemy_killed_Event();
	}    

    public void ButtonPressed() {
        // Raises TouchDown_Click_Event; same null-handler rule as the other methods.
        TouchDown_Click_Event();
    }

    //Invoked when enemy's bullet hits the player
    public void EnemyBulletHitPlayer(){
    	Enemy_Bullet_HitPlayerEvent();
    }

    //Invoked when hide button is clicked
    public void HideButtonClicked(){
        HideButtonClicked_Event();
    }

    //Invoked when sniper view button is clicked
    public void SniperViewClicked(){
    	SniperViewButtonClicked_Event();
    }

    //Invoked when health pack button is clicked
    public void HealthPackButtonClicked(){
    	HealthPackButtonClicked_Event();
    }

    //Invoked when the health bar needs to be updated
    public void UpdateHealthBar(){
    	UpadteHealthPack_Event();
    }

    //Invoked when game time limit is completed
    public void GameTimeOver(){
    	GameTimeOver_Event();
    }

    //Invoked when settings music button is clicked
    public void SettingMusicButtonClicked(){
    	Settings_Music_Button_Clicked_Event();
    }

    public void PopupEvent() {
        // Raises Popup_Event; same null-handler rule as the other methods.
        Popup_Event();
    }


}
