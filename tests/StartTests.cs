// The start: the first launch of the main menu, as the example loads it.
using UnityEngine;
using Xunit;

/// <summary>
/// The first launch of the main menu writes the default values to PlayerPrefs, on a fresh install.
/// </summary>
public class StartTests
{
	[Fact]
	public void first_launch_writes_the_defaults()
	{
		Play.Launch();
		Play.Do("frames 1");
		Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_value"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sound_value"));
		Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("medic_pack_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.False(Play.Active("close_btn_vid"));
		// Game.Run returns a message when an argument can't be converted: a number passed for an
		// Image, an @name that matches no object, or an object passed for an Int32.
		Assert.Equal("can't pass 1 to music_clicked_plus (Image)", Game.Run("press menu music_clicked_plus 1"));
		Assert.Equal("can't pass @nosuchobject to music_clicked_plus (Image)", Game.Run("press menu music_clicked_plus @nosuchobject"));
		Assert.Equal("can't pass @menu to level_btn_pressed (Int32)", Game.Run("press menu level_btn_pressed @menu"));
		Assert.False(Play.Active("loading_panel"));
	}
}
