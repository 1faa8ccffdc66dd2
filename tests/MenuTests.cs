using UnityEngine;
using Xunit;

public class MenuTests
{
	// The main menu as the start builds it, on the given launch.
	static GameObject Menu(int launch)
	{
		H.Scene(1);
		// Stored one short because the menu's start increments it: Menu(5) leaves 5, the launch
		// that brings the rating dialog.
		PlayerPrefs.SetInt("rating_dialog", launch - 1);
		Program.Build(1);
		// Gives Buttons a known rest position; later asserts expect it back at (0, -1) once a
		// dialog closes.
		GameObject.Find("Buttons").At(0, -1);
		Host.Step();
		return GameObject.Find("MainMenu");
	}

	[Fact]
	public void Splash_drops_the_lollipops_in_turn_then_loads_the_menu()
	{
		H.Scene(0);
		Program.Build(0);
		Host.Run(1.45f);
		Assert.Equal(2, H.Position("Lolipop1").y, 2);
		Assert.Equal(1, H.Position("Lolipop2").y, 2);
		Assert.Equal(2.5, H.Position("Lolipop3").y, 2);
		// At 1.45 s the fourth lollipop is still falling, so only a range is checked; the menu
		// loads between 1.45 and 1.7 s.
		Assert.InRange(H.Position("Lolipop4").y, 1, 1.9);
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.25f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Menu_start_walks_the_rabbit_counts_the_launch_and_brings_the_rating_dialog_on_the_fifth()
	{
		Menu(5);
		Assert.Null(GameObject.Find("Btn_restore"));
		Assert.Equal(5, PlayerPrefs.GetInt("rating_dialog"));
		Assert.Equal(0, H.LastAd());
		// By 3.1 s Buttons are at (100, 100) with bgg on; by 4.2 s the rabbit stands at (5, -2.5)
		// with the dialog at x 0, then walks left.
		Host.Run(3.1f);
		H.Near(new Vector3(100, 100, 0), H.Position("Buttons"));
		GameObject bgg = GameObject.Find("bgg");
		Assert.True(bgg.GetComponent<Renderer>().enabled && bgg.GetComponent<BoxCollider>().enabled);
		Assert.True(GameManager.Instance.rateUsAppear);
		Host.Run(1.1f);
		H.Near(new Vector3(5, -2.5f, 0), H.Position("Rabbit"));
		Assert.Equal(0, H.Position("RatingDialog").x, 2);
		Host.Run(1);
		Assert.InRange(H.Position("Rabbit").x, -1.8, 0);
	}

	[Fact]
	public void Rating_dialog_stays_away_on_other_launches()
	{
		Menu(4);
		Host.Run(5);
		// Launch 4 raises the count to 4, not 5, so the dialog stays at x 20.
		Assert.Equal(20, H.Position("RatingDialog").x);
		H.Near(new Vector3(0, -1, 0), H.Position("Buttons"));
		Assert.False(GameManager.Instance.rateUsAppear);
	}

	[Fact]
	public void Menu_buttons_play_more_fun_store_and_restore()
	{
		GameObject menu = Menu(1);
		GameObject button = GameObject.Find("Btn_MoreFun").At(1, -2);
		menu.SendMessage("restore");
		Assert.Equal(1, Soomla.Store.SoomlaStore.restoreRequests);
		Assert.False(PlayerPrefs.HasKey("UnlockAll"));
		menu.SendMessage("MoreFun", button);
		H.Near(button.transform.position, H.Position("P2"));
		Assert.True(H.AnyPlaying("P1", "P2"));
		Host.Run(1.1f);
		Assert.Equal(ConsoliAds.Instance.moreFunUrl, Host.OpenedUrls[0]);
		menu.SendMessage("GotoStoreScene", button);
		Host.Run(1.1f);
		Assert.Equal(1, GameManager.Instance.sceneNo);
		Assert.Equal("Store_Scene", Application.loadedLevelName);
		// Play keeps level 1 for at least 0.9 s and reaches level 2 by 1.1 s.
		menu = Menu(1);
		menu.SendMessage("On_Play_Click", GameObject.Find("Btn_Play"));
		Host.Run(0.9f);
		Assert.Equal(1, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Back_key_opens_the_exit_dialog_its_buttons_quit_or_dismiss_it_and_rate_us_dismisses_the_rating_dialog()
	{
		GameObject menu = Menu(1);
		Host.platform = RuntimePlatform.Android;
		Host.keys.Add(KeyCode.Escape);
		Host.Step();
		Host.keys.Clear();
		// One Escape frame on Android moves Buttons away at once; the exit dialog reaches x 0
		// within 0.6 s.
		H.Near(new Vector3(100, 100, 0), H.Position("Buttons"));
		Host.Run(0.6f);
		Assert.Equal(0, H.Position("exitDialog").x, 2);
		menu.SendMessage("exitButtons", H.Obj("no"));
		Host.Run(1);
		Assert.Equal(20, H.Position("exitDialog").x, 2);
		Host.Run(0.2f);
		H.Near(new Vector3(0, -1, 0), H.Position("Buttons"));
		Assert.False(Host.QuitCalled);
		menu.SendMessage("exitButtons", H.Obj("yes"));
		Assert.True(Host.QuitCalled);
		// Menu clears the URL log again, so the rate-us link is entry 0.
		menu = Menu(5);
		Host.Run(4.2f);
		menu.SendMessage("rateUs");
		Assert.False(GameManager.Instance.rateUsAppear);
		Assert.Equal(ConsoliAds.Instance.rateUsUrl, Host.OpenedUrls[0]);
		Host.Run(1.1f);
		Assert.Equal(20, H.Position("RatingDialog").x, 2);
		H.Near(new Vector3(0, -1, 0), H.Position("Buttons"));
		Assert.False(GameObject.Find("bgg").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void Back_key_is_ignored_off_Android_and_while_the_rating_dialog_is_up()
	{
		Menu(1);
		// First pass on the platform Host.Reset leaves, second on Android with rateUsAppear set;
		// both keep the exit dialog at x 20.
		for (int i = 0; i < 2; i++)
		{
			Host.keys.Add(KeyCode.Escape);
			Host.Step();
			Host.keys.Clear();
			Host.Run(1);
			Assert.Equal(20, H.Position("exitDialog").x);
			Host.platform = RuntimePlatform.Android;
			GameManager.Instance.rateUsAppear = true;
		}
	}
}
