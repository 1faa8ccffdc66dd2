using UnityEngine;
using Xunit;

public class ShapeTests
{
	static GamePlayShape shapes;

	// Scene 4 with shape `count` (GamePlayShape's own static) from 0, rebuilt on every reload.
	static GamePlayShape Shapes()
	{
		H.Scene(4);
		// A disabled instance is used only to send GotoSelectionScene; after one step loadedLevel
		// is put back to 4 for the scene under test.
		GamePlayShape reset = H.Script<GamePlayShape>();
		reset.enabled = false;
		reset.SendMessage("GotoSelectionScene", null);
		Host.Step();
		Host.loadedLevel = 4;
		Host.BuildScene = level => shapes = Build();
		return shapes = Build();
	}

	static GamePlayShape Build()
	{
		H.Make(typeof(AudioSource), "htp", "BgSound", "ShowNameSound", "Wait1", "Wait2", "Wait3", "sm1", "sm2", "sm3",
			"SelectionDialogSound1", "SelectionDialogSound2", "playagain");
		H.Make(typeof(ParticleEmitter), "Fireworks", "FireworksForNight", "FireworkforSelection");
		H.Make(typeof(ParticleSystem), "StarsOnName", "StarsOnNameForNight", "CFX2_Splash_Drops");
		H.Make(null, "particalPoint", "SelectionPages");
		GamePlayShape g = H.Script<GamePlayShape>();
		g.shape = new GameObject[10];
		g.name = new GameObject[10];
		g.SoundsList = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// Shapes start parked at (9, 9) with buttons off and every face part inactive, so
			// tests can see the script move, enable and reveal them.
			g.shape[i] = H.Obj("shape" + i, typeof(tk2dButton)).At(9, 9);
			g.shape[i].GetComponent<tk2dButton>().enabled = false;
			foreach (string part in new[] { "eyes", "mouthSmall", "Tung", "smile", "sketch" }) H.Obj(part + i).Under(g.shape[i]).Off();
			g.name[i] = H.Obj("name" + i).At(0, -3);
			g.SoundsList[i] = H.Obj("sound" + i, typeof(AudioSource));
		}
		g.Myhand.AddComponent<tk2dSpriteAnimator>();
		g.MyparticalList = H.Make(typeof(ParticleSystem), "par0", "par1", "par2", "par3");
		g.SelectionPages = new[] { H.Obj("page") };
		g.backBtn.Off();
		g.NextBtn.Off();
		g.Lock.Off();
		g.GiftBoxMEssage.Off();
		g.p = new[] { H.Obj("p0") };
		g.S = H.Make(null, "S0", "S1", "S2", "S3");
		// AdsDialog and both children start inactive; the end of a round shows the dialog with one
		// child.
		H.Obj("ad0").Under(g.AdsDialog.Off()).Off();
		H.Obj("ad1").Under(g.AdsDialog).Off();
		g.PLock.Off().AddComponent<ParentLock>();
		return g;
	}

	[Fact]
	public void First_shape_is_shown_and_clicked_by_the_tutorial_hand_then_the_next_shape_loads()
	{
		GamePlayShape first = Shapes();
		Host.Step();
		Assert.True(H.Sounding("BgSound") && H.Sounding("htp"));
		Host.Run(7.6f);
		H.Near(Vector3.zero, first.shape[0].transform.position);
		H.Near(Vector3.zero, first.name[0].transform.position);
		H.Near(new Vector3(0, 0, -10), first.Mycamera.transform.localPosition);
		Assert.False(first.shape[0].GetComponent<tk2dButton>().enabled);
		Host.Run(3.6f);
		Assert.True(first.Myhand.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.True(H.Sounding("sound0"));
		Assert.True(GameObject.Find("Tung0") != null && GameObject.Find("sketch0") != null);
		Host.Run(0.3f);
		Assert.NotEqual(1, first.name[0].transform.localScale.x);
		Host.Run(3.5f);
		Assert.True(H.Playing("StarsOnName"));
		// About 20 s after start level 4 reloads, the first shape is destroyed and the hook has
		// built a new instance.
		Host.Run(5);
		Assert.Equal(4, Application.loadedLevel);
		Assert.True(first.shape[0] == null);
		Assert.NotSame(first, shapes);
	}

	[Fact]
	public void A_later_shape_centres_its_own_name_enables_its_button_and_reminds_when_idle()
	{
		Shapes();
		Host.Step();
		shapes.SendMessage("ShapeClickTouchDown");
		Host.Run(9);
		// The 9 s after the click cover the reload, so this is the new instance, on its second
		// shape.
		GamePlayShape second = shapes;
		Host.Run(6.6f);
		H.Near(new Vector3(0, 10, -10), second.Mycamera.transform.localPosition);
		H.Near(new Vector3(-4, 2.8f, 0), second.shape[1].transform.position);
		H.Near(Vector3.zero, second.name[1].transform.position);
		Assert.True(second.shape[1].GetComponent<tk2dButton>().enabled);
		Assert.False(H.Sounding("htp"));
		Host.Run(10);
		// Ten idle seconds with an enabled button bring one of the wait prompts.
		Assert.True(H.Sounding("Wait1") || H.Sounding("Wait2") || H.Sounding("Wait3"));
		second.SendMessage("ClickOnColorName");
		Assert.True(H.Sounding("sound1"));
		second.SendMessage("ShakeScene");
		Host.Step();
		Assert.NotEqual(Vector3.zero, second.transform.position);
		Host.Run(0.8f);
		H.Near(Vector3.zero, second.transform.position);
	}

	[Fact]
	public void A_round_of_ten_shapes_shows_the_selection_view_the_first_time_and_scene_7_the_second()
	{
		Shapes();
		for (int i = 0; i < 10; i++)
		{
			shapes.SendMessage("ShapeClickTouchDown");
			Host.Run(9);
		}
		// After ten rounds the camera pans to x 20.48 and the selection view's buttons and ads
		// dialog appear.
		Host.Run(1.5f);
		Assert.Equal(20.48f, shapes.Mycamera.transform.localPosition.x, 2);
		Assert.True(shapes.backBtn.activeSelf && shapes.NextBtn.activeSelf && shapes.Lock.activeSelf);
		Assert.True(shapes.GiftBoxMEssage.activeSelf && shapes.AdsDialog.activeSelf);
		Assert.True(GameObject.Find("ad0") != null || GameObject.Find("ad1") != null);
		shapes.SendMessage("closeADs");
		Assert.False(shapes.AdsDialog.activeSelf);
		shapes.SendMessage("PlayAgain");
		Host.Run(5.1f);
		// The second round stays on level 4 until its tenth shape, which loads level 7.
		for (int i = 0; i < 10; i++)
		{
			Assert.Equal(4, Application.loadedLevel);
			shapes.SendMessage("ShapeClickTouchDown");
			Host.Run(9);
		}
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void Next_game_play_follows_the_level3lock_flag()
	{
		Shapes().SendMessage("NextGamePlay");
		Host.Run(5.1f);
		Assert.Equal(2, Application.loadedLevel);
		Shapes().SendMessage("NextGamePlay");
		// Set after the message but before the 5.1 s run, so the key is read when the delayed load
		// happens: without it level 2 loads, with 0 level 5.
		PlayerPrefs.SetInt("level3lock", 0);
		Host.Run(5.1f);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void Parent_gate_opens_the_store_link_only_after_the_grown_up_passes()
	{
		GamePlayShape g = Shapes();
		g.AdsDialog.SetActive(true);
		g.SendMessage("callMoreFunkidsRhymes");
		Assert.False(g.AdsDialog.activeSelf);
		Assert.True(g.PLock.activeSelf);
		Assert.Equal("callMoreFunkidsRhymes", GameManager.Instance.callBack);
		Assert.Empty(Host.OpenedUrls);
		g.PLock.SendMessage("Gate_Passed");
		Assert.False(g.PLock.activeSelf);
		Assert.False(GameManager.Instance.ParentModeOn);
		Assert.Equal("", GameManager.Instance.callBack);
		GameManager.Instance.ParentModeOn = true;
		g.SendMessage("callMoreFunkidsRhymes");
		// With ParentModeOn false the link waits behind PLock; passing the gate opens it as entry
		// 0, and with ParentModeOn true the same call opens it at once as entry 1.
		Assert.Equal(Host.OpenedUrls[1], Host.OpenedUrls[0]);
	}
}
