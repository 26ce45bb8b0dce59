/*
 * Drives the main menu scene. On start it seeds default saved settings, then either plays the
 * splash and video intro or goes straight to level selection. After that it answers UI button
 * events that swap panels, step the saved music and sound levels, open links, and start ads or
 * scene loading. Panels are changed by toggling GameObjects, and other scripts are reached by
 * SendMessage: each click tells the main camera to play Click, and while the main menu tutorial
 * runs, tut_obj is told which step was reached.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class main_menu_1 : MonoBehaviour {

	public GameObject banner_go;

	public GameObject show_reward_panel;
	public GameObject ad_not_avail;
	ads_calling unity_ads_script;
	public GameObject tut_obj;
	public GameObject splash_image;
	/// <summary>
	/// Static so the level selection panel's script can read the mission picked here when that
	/// panel is enabled.
	/// </summary>
	public static int mission_no = 0;
	private int levels_unlocked = 1;
	public GameObject close_btn_vid;
	public GameObject Image_of_fade;
	public GameObject music_game_object;
	public Camera cam_obj;
	public GameObject Video_game_object;
	public GameObject loading_panel;
	public Image sound_image;
	public Image music_image;
	bool isMusicMute;
	bool isSoundMute;
	public GameObject level_selection_panel;
	public GameObject setting_menu_panel;
	public GameObject main_menu_panel;
	public GameObject Weapon_Selection;
	public GameObject rate_us_panel;
	public GameObject adv_panel;
	public GameObject store_penel;
	public GameObject nec_panel;
	 int level_no;
	GameObject ads_obj;
	public static bool once_splash;
	// Use this for initialization
	void Awake()
	{
		game_data.is_game_end = false;
		cam_obj.orthographic = true;
	}
	void Start () {
		 
		// Runs first so the music and sound values read further down already exist; on a first run
		// they read back as 0.5.
		set_player_prefs();
		// A missing progress key means a first run, so the video close button is hidden and one
		// level is recorded as unlocked.
		if(!PlayerPrefs.HasKey("levels_unlocked"))
		{
			close_btn_vid.SetActive(false);
			PlayerPrefs.SetInt("levels_unlocked",1);
		}
		else
			close_btn_vid.SetActive(true);


		if(!PlayerPrefs.HasKey("yes_no_rate_us"))
		{
			PlayerPrefs.SetInt("yes_no_rate_us" , 1);
		}

		PlayerPrefs.SetString("like_game","yes");

		levels_unlocked = PlayerPrefs.GetInt ("levels_unlocked");

		// When this flag is set, the player goes straight to level selection for the current
		// mission_no. The flag is cleared so a later load shows the normal menu.
		if(GameManager1.make_weapon_selection)
		{
			GameManager1.make_weapon_selection = false;
			main_menu_panel.SetActive(false);
			if(read_date.dev_release)
				show_ads();
			level_selection_panel.SetActive(true);
		}
		else
			adv_panel.SetActive(true);
		
		if(GameObject.FindGameObjectWithTag("ads_obj")!=null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		show_values[] show_val = FindObjectsOfType(typeof(show_values)) as show_values[];
		foreach(var val in show_val)
			val.show();

		sound_image.fillAmount = PlayerPrefs.GetFloat("sound_value");

		music_image.fillAmount = PlayerPrefs.GetFloat("music_value");


		// Outside a game session the splash is shown and splash_effect later switches to the
		// video; otherwise the main menu panel opens directly.
		if(!GameManager1.ingame)
		{
			StartCoroutine(splash_effect());
			splash_image.SetActive(true);
		}
		else
		{
			main_menu_panel.SetActive(true);
		}

		banner_go.SetActive(true);
	}


	/// <summary>
	/// After 1.5 seconds the overlay fades out, the splash is hidden and play_video takes over.
	/// Later, stop_video or video_close_btn brings the main menu back.
	/// </summary>
	IEnumerator splash_effect()
	{
		yield return new WaitForSeconds(1.5f);
		fade_out_call();
		splash_image.SetActive(false);
		play_video();

	}



	// Update is called once per frame
	void Update () {
	
	}

	public void play_btn_presssed()
	{
		main_menu_panel.SetActive(false);
		adv_panel.SetActive(true);
		Camera.main.SendMessage ("Click");
	}
	
	public void setting_btn_pressed()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		// The tutorial is only told anything while it runs and the saved step is 1. The other
		// handlers use the same test, each sending its own step message.
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("seetings_back");
		}
		main_menu_panel.SetActive(false);
		setting_menu_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}
	public void exit()
	{
		if(read_date.dev_release)
			show_ads();
		this.rate_us_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void rate_us_btn_pressed()
	{
		PlayerPrefs.SetInt("rate_us_pressed", 1);
		Application.OpenURL(links.rate_us_link);
		Camera.main.SendMessage("Click");
	}

	public void more_game_pressed()
	{
		Application.OpenURL(links.more_games_link);
		Camera.main.SendMessage("Click");
	}


	public void mission_btn_pressed(int mission_no1)
	{
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("level_one");
		}
		adv_panel.SetActive(false);
		// Set before the level selection panel is activated, because that panel reads mission_no
		// in its OnEnable.
		mission_no = mission_no1;
		level_selection_panel.SetActive(true);
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		Camera.main.SendMessage("Click");
	}
	public void back_of_mission_pressed()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		main_menu_panel.SetActive(true);
		adv_panel.SetActive(true);

		Camera.main.SendMessage("Click");
	}

	public void level_btn_pressed(int level_no_pressed)
	{
		// Hides the banner, records the level in GameManager.level_no, and hands over to the
		// loading panel, whose start_loading receives the scene name "1". Tutorial steps 1 and 3
		// each send their own completion message.
		banner_go.SetActive(false);
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("level_one_complete");
		}
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 3)
		{
			tut_obj.SendMessage("level_two_complete");
		}
		level_no = level_no_pressed;
		GameManager.level_no = level_no;
		level_selection_panel.SetActive(false);
		loading_panel.SetActive(true);
		loading_panel.SendMessage("start_loading", "1");
		adv_panel.SetActive(false);
		Camera.main.SendMessage("Click");
	}

	public void back_of_level_selection_pressed()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		adv_panel.SetActive(true);
		level_selection_panel.SetActive(false);
		Camera.main.SendMessage("Click");
	}

	/// <summary>
	/// Each click adds 0.1 to the saved music level and fills the bar to match. Once the value is
	/// no longer below 1.0 nothing changes, but the current value is still passed to GameManager1.
	/// From the default 0.5 it takes about five clicks to reach the top.
	/// </summary>
	public void music_clicked_plus(Image music_image)
	{
		float value = PlayerPrefs.GetFloat("music_value") ;
		if(value<1.0f)
		{
			value += 0.1f;
			music_image.fillAmount = value;
			PlayerPrefs.SetFloat("music_value",value);
		}
		GameManager1.music_volume = value;
	}

	/// <summary>
	/// Mirrors music_clicked_plus, lowering the value by 0.1 until it is no longer above 0.0.
	/// </summary>
	public void music_clicked_min(Image music_image)
	{
		float value = PlayerPrefs.GetFloat("music_value") ;
		if(value>0.0f)
		{
			value -= 0.1f;
			music_image.fillAmount = value;
			PlayerPrefs.SetFloat("music_value",value);
		}
		GameManager1.music_volume = value;
	}

	/// <summary>
	/// Uses the same stepping as the music controls, applied to the sound level and
	/// GameManager1.sound_volume.
	/// </summary>
	public void sound_clicked_plus(Image sound_image)
	{
		float value = PlayerPrefs.GetFloat("sound_value") ;
		if(value<1.0f)
		{
			value += 0.1f;
			sound_image.fillAmount = value;
			PlayerPrefs.SetFloat("sound_value",value);
		}
		GameManager1.sound_volume = value;
	}

	public void sound_clicked_min(Image sound_image)
	{
		float value = PlayerPrefs.GetFloat("sound_value") ;
		if(value>0.0f)
		{
			value -= 0.1f;
			sound_image.fillAmount = value;
			PlayerPrefs.SetFloat("sound_value",value);
		}
		GameManager1.sound_volume = value;
	}

	public void back_of_setting_pressed()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("store_tut");
		}
		setting_menu_panel.SetActive(false);
		main_menu_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	/// <summary>
	/// Does nothing when Start found no object tagged ads_obj.
	/// </summary>
	public void show_ads()
	{
		if(ads_obj!=null)
		 ads_obj.SendMessage("start_ad_dev");
	}

	public void open_more_games1()
	{
		Application.OpenURL(links.more_games_link1);
	}
	public void show_pop_up()
	{
		this.rate_us_panel.SetActive(true);
	}



	public void quit(){
		
		Application.Quit();
	}

	/// <summary>
	/// Quits at once only after the rate link has been used; until then the rate us panel is shown
	/// instead.
	/// </summary>
	public void exit_rate()
	{
		if(read_date.dev_release)
			show_ads();

		if(PlayerPrefs.GetInt("rate_us_pressed", 0) == 0)
		{
			show_pop_up();
		}
		else
		{
			Application.Quit();
		}

	}

	public void nec_back_tutorial()
	{
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("open_weapon");
		}
	}
	public void nec_open()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("in_app_back_bt");
		}
		// Opens the panel only when it is closed. If weapon selection is visible, it is told to
		// turn its weapon off first.
		if(!nec_panel.activeSelf)
		{
			if(Weapon_Selection.activeInHierarchy)
			{
				Weapon_Selection.SendMessage("off_the_weapon");
			}
			nec_panel.SetActive(true);
		}
	}
	 
	public void share_game()
	{
		// Looks up the Share component in the scene on every call.
		Share Script = FindObjectOfType(typeof(Share)) as Share;
		Script.share_game();
	}
	
	public void privacy()
	{
		Application.OpenURL(links.privacy_link);
	}
	public void remove_adds()
	{
		// Retries the tag lookup when Start found nothing, then sends buy_remove_ads if an object
		// exists.
		if(ads_obj == null)
		ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		if(ads_obj!=null)
			ads_obj.SendMessage("buy_remove_ads");
	}
	public void Fb_open()
	{
	}
	/// <summary>
	/// Writes a default for each setting only when its key is absent, so saved choices survive. It
	/// then refreshes every show_values display.
	/// </summary>
	void set_player_prefs()
	{
		if(!PlayerPrefs.HasKey("sen_value"))
		{
			PlayerPrefs.SetFloat("sen_value", 0.5f);
		}
		
		if(!PlayerPrefs.HasKey("music_value"))
		{
			PlayerPrefs.SetFloat("music_value" , 0.5f);
		}
		
		if(!PlayerPrefs.HasKey("sound_value"))
		{
			PlayerPrefs.SetFloat("sound_value" , 0.5f);
		}
		
		if(!PlayerPrefs.HasKey("Playing_first_time"))
		{
			PlayerPrefs.SetInt("Playing_first_time" , 1);
		}
		
		if(!PlayerPrefs.HasKey("total_coins"))
		{
			PlayerPrefs.SetInt("total_coins" , 10);
		}
		
		if(!PlayerPrefs.HasKey("air_strike_count"))
		{
			PlayerPrefs.SetInt("air_strike_count" , 1);
		}
		if(!PlayerPrefs.HasKey("medic_pack_count"))
		{
			PlayerPrefs.SetInt("medic_pack_count" , 1);
		}
		
		if(!PlayerPrefs.HasKey("tut_main_menu"))
		{
			PlayerPrefs.SetInt("tut_main_menu" , 0);
		}
		
		if(!PlayerPrefs.HasKey("tut"))
		{
			PlayerPrefs.SetInt("tut" , 0);
		}
		if(!PlayerPrefs.HasKey("rate_us_pressed"))
		{
			PlayerPrefs.SetInt("rate_us_pressed" , 0);
		}
		if(!PlayerPrefs.HasKey("game_is_running_first_time_or_not"))
		{
			PlayerPrefs.SetInt("game_is_running_first_time_or_not" , 1);
		}
		
		show_values[] show_val = FindObjectsOfType(typeof(show_values)) as show_values[];
		foreach(var val in show_val)
			val.show();
		
	}

	public void open_store_panel()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("store_back");
		}

		// Weapon selection is told to turn its weapon off only while it is active in the
		// hierarchy; back_of_store_panel sends the matching on message.
		if(Weapon_Selection.activeInHierarchy)
		{
			Weapon_Selection.SendMessage("off_the_weapon");
		}
		store_penel.SetActive(true);
	}

	public void back_of_store_panel()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("in_app_");
		}
		if(Weapon_Selection.activeInHierarchy)
		{
			Weapon_Selection.SendMessage("on_the_weapon");
		}
		store_penel.SetActive(false);
	}

	public void open_weapon_selection()
	{
		banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("upgrade_click");
		}
		main_menu_panel.SetActive(false);
		Weapon_Selection.SetActive(true);
	}

	public void back_of_weapon_selection_tut()
	{
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("mission_panel_open");
		}
	}

	public void video_close_btn()
	{
		Video_game_object.SetActive(false);
		main_menu_panel.SetActive(true);
	}
	/// <summary>
	/// Hides the menu and turns off the music object while the video plays; stop_video reverses all
	/// three.
	/// </summary>
	public void play_video()
	{
		fade_out_call();
		main_menu_panel.SetActive(false);
		Video_game_object.SetActive(true);
		music_game_object.SetActive(false);
	}

	public void stop_video()
	{
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu") == 1)
		{
			tut_obj.SendMessage("settings_tut");
		}
		fade_out_call();
		main_menu_panel.SetActive(true);
		Video_game_object.SetActive(false);
		music_game_object.SetActive(true);
	}
	/// <summary>
	/// Both fade methods activate the overlay before calling Fade on its component. Fading in takes
	/// 1.25 seconds and fading out takes 3.25 seconds.
	/// </summary>
	public void fade_in_call()
	{
		Image_of_fade.SetActive(true);
		Image_of_fade.GetComponent<Fade_Manager_F>().Fade(true, 1.25f);
	}

	public void fade_out_call()
	{
		Image_of_fade.SetActive(true);
		Image_of_fade.GetComponent<Fade_Manager_F>().Fade(false, 3.25f);
	}
	public void show_vid_ad()
	{
		unity_ads_script = FindObjectOfType(typeof(ads_calling)) as ads_calling;
		// When a reward ad is available, this GameObject is handed to the ad script. Otherwise the
		// not-available panel opens, and close_panel hides it.
		bool is_free_reward = unity_ads_script.is_reward_avail();
		if(is_free_reward)
		{
		   unity_ads_script.show_reward(this.gameObject);
		}
		else
		{
			ad_not_avail.SetActive(true);
		}
	}

	public void close_panel()
	{
		ad_not_avail.SetActive(false);
	}

	public void close_panel_reward_panel()
	{
		show_reward_panel.SetActive(false);
	}

	public void give_the_coins()
	{
		// Adds 75 to the saved coin total (10 becomes 85), shows the reward panel and refreshes
		// the coin displays.
		int coins = PlayerPrefs.GetInt("total_coins");
		coins += 75;
		PlayerPrefs.SetInt("total_coins",coins);
		show_reward_panel.SetActive(true);
		show_values[] show_val = FindObjectsOfType(typeof(show_values)) as show_values[];
		foreach(var val in show_val)
			val.show();
	}

}
