/*
 * Walks the egg scenes from 2 to 7 one test at a time, building the named objects each scene
 * script uses. Each test then sends the script's button messages with SendMessage and checks
 * sprites, colours, locks, stored GameManager values and the level loaded next. Premium choices
 * are expected to record GameManager.Instance.sceneNo and open the store, and the store sends the
 * player back to that scene. Boiling, Painting and Stickers switch off selection panels and next
 * buttons so the tests can see the scripts turn them on.
 */
using UnityEngine;
using Xunit;

public class EggTests
{
	/// <summary>
	/// Particle objects made in every scene; the burst after a choice is asserted on any one of
	/// them.
	/// </summary>
	static readonly string[] P = { "P1", "P2", "P3", "P4" };

	[Fact]
	public void Egg_selection_plays_a_burst_loads_dyeing_and_ducks_hop()
	{
		H.Scene(2);
		H.Make(typeof(ParticleSystem), P);
		GameObject duck = H.Obj("Duck", typeof(BoxCollider)).At(0, 1);
		H.Obj("child0").Under(duck);
		H.Obj("splash", typeof(ParticleSystem)).Under(duck);
		Egg_Selection selection = H.Script<Egg_Selection>();
		Host.Step();
		// Each scene expects a different ad value on start: 1 here, and 2 to 6 in the later
		// scenes.
		Assert.Equal(1, H.LastAd());
		// Duck_jump lifts the duck from y 1 to 1.5 at once, with its collider off and splash
		// playing; it lands by 0.26 s and its collider is back by 0.32 s.
		selection.SendMessage("Duck_jump", duck);
		Assert.True(H.Playing("splash"));
		Assert.False(duck.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1.5, duck.transform.position.y, 2);
		Host.Run(0.26f);
		Assert.Equal(1, duck.transform.position.y, 2);
		Host.Run(0.06f);
		Assert.True(duck.GetComponent<BoxCollider>().enabled);
		selection.SendMessage("Select_Egg");
		Assert.True(H.AnyPlaying(P));
		// About a second after the burst, Select_Egg loads level 3.
		Host.Run(1.02f);
		Assert.Equal(3, Application.loadedLevel);
	}

	/// <summary>
	/// The stick starts at y 5, and Btn_Next and Color_Selection start off.
	/// </summary>
	static Egg_Boiling Boiling()
	{
		H.Scene(3);
		H.Make(typeof(ParticleSystem), P);
		H.Obj("Stars", typeof(ParticleSystem));
		H.Obj("Stick").At(0, 5);
		Egg_Boiling boiling = H.Script<Egg_Boiling>();
		boiling.Btn_Next.Off();
		boiling.Egg.AddComponent<SpriteRenderer>();
		boiling.Color_Selection.Off();
		Host.Step();
		return boiling;
	}

	[Fact]
	public void Dyeing_dips_the_stick_then_tints_the_egg_with_the_picked_colour()
	{
		Egg_Boiling boiling = Boiling();
		Assert.Equal(2, H.LastAd());
		boiling.SendMessage("Btn_Color_Click");
		Assert.True(boiling.Color_Selection.activeSelf);
		// The colour panel opens at once and Btn_Color hides by 0.12 s.
		Host.Run(0.12f);
		Assert.False(boiling.Btn_Color.activeSelf);
		H.Pointer(1, 0);
		boiling.SendMessage("Select_Color", H.Button("3"));
		Assert.True(H.AnyPlaying(P));
		// After button "3" the panel closes by 0.22 s; by 2.32 s the stick is down at y 0 with the
		// egg still white, a second later the egg and EggColor turn this blue, and 2.1 s after
		// that the stick is back at 5 with Btn_Next and the stars shown.
		Host.Run(0.22f);
		Assert.False(boiling.Color_Selection.activeSelf);
		Host.Run(2.1f);
		Assert.Equal(0, H.Position("Stick").y, 2);
		Assert.Equal(Color.white, boiling.Egg.GetComponent<SpriteRenderer>().color);
		Host.Run(1);
		Color blue = new Color(0, 56 / 255f, 168 / 255f);
		Assert.Equal(blue, boiling.Egg.GetComponent<SpriteRenderer>().color);
		Assert.Equal(blue, GameManager.Instance.EggColor);
		Host.Run(2.1f);
		Assert.Equal(5, H.Position("Stick").y, 2);
		Assert.True(boiling.Btn_Next.activeSelf);
		Assert.True(H.Playing("Stars"));
		boiling.SendMessage("Close_ColorSelection");
		Assert.True(boiling.Btn_Color.activeSelf);
	}

	[Fact]
	public void A_dye_tag_outside_1_to_12_leaves_the_colour()
	{
		// 13 is out of range, so after the full 3.4 s dip the red set beforehand stays on both the
		// egg and EggColor.
		Egg_Boiling boiling = Boiling();
		Color red = new Color(1, 0, 0);
		boiling.Egg.GetComponent<SpriteRenderer>().color = red;
		boiling.SendMessage("Select_Color", H.Button("13"));
		Host.Run(3.4f);
		Assert.Equal(red, boiling.Egg.GetComponent<SpriteRenderer>().color);
		Assert.Equal(red, GameManager.Instance.EggColor);
	}

	/// <summary>
	/// White_Egg is scaled 2 by 3 with a Collider2D, and Mask is the brush at 0.2 scale; no step
	/// runs here, so tests can store flags before the script starts.
	/// </summary>
	static GamePlay_EggPainting Painting()
	{
		H.Scene(4);
		H.Obj("White_Egg", typeof(SpriteRenderer), typeof(Collider2D)).transform.localScale = new Vector3(2, 3, 1);
		H.Obj("Color_Egg", typeof(SpriteRenderer));
		H.Obj("Mask", typeof(Collider2D)).transform.localScale = new Vector3(0.2f, 0.2f, 1);
		H.Obj("screenshot", typeof(SpriteRenderer));
		GamePlay_EggPainting painting = H.Script<GamePlay_EggPainting>();
		painting.Pattern_Selection.Off();
		painting.Glitter_Selection.Off();
		painting.Btn_Next.Off();
		return painting;
	}

	[Fact]
	public void Painting_stamps_the_brush_on_the_egg_once_a_dialog_has_closed()
	{
		GamePlay_EggPainting painting = Painting();
		GameManager.Instance.EggColor = new Color(0, 1, 0);
		// With Unlock_Glitter stored as 0 the glitter lock hides, while the unset pattern flag
		// leaves its lock shown.
		PlayerPrefs.SetInt("Unlock_Glitter", 0);
		Host.Step();
		Assert.Equal(new Color(0, 1, 0), GameObject.Find("White_Egg").GetComponent<SpriteRenderer>().color);
		Assert.True(painting.Pattern_lock.activeSelf);
		Assert.False(painting.Glitter_lock.activeSelf);
		Assert.Equal(3, H.LastAd());
		// Before Close_Dialog, a press on the egg only parks Mask at (100, 100) and adds no
		// stroke.
		H.Press(0.5f, 0.5f);
		Host.Step();
		H.Near(new Vector3(100, 100, 0), H.Position("Mask"));
		Assert.Equal(0, painting.Clown_Obj.transform.childCount);
		H.Release();
		painting.SendMessage("Close_Dialog");
		H.Press(0.5f, 0.5f);
		Host.Step();
		// Once the dialog has closed, the brush follows the press and Clown_Obj holds two
		// children, the second a "Mask(Clone)" stroke at (0.5, 0.5) with its collider off;
		// releasing adds no more.
		H.Near(new Vector3(0.5f, 0.5f, 0), H.Position("Mask"));
		Assert.Equal(2, painting.Clown_Obj.transform.childCount);
		Transform stroke = painting.Clown_Obj.transform.GetChild(1);
		Assert.Equal("Mask(Clone)", stroke.name);
		Assert.False(stroke.GetComponent<Collider2D>().enabled);
		H.Near(new Vector3(0.5f, 0.5f, 0), stroke.position);
		H.Release();
		Host.Step();
		Assert.Equal(2, painting.Clown_Obj.transform.childCount);
	}

	[Fact]
	public void Patterns_and_glitter_dress_the_egg_and_premium_goes_to_the_store()
	{
		GamePlay_EggPainting painting = Painting();
		Host.Step();
		painting.SendMessage("Pattern_Selection_On");
		// Btn_Next shows as soon as the panel is asked for, and the panel itself is checked after
		// a step.
		Assert.True(painting.Btn_Next.activeSelf);
		Host.Step();
		Assert.True(painting.Pattern_Selection.activeSelf);
		painting.SendMessage("Select_Pattern", H.Button("3"));
		Assert.Equal("pattern/p3", H.Sprite(GameObject.Find("Color_Egg")));
		// The pattern panel closes by 0.12 s, the glitter panel below only by 0.22 s.
		Host.Run(0.12f);
		Assert.False(painting.Pattern_Selection.activeSelf);
		painting.SendMessage("Glitter_Selection_On");
		Host.Step();
		painting.SendMessage("Select_Glitter", H.Button("4"));
		Assert.Equal("glitter/g4", H.Sprite(GameObject.Find("Color_Egg")));
		Host.Run(0.22f);
		Assert.False(painting.Glitter_Selection.activeSelf);
		// Glitter 10 with no stored flag is premium: sceneNo records 4 and the store scene loads.
		painting.SendMessage("Select_Glitter", H.Button("10"));
		Host.Step();
		Assert.Equal(4, GameManager.Instance.sceneNo);
		Assert.Equal("Store_Scene", Application.loadedLevelName);
	}

	[Fact]
	public void A_premium_pick_goes_to_the_store_only_while_its_flag_is_not_stored_false()
	{
		GamePlay_EggPainting painting = Painting();
		// Stored as 0, Unlock_Patterns hides the lock, and pattern 12 is applied in place while
		// level 4 stays loaded.
		PlayerPrefs.SetInt("Unlock_Patterns", 0);
		Host.Step();
		Assert.False(painting.Pattern_lock.activeSelf);
		painting.SendMessage("Select_Pattern", H.Button("12"));
		Host.Step();
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("pattern/p12", H.Sprite(GameObject.Find("Color_Egg")));
	}

	[Fact]
	public void The_snapshot_becomes_the_shared_sprite_and_the_strokes_are_cleared()
	{
		GamePlay_EggPainting painting = Painting();
		// A stroke placed before the snapshot must survive one step after Glitter_Selection_On and
		// be gone the step after.
		H.Obj("Mask(Clone)").Under(painting.Clown_Obj);
		Host.Step();
		painting.SendMessage("Glitter_Selection_On");
		// imgName is set at once; the 640 by 960 snapshot is made on the next step and shared with
		// the screenshot renderer.
		Assert.Equal("GamePlay_EggPainting1", GameManager.Instance.imgName);
		Host.Step();
		Texture2D shot = GameManager.Instance.tempSprite.texture;
		Assert.Equal(new Rect(0, 0, 640, 960), GameManager.Instance.tempSprite.rect);
		Assert.Same(shot, GameObject.Find("screenshot").GetComponent<SpriteRenderer>().sprite.texture);
		Assert.Equal(1, painting.Clown_Obj.transform.childCount);
		Host.Step();
		Assert.Equal(0, painting.Clown_Obj.transform.childCount);
		Assert.Matches(@"/Assets/screenshots/screen_640x960_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.png$", GamePlay_EggPainting.ScreenShotName(640, 960));
		// TakeScreenShot follows Screen.width and gives a 320-wide texture, while the painting
		// script's snapshot below stays 640 wide even with the screen at 320.
		Screen.width = 320;
		TakeScreenShot taker = H.Script<TakeScreenShot>();
		Host.Step();
		taker.SendMessage("ScreenShot");
		Host.Step();
		Assert.Equal(320, GameManager.Instance.tempSprite.texture.width);
		Assert.Same(GameManager.Instance.tempSprite.texture, GameObject.Find("screenshot").GetComponent<SpriteRenderer>().sprite.texture);
		// With tempSprite cleared, leaving for the sticker scene must take a fresh snapshot before
		// level 5 loads.
		GameManager.Instance.tempSprite = null;
		painting.SendMessage("goto_GamePlay_StickerAndExpressions");
		Host.Step();
		Assert.Equal(640, GameManager.Instance.tempSprite.texture.width);
		Assert.Equal(5, Application.loadedLevel);
	}

	/// <summary>
	/// Scene 5 starts from a snapshot sprite in tempSprite, and the expression renderer starts
	/// disabled so the test can see a choice enable it.
	/// </summary>
	static GamePlay_StickerAndExpressions Stickers()
	{
		H.Scene(5);
		GameManager.Instance.tempSprite = Resources.Load<Sprite>("snapshot");
		H.Make(typeof(ParticleSystem), P);
		H.Obj("BackGround", typeof(SpriteRenderer));
		H.Obj("Spr_Expression", typeof(SpriteRenderer)).GetComponent<Renderer>().enabled = false;
		H.Obj("Clown_Obj");
		GamePlay_StickerAndExpressions stickers = H.Script<GamePlay_StickerAndExpressions>();
		stickers.Expression_Selection.Off();
		stickers.Btn_Next.Off();
		Host.Step();
		return stickers;
	}

	[Fact]
	public void Stickers_and_expressions_go_on_the_snapshot()
	{
		GamePlay_StickerAndExpressions stickers = Stickers();
		GameObject background = GameObject.Find("BackGround");
		Assert.Same(GameManager.Instance.tempSprite, background.GetComponent<SpriteRenderer>().sprite);
		// The background shows tempSprite itself, placed at (-3.2, -4.8).
		H.Near(new Vector3(-3.2f, -4.8f, 0), background.transform.position);
		Assert.True(stickers.Expression_lock.activeSelf && stickers.Sticker_lock.activeSelf);
		Assert.Equal(4, H.LastAd());
		stickers.SendMessage("Expression_Selection_On");
		Assert.True(stickers.Expression_Selection.activeSelf && stickers.Btn_Next.activeSelf);
		stickers.SendMessage("Set_Expression", H.Button("2"));
		GameObject face = GameObject.Find("Spr_Expression");
		Assert.Equal("Expressions/e2", H.Sprite(face));
		Assert.True(face.GetComponent<Renderer>().enabled);
		Assert.True(H.AnyPlaying(P));
		Host.Run(0.12f);
		Assert.False(stickers.Expression_Selection.activeSelf);
		// A sticker picked from under Sticker_Selection becomes a child of Clown_Obj with the s3
		// sprite, a Drag and its tk2dButton disabled.
		stickers.SendMessage("Set_Stickers", H.Button("3").Under(stickers.Sticker_Selection));
		Transform sticker = GameObject.Find("Clown_Obj").transform.GetChild(0);
		Assert.Equal("Stickers/s3", H.Sprite(sticker.gameObject));
		Assert.False(sticker.GetComponent<tk2dButton>().enabled);
		Assert.NotNull(sticker.GetComponent<Drag>());
		stickers.SendMessage("Goto_GamePlay_Set_Ribbon_Present_Background");
		Host.Step();
		// Leaving sets imgName and loads level 6; in a new scene, expression 10 is premium, so
		// sceneNo 5 is kept and the store, level 7, loads.
		Assert.Equal("GamePlay_StickerAndExpressions1", GameManager.Instance.imgName);
		Assert.Equal(6, Application.loadedLevel);
		Stickers().SendMessage("Set_Expression", H.Button("10"));
		Host.Step();
		Assert.Equal(5, GameManager.Instance.sceneNo);
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void A_sticker_follows_the_pointer_from_where_it_was_grabbed_and_stays_where_dropped()
	{
		GamePlay_StickerAndExpressions stickers = Stickers();
		stickers.SendMessage("Set_Stickers", H.Button("3").Under(stickers.Sticker_Selection).At(1, 1));
		Host.Run(0.12f);
		Transform sticker = GameObject.Find("Clown_Obj").transform.GetChild(0);
		H.Press(1.2f, 1.1f);
		H.Pointer(2.2f, 0.1f);
		Host.Step();
		// The pointer moved by (1, -1) after the press, and the sticker from the button at (1, 1)
		// moved by the same to (2, 0); it stays there after release.
		H.Near(new Vector3(2, 0, 0), sticker.position);
		H.Release();
		Host.Step();
		H.Near(new Vector3(2, 0, 0), sticker.position);
	}

	[Fact]
	public void Ribbons_presents_and_backgrounds_then_the_ending()
	{
		H.Scene(6);
		GameManager.Instance.tempSprite = Resources.Load<Sprite>("snapshot");
		H.Make(typeof(ParticleSystem), P);
		H.Make(typeof(SpriteRenderer), "BackGround", "Spr_Ribbon", "Change_backGround");
		H.Obj("Clown_Obj");
		H.Obj("Buttons");
		GameObject ending = H.Obj("Ending_Buttons");
		for (int i = 0; i < 4; i++) H.Obj("end" + i).Under(ending).Off();
		GamePlay_Set_Ribbon_Present_Background ribbons = H.Script<GamePlay_Set_Ribbon_Present_Background>();
		Host.Step();
		Assert.Same(GameManager.Instance.tempSprite, GameObject.Find("BackGround").GetComponent<SpriteRenderer>().sprite);
		Assert.True(ribbons.Ribbons_lock.activeSelf && ribbons.Present_lock.activeSelf && ribbons.BackGround_lock.activeSelf);
		Assert.Equal(5, H.LastAd());
		ribbons.SendMessage("Set_Ribbion", H.Button("2"));
		Assert.Equal("Ribbons/r2", H.Sprite(GameObject.Find("Spr_Ribbon")));
		// The present from a button at (2, 3) is placed at the origin with sorting order 10 and a
		// Drag.
		ribbons.SendMessage("Set_Present", H.Button("4").Under(ribbons.Present_Selection).At(2, 3));
		Transform present = GameObject.Find("Clown_Obj").transform.GetChild(0);
		Assert.Equal("Presents/p4", H.Sprite(present.gameObject));
		Assert.Equal(10, present.GetComponent<Renderer>().sortingOrder);
		Assert.NotNull(present.GetComponent<Drag>());
		H.Near(Vector3.zero, present.position);
		ribbons.SendMessage("Set_BackGround", H.Button("5"));
		Assert.Equal("BG/bg_5", H.Sprite(GameObject.Find("Change_backGround")));
		Host.Run(0.12f);
		Assert.False(ribbons.Present_Selection.activeSelf);
		// End_Game destroys Buttons and, of the four inactive ending children, shows index 2 but
		// not 3.
		ribbons.SendMessage("End_Game");
		Assert.Null(GameObject.Find("Buttons"));
		Assert.True(ending.transform.GetChild(2).gameObject.activeSelf);
		Assert.False(ending.transform.GetChild(3).gameObject.activeSelf);
		// Background 11 is premium: sceneNo 6 is kept and the store loads.
		ribbons.SendMessage("Set_BackGround", H.Button("11"));
		Host.Step();
		Assert.Equal(6, GameManager.Instance.sceneNo);
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void Store_pages_through_its_items_and_every_purchase_answers_unpaid()
	{
		H.Scene(7);
		// item_Number is static and outlives a scene, so it is reset before the store script is
		// added; eight pages are then hung under StoreItems.
		Store_Scene.item_Number = 0;
		Store_Scene store = H.Script<Store_Scene>();
		GameObject items = store.StoreItems;
		for (int i = 0; i < 8; i++) H.Obj("page" + i).Under(items);
		GameObject particles = H.Obj("Particals");
		for (int i = 0; i < 4; i++) H.Obj("par" + i, typeof(ParticleSystem)).Under(particles);
		Host.Step();
		Assert.Equal(6, H.LastAd());
		// Only page 0 shows at start, with Back hidden; seven Nexts reach page 7 and hide Next,
		// and one Back returns to page 6 with both buttons shown.
		Assert.True(items.transform.GetChild(0).gameObject.activeSelf && !items.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(store.Btn_Back.activeSelf);
		for (int i = 0; i < 7; i++) store.SendMessage("On_Btn_Next_Click");
		Assert.True(items.transform.GetChild(7).gameObject.activeSelf && !items.transform.GetChild(6).gameObject.activeSelf);
		Assert.False(store.Btn_Next.activeSelf);
		store.SendMessage("On_Btn_Back_Click");
		Assert.True(items.transform.GetChild(6).gameObject.activeSelf && store.Btn_Next.activeSelf && store.Btn_Back.activeSelf);
		// Buying item 2 from (1, 1) moves particle child 3 there while child 0 stays at the
		// origin; the purchase is expected to be refused for Unlock_Presents, so that key stays
		// unset.
		store.SendMessage("On_Purches_Item_Click", H.Button("2").At(1, 1));
		H.Near(new Vector3(1, 1, 0), particles.transform.GetChild(3).position);
		H.Near(Vector3.zero, particles.transform.GetChild(0).position);
		Assert.True(H.AnyPlaying("par1", "par2", "par3") && !H.Playing("par0"));
		Assert.Equal(new[] { "Unlock_Presents" }, Soomla.Store.StoreInventory.refused);
		Assert.False(PlayerPrefs.HasKey("Unlock_Presents"));
		// Goto_GamePlay returns to the scene stored in sceneNo, here level 5.
		GameManager.Instance.sceneNo = 5;
		store.SendMessage("Goto_GamePlay");
		Host.Step();
		Assert.Equal(5, Application.loadedLevel);
	}

	[Theory]
	[InlineData(typeof(Egg_Selection), "GotoMainMenu", 1)]
	[InlineData(typeof(Egg_Boiling), "goto_EggSelection", 2)]
	[InlineData(typeof(Egg_Boiling), "goto_EggPainting", 4)]
	[InlineData(typeof(GamePlay_EggPainting), "goto_EggBoiling", 3)]
	[InlineData(typeof(GamePlay_Set_Ribbon_Present_Background), "Replay", 2)]
	[InlineData(typeof(GamePlay_Set_Ribbon_Present_Background), "GotoHome", 1)]
	[InlineData(typeof(GamePlayShape), "GotoSelectionScene", 2)]
	public void Navigation_buttons_load_their_scene(System.Type script, string handler, int level)
	{
		H.Scene(0);
		MonoBehaviour behaviour = (MonoBehaviour)H.Obj("manager").AddComponent(script);
		// With the behaviour disabled, its Start and Update stay out of the frame, so only the
		// sent handler decides the loaded level.
		behaviour.enabled = false;
		behaviour.SendMessage(handler, behaviour.gameObject);
		Host.Step();
		Assert.Equal(level, Application.loadedLevel);
	}
}
