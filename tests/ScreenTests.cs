/*
 * Checks screen components by building small GameObject trees with the Scenes helpers, switching
 * them on and stepping the Host. The components covered are popups, the exit prompt, page buttons
 * and markers, the font size control, text fitting and menu rows, screen fitting per orientation,
 * timed effects, scrolling frames, the full-screen image and the intro movie. ScreenRecorder is
 * the target for popup actions, list item actions and font notifications, and each call it
 * receives is appended to one static list. recorder() clears that list, so calls() shows what
 * arrived since then, in order.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenRecorder : MonoBehaviour
{
	/// <summary>
	/// The list is static and shared by every recorder. Only recorder() clears it.
	/// </summary>
	public static ArrayList calls = new ArrayList();
	/// <summary>
	/// These methods are reached only by name: the action strings "ok" and "named" and the
	/// notification name BBUpdateFont match them.
	/// </summary>
	void ok() { calls.Add("ok"); }
	void named(string text) { calls.Add("named:" + text); }
	void BBUpdateFont() { calls.Add("font"); }
}

public class ScreenTests
{
	static GameObject recorder()
	{
		ScreenRecorder.calls.Clear();
		var go = obj("Recorder", null);
		go.AddComponent<ScreenRecorder>();
		Scenes.on(go);
		return go;
	}

	/// <summary>
	/// Joins the recorded calls with spaces, so two actions read "ok named:Anna".
	/// </summary>
	static string calls() { return string.Join(" ", ScreenRecorder.calls.ToArray()); }
	static GameObject obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0) { return Scenes.obj(name, parent, x, y, z); }
	static T make<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component { return obj(name, parent, x, y).AddComponent<T>(); }
	static TextMesh text(string name, GameObject parent, string content, float y = 0) { return Scenes.textMesh(obj(name, parent, 0, y), content, TextAnchor.MiddleLeft); }

	static BBAutoSizeText auto(GameObject parent, string name, float x, float y, int width, string content)
	{
		return Scenes.autoText(parent, name, x, y, width, content, TextAnchor.MiddleLeft);
	}

	static GameObject quad(string name, GameObject parent, float y = 0)
	{
		var go = obj(name, parent, 0, y);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static void mouse(Action<Vector2> input, float x, float y)
	{
		input(new Vector2(x, y));
		// Steps one frame after each input, so a press and a move are seen in separate frames.
		Host.step();
	}

	static void drag(float fromX, float toX, float toY)
	{
		// Presses at height 600 and releases at the target. A drag that does not move is a tap.
		mouse(Host.mouseDown, fromX, 600);
		mouse(Host.mouseMove, toX, toY);
		Host.mouseUp(new Vector2(toX, toY));
		Scenes.settle();
	}

	// a seeded roll: no achievement popup during creation
	static void hero()
	{
		// This seed gives a creation roll with no achievement popup.
		UnityEngine.Random.seed = 7;
		Play.createCharacter("Zed");
	}

	static void on(params GameObject[] roots)
	{
		foreach (var go in roots) Scenes.on(go);
		// All roots are switched on before the single step, so their first frame runs together.
		Host.step();
	}

	static bool hasPopup { get { return BBTouchController.instance.hasPopup; } }

	[Fact]
	public void popupsSendTheirActionOnceAndClose()
	{
		hero();
		var d = recorder();
		BBPopupController.instance.popupSingleButton("Hello there", "Okay", "ok", d, false);
		Scenes.settle();
		Play.tap("Okay");
		BBPopupController.instance.popupTextInput("Your name?", "Done", "named", d);
		Scenes.settle();
		// The backspace removes the "x", leaving "Anna".
		Play.type("Anx\bna");
		var at = Scenes.find("Done").Value;
		// Enter is typed while Done is still pressed, then the button is released. The recorded
		// calls show the name action arrived only once.
		mouse(Host.mouseDown, at.x, at.y);
		Host.type("\n");
		Host.mouseUp(at);
		Scenes.settle();
		Assert.Equal("ok named:Anna", calls());
		Assert.False(Play.shows("Your name?") || hasPopup);

		var go = obj("NoButtonPopup", null, 0, -4000);
		var p = go.AddComponent<BBNoButtonPopup>();
		p.windowFrame = Scenes.frame(go, "Frame", 300, 100);
		p.detailLabel = text("Detail", go, "").gameObject.AddComponent<BBMultiLineText>();
		p.popupCameraPrefab = BBPopupController.instance.popupWindowPrefab.GetComponent<BBMultiButtonPopupWindow>().popupCameraPrefab;
		Scenes.on(go);
		p.popupWithContent("Saved");
		// The popup is still showing after 2.5 seconds and gone after 3.5. Its object is
		// destroyed, which Unity's == null reports as null.
		Host.runSeconds(2.5f);
		Assert.True(Play.shows("Saved") && hasPopup);
		Host.runSeconds(1);
		Assert.False(Play.shows("Saved") || hasPopup);
		Assert.True(go == null);
	}

	[Fact]
	public void exitPromptCancelsOrQuitsAndAutosaves()
	{
		hero();
		Play.tap("[exitTab]");
		Play.tap("Keep reading");
		Assert.False(Host.quitCalled || Play.shows("Leave the game?"));
		// The autosave file is deleted, so the name read after Quit comes from a save written on
		// quitting.
		File.Delete(BBSystemHelper.documentsDirectory() + BBConstants.BBSAVEGAMES_PREFIX + BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2);
		Play.tap("[exitTab]");
		Play.tap("Quit");
		Assert.True(Host.quitCalled);
		Assert.Equal("Zed", new BBSavedGame(BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2).savedCharacter().name());
	}

	[Fact]
	public void pageButtonsToggleAndEdgesFlipPages()
	{
		hero();
		// A tap in the middle shows both button bars, and a second tap hides them.
		drag(512, 512, 600);
		Assert.True(Play.shows("[topButtonBar]") && Play.shows("[bottomButtonBar]"));
		drag(512, 512, 600);
		Assert.False(Play.shows("[topButtonBar]") || Play.shows("[bottomButtonBar]"));
		// a swipe that goes on after a popup opened leaves them hidden
		mouse(Host.mouseDown, 512, 600);
		BBPopupController.instance.popupSingleButton("Wait", "Okay", "ok", recorder(), false);
		mouse(Host.mouseMove, 512, 700);
		Host.mouseUp(new Vector2(512, 700));
		Scenes.settle();
		Assert.False(Play.shows("[topButtonBar]"));
		Play.tap("Okay");

		var markers = Scenes.page.pageMarkers;
		Assert.Equal(1, markers.markerIndex);
		// Taps near the right and left edges move one marker each way. A 120-unit swipe left goes
		// forward and a 120-unit swipe right goes back.
		drag(1000, 1000, 600);
		Assert.Equal(2, markers.markerIndex);
		drag(20, 20, 600);
		Assert.Equal(1, markers.markerIndex);
		drag(600, 480, 600);
		Assert.Equal(2, markers.markerIndex);
		drag(400, 520, 600);
		Assert.Equal(1, markers.markerIndex);
	}

	[Fact]
	public void fontSizeStepsWithinBoundsIsStoredAndPosted()
	{
		Play.start();
		PlayerPrefs.SetFloat("BBFontSize", 14);
		BBNotificationServer.instance.addObserver(recorder(), "BBUpdateFont");
		var c = make<BBFontSizeControl>("FontSize", null, 0, -3000);
		c.sizeLabel = auto(c.gameObject, "Size", 0, 0, 40, "");
		c.nameLabel = auto(c.gameObject, "Name", -100, 0, 100, "Text size");
		on(c.gameObject);
		Assert.Equal("14", c.sizeLabel.theMesh.text);
		c.plusSize();
		// Two presses from 14 reach only 15, so 15 is the upper bound.
		c.plusSize();
		Assert.Equal(15f, PlayerPrefs.GetFloat("BBFontSize"));
		// Ten presses take 15 down to 5. The eleventh is held at the bound.
		for (int i = 0; i < 11; i++) c.minusSize();
		Assert.Equal(5f, PlayerPrefs.GetFloat("BBFontSize"));
		Assert.Equal("5", c.sizeLabel.theMesh.text);
		// 13 notifications, one per press, including the presses held at a bound.
		Assert.Equal(13, ScreenRecorder.calls.Count);
	}

	[Fact]
	public void textComponentsFitWrapAndLayOut()
	{
		Play.start();
		var root = obj("Texts", null, 0, -3000);
		var fit = auto(root, "Fit", 0, 0, 100, "");
		fit.transform.localScale = Vector3.one * 3;
		var wrapped = text("Wrap", root, "");
		var wrap = wrapped.gameObject.AddComponent<BBMultiLineText>();
		wrap.width = 100;
		var local = auto(root, "Local", 0, 0, 400, "");
		local.gameObject.AddComponent<BBLocalizedTextMesh>().key = "desktop exit prompt";
		var config = text("Config", root, "");
		config.transform.localScale = Vector3.one * 3;
		var ct = config.gameObject.AddComponent<BBConfigTextMesh>();
		ct.configKey = "desktop exit confirm";
		ct.maxWidth = 50;
		var tiny = text("Tiny", root, "");
		var tt = tiny.gameObject.AddComponent<BBConfigTextMesh>();
		tt.configKey = "desktop exit confirm";
		tt.maxWidth = 10;
		on(root);
		fit.setContent("Hello");
		// At scale 3 the text is fitted to between 96 and 100 of its 100-unit width.
		Assert.InRange(fit.textWidth(), 96f, 100f);
		wrap.setContent("one two three four five six");
		Assert.Equal("one two\nthree four\nfive six", wrapped.text);
		wrap.setContent("tiny Supercalifragilistic a b c d");
		// A word wider than the wrap width goes on a line of its own rather than being split.
		Assert.Equal("tiny\nSupercalifragilistic\na b c d", wrapped.text);
		fit.gameObject.SendMessage("setContentScale", 1.2f);
		Assert.Equal(1.2f, fit.transform.localScale.x, 3);
		Assert.Equal("Leave the game?", local.theMesh.text);
		Assert.Equal("Quit", config.text);
		// The config text starting at scale 3 is scaled to 1.5 under a maxWidth of 50. The one
		// starting at 1 is scaled to 0.5 under a maxWidth of 10.
		Assert.Equal(1.5f, config.transform.localScale.x, 3);
		Assert.Equal(0.5f, tiny.transform.localScale.x, 3);

		var row = obj("Row", null);
		var h = row.AddComponent<BBMenuHeaderLayoutController>();
		h.labelMesh = text("Label", row, "Settings");
		h.leftHand = Scenes.sprite(row, "headerLeft", 0, 0, 40, 20);
		h.rightHand = Scenes.sprite(row, "headerRight", 0, 0, 400, 20);
		var n = row.AddComponent<BBMenuNoteLayoutController>();
		n.labelMesh = text("Note", row, "Line one\nLine two", -100);
		var b = row.AddComponent<BBMenuButtonLayoutController>();
		b.label = auto(row, "ButtonLabel", 0, -200, 200, "Sound").gameObject;
		b.toggleSwitch = Scenes.sprite(row, "switch", 50, -200, 40, 20).gameObject;
		var item = row.AddComponent<BBListItemButton>();
		item.button = Scenes.sprite(row, "listButton", 0, 0, 30, 30);
		item.buttonLabel = auto(row, "ItemLabel", -50, -300, 200, "");
		on(row);
		h.layoutSubviews();
		n.layoutSubviews();
		Assert.Equal(-140f, h.leftHand.transform.localPosition.x, 3);
		// -160+200+10+76.8+10 = 136.8, and its right bound then lands at 160.
		Assert.Equal(-160 + 200 + 10 + 8 * 8 * 1.2f + 10, h.rightHand.transform.localPosition.x, 3);
		Assert.Equal(160f, h.rightHand.sprite.renderer.bounds.max.x, 2);
		Assert.Equal(42f, n.buttonHeight, 3);
		Assert.Equal(new Vector3(150, -200, -1), b.toggleSwitch.transform.position);
		item.setButtonLabel("Section 3");
		// -50+72+15+2 = 39.
		Assert.Equal(-50 + 72 + 15 + 2, item.button.transform.position.x, 3);
		item.setButtonDelegate(recorder());
		item.setButtonAction("named");
		item.setButtonKey("Section 3");
		// The item sends its action to its delegate with its key as the argument.
		item.notifyDelegate();
		Assert.Equal("named:Section 3", calls());
	}

	[Fact]
	public void screenFittingFollowsOrientationAndAspect()
	{
		try {
			fitting(1024, 768);
			fitting(1280, 720);
			fitting(576, 1024);
		} finally {
			Host.setScreenSize(1024, 768);
		}
	}

	static void fitting(int w, int h)
	{
		// Landscape counts as wide above an aspect of 1.65: 1280x720 (1.78) is wide and 1024x768
		// (1.33) is not.
		bool portrait = h > w, wide = !portrait && w / (float)h > 1.65f;
		Host.setScreenSize(w, h);
		Play.start();
		var cam = Scenes.page.mainCamera;
		var root = obj("Fitting", null);
		var adp = make<BBAspectDependentPositioner>("Positioner", root, 10, 10);
		adp.portraitOffset = new Vector2(0, -50);
		adp.landscapeOffset = new Vector2(0, 50);
		adp.landscapeWideOffset = new Vector2(70, 0);
		var fit = make<BBFitToScreen>("FitToScreen", root);
		fit.transform.localScale = new Vector3(4, 3, 1);
		var edger = Scenes.sprite(root, "cornerTab", 0, 0, 20, 20).gameObject.AddComponent<BBGUIEdger>();
		edger.rightEdge = edger.topEdge = true;
		edger.offset = new Vector3(-20, -10, 0);
		var rez = make<BBMultiRezSizer>("Rez", root);
		var stats = text("Stats", root, "10");
		stats.gameObject.AddComponent<BBOrientationColor>();
		var dims = make<BBOrientationDimentions>("Dims", root);
		dims.portraitScale = new Vector3(2, 2, 2);
		var hid = Scenes.sprite(root, "hidden", 0, 0, 10, 10);
		var hider = hid.gameObject.AddComponent<BBOrientationHider>();
		hider.hideInPortrait = true;
		hider.aspectMax = 1.5f;
		var pm = make<BBPageMarkerController>("Markers", root);
		pm.markerPrefab = Scenes.page.pageMarkers.markerPrefab;
		pm.markerSpacing = 250;
		on(root);

		// The positioner's (10, 10) plus the offset for its case: wide (70, 0) gives (80, 10),
		// landscape (0, 50) gives (10, 60), and portrait (0, -50) gives (10, -40).
		Assert.Equal(new Vector3(wide ? 80 : 10, portrait ? -40 : wide ? 10 : 60, 0), adp.transform.position);
		// The 4:3 object is scaled by the smaller of the two ratios, so 1280x720 gives min(320,
		// 240) = 240 and a scale of (960, 720).
		var f = Math.Min(w / 4f, h / 3f);
		Assert.Equal(new Vector3(4 * f, 3 * f, 1), fit.transform.localScale);
		// The top-right corner less the offset: at 1024x768 that is (492, 374).
		Assert.Equal(new Vector3(w / 2f - 20, h / 2f - 10, 0), edger.transform.localPosition);
		Assert.Equal(w * (portrait ? 2 : 1), rez.transform.localScale.x, 3);
		var c = portrait ? Color.white : new Color(0.2f, 0.15f, 0.1f);
		Assert.Equal(c, stats.font.material.color);
		Assert.Equal(portrait ? new Vector3(2, 2, 2) : Vector3.one, dims.transform.localScale);
		Assert.Equal(!portrait && !wide, hid.sprite.renderer.enabled);
		// Five markers 250 apart need 1250 units. A narrower screen spreads them over w - 10 in
		// four gaps, so 1024 gives 253.5, and the fifth marker sits two gaps from the middle.
		var spacing = 250 * 5 > w ? (w - 10) / 4f : 250;
		BBPageMarker[] marks = pm.GetComponentsInChildren<BBPageMarker>();
		Assert.Equal(2 * spacing, marks[4].transform.localPosition.x, 3);
		Assert.Equal(7f, marks[4].transform.localScale.x, 3);

		var at = cam.transform.position;
		var adjuster = cam.gameObject.AddComponent<BBCameraAdjuster>();
		adjuster.baseHeight = 800;
		adjuster.portraitCameraOffset = new Vector2(0, 40);
		adjuster.landscapeCameraOffset = new Vector2(40, 0);
		adjuster.landscapeWideOffset = new Vector2(80, 0);
		var other = Scenes.makeCamera(obj("OtherCamera", null, 0, 0, -100), 0, false);
		other.gameObject.AddComponent<BBCameraAspectFixer>();
		on(other.gameObject);
		// baseHeight 800 gives size 400 in portrait. Landscape scales it by h/w, so 1024x768 gives
		// 300.
		Assert.Equal(portrait ? 400 : 400f * h / w, cam.orthographicSize, 3);
		Assert.Equal(at + new Vector3(portrait ? 0 : wide ? 80 : 40, portrait ? 40 : 0, 0), cam.transform.position);
		// Landscape gives half the pixel height. Portrait 576x1024 gives 384 × (1 + (0.75 −
		// 0.5625) × 0.8) = 441.6.
		Assert.Equal(portrait ? 384 * (1 + (0.75f - w / (float)h) * 0.8f) : h / 2f, other.orthographicSize, 3);
		// the adjusted camera shows 2 * size world units in h pixels
		var refit = make<BBFitToScreen>("Refit", root);
		refit.transform.localScale = new Vector3(4, 3, 1);
		on(refit.gameObject);
		// Refitting under the adjusted camera scales the first fit by 2 × size / h. At 1024x768
		// with size 300, that factor is 600/768.
		f *= 2 * cam.orthographicSize / h;
		Assert.Equal(new Vector3(4 * f, 3 * f, 1), refit.transform.localScale);
	}

	[Fact]
	public void timedEffectsReachTheirEnd()
	{
		Play.start();
		var root = obj("Effects", null, 0, -3000);
		var fade = quad("Fade", root);
		var f = fade.AddComponent<BBFade>();
		f.fadeOnStart = true;
		f.startColor = Color.red;
		f.endColor = Color.blue;
		f.destroyAfterFade = false;
		var welcome = text("FadeIn", root, "Welcome");
		welcome.gameObject.AddComponent<BBFadeIn>();
		var fader = quad("Fader", root).AddComponent<BBFader>();
		var cursor = quad("Cursor", root);
		cursor.AddComponent<BBBlinkingCursor>();
		var dice = quad("Dice", root);
		dice.AddComponent<BBDynamicTexture>();
		var fps = make<BBFps>("Fps", root);
		fps.textMesh = text("FpsText", root, "");
		var menuCamera = obj("MenuCamera", null, 0, -3000, -100);
		menuCamera.tag = "MenuCamera";
		Scenes.makeCamera(menuCamera, 5, false);
		var mark = Scenes.sprite(null, "bookmark", 0, 0, 20, 60);
		var anim = mark.gameObject.AddComponent<BBBookmarkAnimator>();
		anim.endPosition = new Vector3(100, -300, 0);
		on(root, menuCamera, mark.gameObject);
		// The fade-in text starts transparent and the cursor starts hidden. The cursor shows after
		// 0.25 seconds.
		Assert.Equal(0f, welcome.font.material.color.a);
		Assert.False(cursor.renderer.enabled);
		Host.runSeconds(0.25f);
		Assert.True(cursor.renderer.enabled);
		fader.startFadeIn(false);
		// Three seconds take every effect to its end colour.
		Host.runSeconds(3);
		Assert.Equal(Color.blue, fade.renderer.material.color);
		Assert.Equal(1f, welcome.font.material.color.a);
		Assert.Equal(0f, fader.renderer.material.color.a);
		// The fps text is "x:" followed by 1 / frameTime with two decimals.
		Assert.Equal("x:" + (1 / Host.frameTime).ToString("f2"), fps.textMesh.text);
		var texture = (Texture2D)dice.renderer.material.mainTexture;
		Assert.Equal(Color.blue, texture.GetPixel(0, 1));
		Assert.Equal(Color.red, texture.GetPixel(1, 0));
		Host.step();
		// The next frame keeps the same texture object rather than making a new one.
		Assert.Same(texture, dice.renderer.material.mainTexture);
		// The bookmark ends at its end position shifted by (-512, 384) in local space, and its
		// sprite is then destroyed.
		Assert.Equal(new Vector3(100 - 512, -300 + 384, 0), mark.transform.localPosition);
		Assert.True(mark.sprite == null);
	}

	[Fact]
	public void framesScrollAndFullScreenImage()
	{
		hero();
		var c = Camera.main.transform.position;
		var frame = Scenes.frame(null, "Frame", 200, 100);
		frame.transform.position = new Vector3(0, -3000, 0);
		var scroll = obj("Scroll", null, c.x - 480, c.y);
		var fs = scroll.AddComponent<BBFrameScroll>();
		fs.width = 20;
		fs.height = 300;
		fs.ScrollStart = Scenes.sprite(scroll, "scrollStart", 0, 0, 20, 16);
		fs.ScrollMid = Scenes.sprite(scroll, "scrollMid", 0, 0, 20, 16);
		fs.ScrollEnd = Scenes.sprite(scroll, "scrollEnd", 0, 0, 20, 16);
		fs.ScrollNub = Scenes.sprite(scroll, "scrollNub", 0, 0, 20, 20, -1);
		fs.ScrollBG = Scenes.sprite(scroll, "scrollBG", 0, 0, 20, 300, 1);
		fs.ScrollBG.gameObject.AddComponent<BoxCollider>();
		var scroller = fs.ScrollBG.gameObject.AddComponent<BBScrollController>();
		scroller.scrollContent = obj("Content", null, 0, -5000).transform;
		scroller.scrollLength = 200;
		var panel = obj("Panel", null);
		panel.AddComponent<BBBackingPanel>();
		on(frame.gameObject, scroll, scroller.scrollContent.gameObject, panel);
		// For the 200 by 100 frame at y -3000, the north-east corner piece ends up at (84, -2966).
		Assert.Equal(new Vector3(84, -2966, 0), frame.NE_Fancy.transform.position);

		var bar = Camera.main.WorldToScreenPoint(scroll.transform.position);
		mouse(Host.mouseDown, bar.x, bar.y);
		// Dragging the bar 300 pixels down moves the content from -5000 to -4800.
		mouse(Host.mouseMove, bar.x, bar.y - 300);
		Assert.Equal(-4800f, scroller.scrollContent.localPosition.y, 3);
		mouse(Host.mouseMove, bar.x, bar.y);
		mouse(Host.mouseUp, bar.x, bar.y);
		// Dragging back and releasing leaves the content at -4900 and clears clickedOn.
		Assert.Equal(-4900f, scroller.scrollContent.localPosition.y, 3);
		Assert.False(scroller.clickedOn);
		BBNotificationServer.instance.postNotification("BBCloseBackingPanel");
		// The notification destroys the backing panel on the next frame.
		Host.step();
		Assert.True(panel == null);

		var full = obj("FullScreen", null, 0, -6000);
		full.AddComponent<BoxCollider>().size = new Vector3(1024, 768, 1);
		full.AddComponent<BBTouchable>();
		var fi = full.AddComponent<BBFullScreenImage>();
		var black = quad("Backdrop", full);
		fi.blackBackdrop = black.AddComponent<BBFader>();
		var picture = quad("Picture", full);
		fi.image = picture.AddComponent<BBInlineImage>();
		fi.image.imageWidth = 400;
		fi.image.imageHeight = 450;
		fi.imageFader = picture.AddComponent<BBFader>();
		fi.popupCamera = Scenes.makeCamera(obj("FullScreenCamera", full, 0, 0, -100), 20, true);
		fi.showOnStart = true;
		fi.resourceDirectory = "GAML/sample/";
		fi.imageName = "map";
		Scenes.on(full);
		Scenes.settle();
		Assert.True(hasPopup);
		// The 400 by 450 image is scaled to 300 by 337.5, which keeps its 8:9 shape.
		Assert.Equal(new Vector3(300, 337.5f, 1), picture.transform.localScale);
		Assert.NotNull(picture.renderer.material.mainTexture);
		Assert.True(black.renderer.material.color.a == 1 && picture.renderer.material.color.a == 1);
		// A tap on the shown image closes the popup and destroys the whole full-screen object.
		Play.tap("[image map]");
		Assert.False(hasPopup);
		Assert.True(full == null);
	}

	[Fact]
	public void introMoviePlaysOnceThenLoads()
	{
		for (int launch = 0; launch < 2; launch++) {
			// The first launch uses a new data folder and the second keeps it.
			Play.start(launch == 1);
			var player = make<BBHandheldMoviePlayer>("Intro", null);
			player.sceneLoader = Host.prefab("IntroLoader");
			on(player.gameObject);
			// The loader appears at once only on the second launch. On the first it appears after
			// the movie, which is logged once then and not at all on the second launch.
			Assert.Equal(launch == 1, GameObject.Find("IntroLoader(Clone)") != null);
			Host.runSeconds(3);
			Assert.NotNull(GameObject.Find("IntroLoader(Clone)"));
			Assert.Equal(1 - launch, Host.logs.FindAll(l => l == "PlayFullScreenMovie " + player.moviePath).Count);
		}
	}
}
