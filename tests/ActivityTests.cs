/*
 * Drives the game's activity behaviours frame by frame with Host.Step and Host.Run, checking typed
 * text, alpha, positions, tags, sounds and shared GameManager.Instance flags after each stretch of
 * time. Timed asserts bracket each effect: a value is checked once while it is still in progress
 * and again after it must have finished. Story and Scrub can be called twice in one test to start
 * a second case midway, as the skip and scrubbing tests do.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActivityTests
{
	/// <summary>
	/// Five pages: narration clips sb1 to sb5, a first message "ab" and four messages "cd", plus a
	/// skip object. One Host.Step lets the story start, so the first letter is already typed when
	/// this returns.
	/// </summary>
	static AutoType Story(float letterPause = 0.05f)
	{
		H.Scene(1);
		H.Make(typeof(AudioSource), "storyBg", "sb1", "sb2", "sb3", "sb4", "sb5");
		// Only Image1 starts opaque and Image2 to Image6 begin at alpha 0, so a page change shows
		// up as the next image's alpha rising.
		for (int i = 1; i <= 6; i++) H.Obj("Image" + i, typeof(Image)).GetComponent<Image>().color = new Color(1, 1, 1, i == 1 ? 1 : 0);
		AutoType story = H.Obj("Story", typeof(Text)).AddComponent<AutoType>();
		story.letterPause = letterPause;
		story.message = "ab";
		story.message2 = story.message3 = story.message4 = story.message5 = "cd";
		story.skip = H.Obj("skip");
		Host.Step();
		return story;
	}

	static float Alpha(string image) { return GameObject.Find(image).GetComponent<Image>().color.a; }

	[Fact]
	public void Story_types_each_page_over_its_narration_then_crossfades_to_the_next_image()
	{
		AutoType story = Story();
		Text text = story.GetComponent<Text>();
		Assert.Equal("a", text.text);
		Assert.True(H.Sounding("sb1"));
		// While sb1 narrates, the storyBg music is held at 0.25 volume; it is asserted back at 1
		// once the page has finished.
		Assert.Equal(0.25f, GameObject.Find("storyBg").GetComponent<AudioSource>().volume);
		// 0.06 s passes the 0.05 s letterPause once, so exactly one more letter appears: "a"
		// becomes "ab".
		Host.Run(0.06f);
		Assert.Equal("ab", text.text);
		Host.Run(2.6f);
		Assert.Equal(1, GameObject.Find("storyBg").GetComponent<AudioSource>().volume);
		// The 0.01 to 0.99 range catches the crossfade while Image2 is still coming in.
		Assert.InRange(Alpha("Image2"), 0.01f, 0.99f);
		Host.Run(0.8f);
		// Up to 1.04 is accepted, allowing an alpha that lands slightly past 1 on its last step;
		// by now Image1 is gone and sb2 narrates page two.
		Assert.InRange(Alpha("Image2"), 1, 1.04f);
		Assert.True(Alpha("Image1") <= 0);
		Assert.True(H.Sounding("sb2"));
		Host.Run(1.5f);
		// Image2 holds at full alpha while page two plays instead of fading on.
		Assert.InRange(Alpha("Image2"), 1, 1.04f);
		Host.Run(10);
		// After the last page the story loads level 2.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Skip_stops_the_narration_and_moves_on_a_page_showing_skip_again_but_on_the_last()
	{
		// A 0.2 s letterPause and a longer second message make the timing visible; skipping page
		// one stops sb1 and hides skip until the next page starts.
		AutoType story = Story(0.2f);
		story.message2 = "cdef";
		story.onSkip();
		Assert.False(H.Sounding("sb1"));
		Assert.False(story.skip.activeSelf);
		Host.Run(2.85f);
		Assert.True(story.skip.activeSelf);
		Assert.True(H.Sounding("sb2"));
		Assert.False(H.Sounding("sb3"));
		// At 0.2 s per letter the four-letter page two shows only "cd" so far, so it is checked
		// mid-typing with skip already shown again.
		Assert.Equal("cd", story.GetComponent<Text>().text);
		story.letterPause = 0.05f;
		// Back at 0.05 s per letter, three skips each followed by 2.66 s take pages 2, 3 and 4 on
		// to page five, the last, where skip stays hidden.
		for (int page = 2; page < 5; page++)
		{
			story.onSkip();
			Host.Run(2.66f);
		}
		Assert.True(H.Sounding("sb5"));
		Assert.False(story.skip.activeSelf);
		story = Story(0.2f);
		// In a second story, 0.21 s lets one more letter type before the skip; after 2.85 s the
		// narration must be on page two, not sb3, so a skip made mid-page advances one page only.
		Host.Run(0.21f);
		story.onSkip();
		Host.Run(2.85f);
		Assert.False(H.Sounding("sb3"));
	}

	[Fact]
	public void The_jug_snaps_back_unless_dropped_on_the_feeder_where_it_pours_and_the_cap_goes_on()
	{
		// The feeder's collider sits at (0, -2), the cap at (6, -3) and the jug at (3, 3), with
		// the jug's milk child switched off.
		H.Scene(0);
		H.Obj("Feader", typeof(BoxCollider)).At(0, -2);
		H.Obj("milk_pouring", typeof(AudioSource));
		H.Obj("Mask").At(0, -5);
		H.Obj("Complection_par", typeof(ParticleSystem));
		GameObject cap = H.Obj("Feader_Cap", typeof(Jug_Drag)).At(6, -3);
		cap.tag = "feader_Cap";
		GameObject jug = H.Obj("Jug", typeof(tk2dSpriteAnimator), typeof(Jug_Drag)).At(3, 3);
		jug.tag = "Jug";
		H.Obj("milk").Under(jug).Off();
		string events = "";
		Jug_Drag drag = jug.GetComponent<Jug_Drag>();
		drag.ActionDownEvent += () => events += "down ";
		drag.ActionMoveEvent += () => events += "move ";
		drag.ActionUpEvent += () => events += "up";
		H.Press(3.2f, 3);
		// A press sets GameManager's touchDown and clears istouchUp; the release below reverses
		// both.
		Assert.True(GameManager.Instance.touchDown && !GameManager.Instance.istouchUp);
		H.Pointer(2.2f, 2);
		Host.Step();
		// The pointer moved by (-1, -1) from the press at (3.2, 3), so the jug keeps its grab
		// offset and sits at (2, 2).
		H.Near(new Vector3(2, 2, 0), jug.transform.position);
		H.Release();
		// Dropped away from the feeder, the jug snaps back to its start at (3, 3), and the three
		// drag events have each fired once, in order.
		H.Near(new Vector3(3, 3, 0), jug.transform.position);
		Assert.Equal("down move up", events);
		Assert.True(!GameManager.Instance.touchDown && GameManager.Instance.istouchUp);
		H.Press(3, 3);
		// This drag ends over the feeder: about a second after release the jug sits at the origin
		// with its animator playing, then the pour sound starts and the milk child shows.
		H.Pointer(0, -2);
		Host.Run(0.04f);
		H.Release();
		Host.Run(1.02f);
		H.Near(Vector3.zero, jug.transform.position);
		Assert.True(jug.GetComponent<tk2dSpriteAnimator>().Playing);
		Host.Run(0.52f);
		Assert.True(H.Sounding("milk_pouring"));
		Assert.True(jug.transform.GetChild(0).gameObject.activeSelf);
		Host.Run(2.52f);
		// When pouring ends the jug is parked at (100, 100) and Mask is destroyed; half a second
		// later the cap has slid to x = 1.
		H.Near(new Vector3(100, 100, 0), jug.transform.position);
		Assert.Null(GameObject.Find("Mask"));
		Host.Run(0.52f);
		Assert.Equal(1, cap.transform.position.x, 2);
		// The cap is then dragged from near (1, -3) to the feeder; about a second after release it
		// settles at the asserted position and the completion particles play.
		H.Press(1, -3);
		H.Pointer(0, -2);
		Host.Run(0.04f);
		H.Release();
		Host.Run(1.02f);
		H.Near(new Vector3(-1.83784f, -1.238385f, 0), cap.transform.position);
		Assert.True(H.Playing("Complection_par"));
	}

	/// <summary>
	/// Message target for the scrubber: Scrubbed is reached by the name set in actionName and
	/// records the object sent with it.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public GameObject done;

		void Scrubbed(GameObject scrubbed) { done = scrubbed; }
	}

	/// <summary>
	/// Builds two dirt objects tagged "1" at x = 3 and x = 6 with the given alpha, and a tool
	/// parked at (10, 10) touching neither; alphaValue 0.25 is the amount one scrub step changes
	/// alpha.
	/// </summary>
	static AlphaDecNew Scrub(float alpha)
	{
		H.Scene(0);
		for (int i = 1; i <= 2; i++)
		{
			GameObject dirt = H.Obj("Dirt" + i, typeof(tk2dSprite), typeof(BoxCollider), typeof(SpriteRenderer)).At(3 * i, 0);
			dirt.tag = "1";
			dirt.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
		}
		AlphaDecNew scrub = H.Script<AlphaDecNew>();
		scrub.numberOfObjects = 2;
		scrub.ObjectsNameInitial = "Dirt";
		scrub.toolRect = H.Obj("toolRect", typeof(BoxCollider)).At(10, 10);
		scrub.alphaValue = 0.25f;
		scrub.particlesOnAlphaDec = H.Obj("bubbles", typeof(ParticleSystem), typeof(Renderer));
		scrub.completionParticles = H.Obj("sparkles", typeof(ParticleSystem), typeof(Renderer));
		scrub.soundOnAlphaDec = H.Obj("scrubbing", typeof(AudioSource));
		scrub.completeionSound = H.Obj("clean", typeof(AudioSource));
		scrub.TargetObject = H.Obj("Target", typeof(Receiver));
		scrub.actionName = "Scrubbed";
		scrub.objSend = true;
		Host.Step();
		// istouchUp is cleared after the first step so the tool counts as held; one test sets it
		// back to true to act as a release.
		GameManager.Instance.istouchUp = false;
		return scrub;
	}

	[Fact]
	public void Scrubbing_fades_an_object_out_then_reports_it_done()
	{
		AlphaDecNew scrub = Scrub(1);
		scrub.isAlphaDec = true;
		GameObject dirt = GameObject.Find("Dirt1");
		// With the tool on Dirt1 at (3, 0), one step takes alpha from 1 to 0.75, tags it "2" as
		// started and starts the bubbles and the scrub sound.
		scrub.toolRect.At(3, 0);
		Host.Step();
		Assert.Equal(0.75f, dirt.GetComponent<tk2dSprite>().color.a, 3);
		Assert.Equal("2", dirt.tag);
		Assert.True(H.Playing("bubbles") && H.Sounding("scrubbing"));
		Assert.Equal(22, scrub.completionParticles.GetComponent<Renderer>().sortingOrder);
		// The remaining 0.75 goes in further 0.25 steps within 0.08 s; at zero the tag is "100",
		// the renderer is off, sparkles and the clean sound play at the dirt, and Receiver gets
		// the dirt object.
		Host.Run(0.08f);
		Assert.Equal("100", dirt.tag);
		Assert.False(dirt.GetComponent<Renderer>().enabled);
		Assert.True(H.Playing("sparkles") && H.Sounding("clean") && !H.Playing("bubbles"));
		H.Near(dirt.transform.position, scrub.completionParticles.transform.position);
		Assert.Same(dirt, scrub.TargetObject.GetComponent<Receiver>().done);
		scrub = Scrub(0);
		// Fading in from 0 goes 0.25, 0.5, 0.75, 1, so the first value past lastAlphaValue 0.9 is
		// 1 and Dirt2 finishes at full alpha.
		scrub.isAlphaInc = true;
		scrub.lastAlphaValue = 0.9f;
		scrub.toolRect.At(6, 0);
		Host.Run(0.1f);
		Assert.Equal("100", GameObject.Find("Dirt2").tag);
		Assert.Equal(1, GameObject.Find("Dirt2").GetComponent<tk2dSprite>().color.a, 3);
	}

	[Fact]
	public void Leaving_a_half_scrubbed_object_sets_it_back_and_releasing_stops_the_effects()
	{
		AlphaDecNew scrub = Scrub(1);
		scrub.isAlphaDec = true;
		scrub.toolRect.At(3, 0);
		Host.Step();
		// Touching Dirt1, then Dirt2, then nothing finishes neither, so both tags return to "1"
		// and the effects stop.
		scrub.toolRect.At(6, 0);
		Host.Step();
		scrub.toolRect.At(10, 10);
		Host.Step();
		Assert.Equal("1", GameObject.Find("Dirt1").tag);
		Assert.Equal("1", GameObject.Find("Dirt2").tag);
		Assert.False(H.Playing("bubbles") || H.Sounding("scrubbing"));
		scrub.toolRect.At(3, 0);
		Host.Step();
		// With istouchUp set, leaving Dirt1 stops the effects but keeps its started tag "2"
		// instead of resetting it.
		GameManager.Instance.istouchUp = true;
		scrub.toolRect.At(10, 10);
		Host.Step();
		Assert.Equal("2", GameObject.Find("Dirt1").tag);
		Assert.False(H.Playing("bubbles") || H.Sounding("scrubbing"));
	}

	[Fact]
	public void Tilt_moves_the_object_inside_its_range_and_drifts_it_back_from_outside()
	{
		H.Scene(0);
		// Horizontal tilt with an x range of -2 to 2 and speed 10: with acceleration x at 0.5, one
		// step moves x from 0 to 0.1.
		AccelerometerInput tilt = H.Script<AccelerometerInput>();
		tilt.isHorizontal = true;
		tilt.minX = -2;
		tilt.maxX = 2;
		tilt.speed = 10;
		Host.acceleration = new Vector3(0.5f, 0.1f, 0.2f);
		Host.Step();
		Assert.Equal(0.1f, tilt.transform.position.x, 4);
		// Placed at x = 3, outside maxX, a full second only brings it to 2.5, so it drifts back
		// rather than jumping to the bound; from x = -3 one step gives -2.99.
		tilt.gameObject.At(3, 0);
		Host.Run(1);
		Assert.Equal(2.5f, tilt.transform.position.x, 3);
		tilt.gameObject.At(-3, 6);
		Host.Step();
		Assert.Equal(-2.99f, tilt.transform.position.x, 3);
		// In vertical mode with maxY 5, one step leaves the object at (-2.99, 6, 0); inside the
		// range, one step from (0, 4) reaches y 4.1 with z at -0.2.
		tilt.isHorizontal = false;
		tilt.isVertical = true;
		tilt.maxY = 5;
		Host.Step();
		H.Near(new Vector3(-2.99f, 6, 0), tilt.transform.position);
		tilt.gameObject.At(0, 4);
		Host.Step();
		H.Near(new Vector3(0, 4.1f, -0.2f), tilt.transform.position);
	}

	[Fact]
	public void Ray_stamps_a_mask_copy_while_the_pointer_is_over_the_egg()
	{
		H.Scene(0);
		H.Obj("Egg", typeof(BoxCollider)).tag = "Egg";
		GameObject clown = H.Obj("Clown_Obj");
		// The mask becomes a prefab with a shine child, and the stamps are copies of it.
		GameObject mask = Host.MakePrefab(H.Obj("mask", typeof(Collider2D)));
		H.Obj("shine").Under(mask);
		H.Script<RayExample>().mask = mask;
		H.Pointer(0.3f, 0.2f);
		Host.Run(0.04f);
		// With the pointer at (0.3, 0.2) over the egg, Clown_Obj holds two children; the first
		// sits at the pointer with its shine hidden and its collider off.
		Assert.Equal(2, clown.transform.childCount);
		Transform stamp = clown.transform.GetChild(0);
		H.Near(new Vector3(0.3f, 0.2f, 0), stamp.position);
		Assert.False(stamp.GetChild(0).gameObject.activeSelf || stamp.GetComponent<Collider2D>().enabled);
		// Off the egg at (2, 0), no stamp is added.
		H.Pointer(2, 0);
		Host.Step();
		Assert.Equal(2, clown.transform.childCount);
	}

	[Fact]
	public void Arrow_pulses_dialog_hides_and_orientation_holds()
	{
		H.Scene(0);
		GameObject arrow = H.Obj("arrow", typeof(ArrowEffect));
		// The arrow's x scale is 0.98 at 0.22 s and back to 1 by 0.42 s.
		Host.Run(0.22f);
		Assert.Equal(0.98f, arrow.transform.localScale.x, 3);
		Host.Run(0.2f);
		Assert.Equal(1, arrow.transform.localScale.x, 3);
		// Either handler keeps the dialog active for at least 0.6 s and hides it by 0.72 s.
		foreach (string handler in new[] { "showVideo", "exitDialog" })
		{
			GameObject dialog = H.Obj("dialog", typeof(RewardedVideoDialog));
			dialog.SendMessage(handler);
			Host.Run(0.6f);
			Assert.True(dialog.activeSelf);
			Host.Run(0.12f);
			Assert.False(dialog.activeSelf);
		}
		// After Portrait is set from outside, one step puts Screen.orientation back to the
		// script's LandscapeLeft.
		H.Script<ScreenOrientationScript>().screenOrientation = ScreenOrientation.LandscapeLeft;
		Host.Step();
		Screen.orientation = ScreenOrientation.Portrait;
		Host.Step();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}
}
