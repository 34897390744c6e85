// The host's part: the engine would load the opening scene and the game page, with their prefabs, from
// its scene files; these are not written as files, so this class builds the same objects in code.
// Objects are built inactive, get their components and public fields, then are switched on, so Awake
// sees the fields as it does for scene objects. Prefabs come from Host.prefab and never run.
// It also reads the screen back: visible texts and sprite keys at their screen positions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	public const string OPENING = "Opening";
	public const string GAME_PAGE = "GamePage";   // the name BBCharacterCreateRollController.sceneToLoad loads

	// The objects of the last game page built (tests read them).
	public class GamePage
	{
		public Camera mainCamera;
		public BBCameraPageFlipper pageFlipper;
		public BBMasterLayout layout;
		public BBLayoutImageManager imageManager;
		public BBLayoutLinkManager linkManager;
		public BBPageMarkerController pageMarkers;
		public BBButtonSlider buttonSlider;
		public BBCenterNavButton navButton;
		public BBTouchController touchController;
		public BBPopupController popupController;
		public BBSceneLoadController sceneLoader;
		public BBDiceThrower diceThrower;
		public BBRollDispatch rollDispatch;
		public BBRollSheetController rollSheet;
		public BBCharacterCreateSheetController createSheet;
		public BBCombatSheetController combatSheet;
	}

	public static BBControllerCreator opening;   // the last opening scene's creator
	public static GamePage page;                 // the last game page

	public static void register()
	{
		Host.registerScene(OPENING, () => buildOpening());
		Host.registerScene(GAME_PAGE, () => buildGamePage());
	}

	// As the engine starts: registers the scenes, loads the opening scene and runs until the screen is still.
	public static void start()
	{
		register();
		Application.LoadLevel(OPENING);
		settle();
	}

	// ---- the opening scene ----

	// BBControllerCreator with its prefabs; the scene then loads the game page (the scene's own script
	// for that is not part of the code, and "GamePage" is the only scene name the code loads).
	public static BBControllerCreator buildOpening()
	{
		GameObject configPrefab = Host.prefab("ConfigController");
		configPrefab.AddComponent<BBConfigManager>();
		GameObject gamePrefab = Host.prefab("GameController");
		gamePrefab.AddComponent<BBGameController>();
		GameObject soundPrefab = Host.prefab("SoundFX");

		GameObject go = obj("ControllerCreator", null, 0, 0, 0);
		opening = go.AddComponent<BBControllerCreator>();
		opening.configControllerPrefab = configPrefab;
		opening.gameControllerPrefab = gamePrefab;
		opening.soundFXPrefab = soundPrefab;
		on(go);
		GameObject metrics = obj("MetricsController", null, 0, 0, 0);
		metrics.AddComponent<BBMetricsController>();
		on(metrics);

		Application.LoadLevel(GAME_PAGE);
		return opening;
	}

	// ---- the game page ----

	public static GamePage buildGamePage()
	{
		GamePage p = new GamePage();
		float half = Screen.height / 2f;

		// main camera: the page, one world unit a pixel; it is also the page flipper's camera
		GameObject camObj = obj("Main Camera", null, 0, 0, -100);
		camObj.tag = "MainCamera";
		p.mainCamera = makeCamera(camObj, 0, true);
		BBSpriteController pageCell = sprite(null, "pageCell", 0, 0, 60, Screen.height);
		p.pageFlipper = camObj.AddComponent<BBCameraPageFlipper>();
		p.pageFlipper.pageCell = pageCell;

		// the page text: word, image and link button prefabs, two columns
		GameObject wordPrefab = Host.prefab("Word");
		TextMesh wordMesh = wordPrefab.AddComponent<TextMesh>();
		wordMesh.anchor = TextAnchor.UpperLeft;
		wordPrefab.AddComponent<BBLayoutWord>().textMesh = wordMesh;

		GameObject linkPrefab = Host.prefab("LinkButton");
		BBSpriteController linkSprite = linkPrefab.AddComponent<BBSpriteController>();
		linkSprite.pixelWidth = 32;
		linkSprite.pixelHeight = 32;
		linkPrefab.AddComponent<BoxCollider>();
		linkPrefab.AddComponent<BBTouchable>();
		linkPrefab.AddComponent<BBStoryLinkAction>();
		linkPrefab.AddComponent<BBPressDownState>();

		GameObject layoutObj = obj("Layout", null, 0, 0, 0);
		p.layout = layoutObj.AddComponent<BBMasterLayout>();
		p.imageManager = layoutObj.AddComponent<BBLayoutImageManager>();
		p.imageManager.maskedImagePrefab = imagePrefab("MaskedImage");
		p.imageManager.nonMaskedImagePrefab = imagePrefab("Image");
		p.linkManager = layoutObj.AddComponent<BBLayoutLinkManager>();
		p.linkManager.arrowButtonPrefab = linkPrefab;
		GameObject left = obj("ColumnLeft", layoutObj, -240, 0, 0);
		GameObject right = obj("ColumnRight", layoutObj, 240, 0, 0);
		p.layout.columns = new BBLayoutColumn[] { left.AddComponent<BBLayoutColumn>(), right.AddComponent<BBLayoutColumn>() };
		p.layout.wordPrefab = wordPrefab;
		p.layout.imageManager = p.imageManager;
		p.layout.linkManager = p.linkManager;
		p.layout.pageFlipper = p.pageFlipper;

		// page markers and the page buttons that slide in and out
		GameObject markerPrefab = Host.prefab("PageMarker");
		markerPrefab.AddComponent<MeshRenderer>();
		markerPrefab.AddComponent<BBPageMarker>();
		markerPrefab.transform.localScale = new Vector3(10, 10, 1);
		GameObject markers = obj("PageMarkers", null, 0, 30 - half, 0);
		p.pageMarkers = markers.AddComponent<BBPageMarkerController>();
		p.pageMarkers.markerPrefab = markerPrefab;
		p.layout.pageMarkerController = p.pageMarkers;

		GameObject top = obj("TopButtons", null, 0, half - 24, -1);
		sprite(top, "topButtonBar", 0, 0, Screen.width, 48);
		GameObject bottom = obj("BottomButtons", null, 0, 30 - half, -1);
		sprite(bottom, "bottomButtonBar", 0, 0, Screen.width, 48);
		GameObject bottomNonGame = obj("BottomButtonsNonGame", null, 0, 30 - half, -1);
		sprite(bottomNonGame, "bottomButtonBarNonGame", 0, 0, Screen.width, 48);
		GameObject sliderObj = obj("ButtonSlider", null, 0, 0, 0);
		p.buttonSlider = sliderObj.AddComponent<BBButtonSlider>();
		p.buttonSlider.topButtons = top;
		p.buttonSlider.bottomButtons = bottom;
		p.buttonSlider.bottomButtonsNonGame = bottomNonGame;
		p.buttonSlider.pageMarker = markers;

		// the touch area behind the page (its Start stretches it to the screen width)
		GameObject nav = obj("CenterNavButton", null, 0, 0, 10);
		nav.transform.localScale = new Vector3(1, Screen.height, 1);
		nav.AddComponent<BoxCollider>();
		p.navButton = nav.AddComponent<BBCenterNavButton>();

		// the desktop exit tab, top right
		GameObject exitTab = sprite(null, "exitTab", Screen.width / 2f - 32, half - 44, 40, 40).gameObject;
		exitTab.AddComponent<BoxCollider>();
		exitTab.AddComponent<BBTouchable>();
		exitTab.AddComponent<BBExitGamePrompt>();

		p.touchController = obj("TouchController", null, 0, 0, 0).AddComponent<BBTouchController>();
		p.sceneLoader = obj("SceneLoader", null, 0, 0, 0).AddComponent<BBSceneLoadController>();

		// popups
		GameObject popupObj = obj("PopupController", null, 0, 0, 0);
		p.popupController = popupObj.AddComponent<BBPopupController>();
		GameObject popupCameraPrefab = Host.prefab("PopupCamera");
		popupCameraPrefab.transform.localPosition = new Vector3(0, 0, -100);
		makeCamera(popupCameraPrefab, 10, false);
		popupCameraPrefab.AddComponent<BBPopupCamera>();
		GameObject buttonPrefab = Host.prefab("PopupWindowButton");
		popupButton(buttonPrefab);
		p.popupController.popupWindowPrefab = popupWindow("PopupWindow", false, popupCameraPrefab, buttonPrefab);
		p.popupController.textInputPopupPrefab = popupWindow("TextInputPopup", true, popupCameraPrefab, buttonPrefab);

		// rolls: the dice, the sheets (each seen through its own sliding camera) and the roll prefabs
		p.diceThrower = obj("DiceThrower", null, 0, 0, 0).AddComponent<BBDiceThrower>();
		p.rollSheet = rollSheet(4000, 300);
		p.createSheet = createSheet(6000, 300);
		p.combatSheet = combatSheet(8000, -250);

		GameObject dispatchObj = obj("RollDispatch", null, 0, 0, 0);
		p.rollDispatch = dispatchObj.AddComponent<BBRollDispatch>();
		p.rollDispatch.diceThrower = p.diceThrower;
		p.rollDispatch.rollSheetController = p.rollSheet;
		p.rollDispatch.createSheetController = p.createSheet;
		p.rollDispatch.combatSheetController = p.combatSheet;
		p.rollDispatch.genericRollPrefab = rollPrefab<BBGenericRollController>("GenericRoll");
		p.rollDispatch.skillRollPrefab = rollPrefab<BBSkillRollController>("SkillRoll");
		p.rollDispatch.statRollPrefab = rollPrefab<BBStatRollController>("StatRoll");
		p.rollDispatch.combatRollPrefab = rollPrefab<BBCombatRollController>("CombatRoll");
		p.rollDispatch.createRollPrefab = rollPrefab<BBCharacterCreateRollController>("CreateRoll");
		p.layout.rollDispatch = p.rollDispatch;

		foreach (GameObject go in new GameObject[] { camObj, pageCell.gameObject, layoutObj, markers, top, bottom, bottomNonGame,
				sliderObj, nav, exitTab, p.touchController.gameObject, p.sceneLoader.gameObject, popupObj, p.diceThrower.gameObject,
				p.rollSheet.gameObject, p.rollSheet.cameraAnimator.gameObject, p.createSheet.gameObject,
				p.createSheet.cameraAnimator.gameObject, p.combatSheet.gameObject, p.combatSheet.cameraAnimator.gameObject, dispatchObj })
			on(go);
		foreach (GameObject go in new GameObject[] { wordPrefab, linkPrefab, markerPrefab, popupCameraPrefab, buttonPrefab })
			on(go);

		// Nothing in the code starts character creation; the page does it, once its objects have started,
		// when there is no created living character (the one in memory, else the autosaved one).
		BBGameController gc = BBGameController.instance;
		BBCharacter character = gc != null && gc.character != null ? gc.character
			: new BBSavedGame(BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2).savedCharacter();
		if (character == null || !character.carryingItem(BBConstants.BBGAML_ITEM_ID_CHARACTER_CREATED) || character.isDead())
			p.rollDispatch.Invoke("startCreateRoll", 0f);

		page = p;
		return p;
	}

	// ---- prefabs and parts ----

	public static GameObject imagePrefab(string name)
	{
		GameObject go = Host.prefab(name);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<BBInlineImage>();
		return go;
	}

	public static GameObject rollPrefab<T>(string name) where T : BBGenericRollController
	{
		GameObject go = Host.prefab(name);
		go.AddComponent<T>();
		return go;
	}

	// A framed window with a message and a button (plus the typed text for the text input popup).
	public static GameObject popupWindow(string name, bool textInput, GameObject cameraPrefab, GameObject buttonPrefab)
	{
		GameObject go = Host.prefab(name);
		go.transform.localPosition = new Vector3(0, 4000, 0);
		BBMultiButtonPopupWindow window = textInput ? go.AddComponent<BBTextInputPopup>() : go.AddComponent<BBMultiButtonPopupWindow>();
		window.windowFrame = frame(go, "WindowFrame", 360, 120);
		window.detailLabel = obj("Detail", go, 0, 0, -1).AddComponent<BBMultiLineText>();
		textMesh(window.detailLabel.gameObject, "", TextAnchor.UpperCenter);
		GameObject b = obj("Button", go, 0, 0, -2);
		window.button = popupButton(b);
		window.popupCameraPrefab = cameraPrefab;
		window.popupWindowButtonPrefab = buttonPrefab;
		if (textInput) ((BBTextInputPopup)window).inputLabel = textMesh(obj("Input", go, 0, 0, -1), "", TextAnchor.MiddleCenter);
		on(go);
		return go;
	}

	public static BBPopupWindowButton popupButton(GameObject go)
	{
		go.AddComponent<BoxCollider>();
		BBPopupWindowButton button = go.AddComponent<BBPopupWindowButton>();
		button.buttonFrame = frame(go, "ButtonFrame", 320, 40);
		button.buttonLabel = autoText(go, "Label", 0, 0, 300, "", TextAnchor.MiddleCenter);
		button.buttonLabel.transform.localPosition = new Vector3(0, 0, -1);
		return button;
	}

	public static BBRollSheetController rollSheet(float x, float cameraOffset)
	{
		GameObject go = obj("RollSheet", null, x, 0, 0);
		BBRollSheetController s = go.AddComponent<BBRollSheetController>();
		s.sheetBase = sprite(go, "rollSheetBase", 0, 0, 300, 560, 5);
		s.sheetIcon = sprite(go, "sheetIcon", 0, 200, 64, 64);
		s.title = textMesh(obj("Title", go, 0, 130, 0), "", TextAnchor.MiddleCenter);
		s.skillName = textMesh(obj("SkillName", go, 0, 130, 0), "", TextAnchor.MiddleCenter);
		s.skillNote = textMesh(obj("SkillNote", go, 0, 100, 0), "", TextAnchor.MiddleCenter);
		s.boxHolder = obj("Box", go, 0, 60, 0);
		sprite(s.boxHolder, "skillBox", 0, 0, 60, 30, 1);
		s.value = textMesh(obj("Value", s.boxHolder, 0, 0, 0), "", TextAnchor.MiddleCenter);
		s.bigDice = diceRow(go, "BigDie", 3, -80, -40, 80, 64);
		s.smallDice = diceRow(go, "SmallDie", 6, -125, -140, 50, 40);
		s.cameraAnimator = sheetCamera("RollSheetCamera", x + cameraOffset, 2);
		return s;
	}

	public static BBCharacterCreateSheetController createSheet(float x, float cameraOffset)
	{
		GameObject go = obj("CreateSheet", null, x, 0, 0);
		BBCharacterCreateSheetController s = go.AddComponent<BBCharacterCreateSheetController>();
		s.sheetBase = sprite(go, "createSheetBase", 0, 0, 320, 560, 5);
		s.sheetLabel = autoText(go, "SheetLabel", 0, 240, 280, "HERO", TextAnchor.MiddleCenter);
		s.characterNameLabel = autoText(go, "NameLabel", -140, 200, 60, "Name", TextAnchor.MiddleLeft);
		s.characterName = autoText(go, "Name", -70, 200, 200, "", TextAnchor.MiddleLeft);
		s.lifeLabel = autoText(go, "LifeLabel", -140, 140, 100, "", TextAnchor.MiddleLeft);
		s.lifeValue = autoText(go, "LifeValue", 140, 140, 40, "", TextAnchor.MiddleRight);
		s.vitBase = autoText(go, "VitBase", -140, 110, 40, "", TextAnchor.MiddleLeft);
		s.vitDice = diceRow(go, "VitDie", 4, -70, 110, 36, 30);
		s.talentLabel = autoText(go, "TalentLabel", -140, 60, 100, "", TextAnchor.MiddleLeft);
		s.talentValue = autoText(go, "TalentValue", 140, 60, 40, "", TextAnchor.MiddleRight);
		s.fitBase = autoText(go, "FitBase", -140, 30, 40, "", TextAnchor.MiddleLeft);
		s.fitDice = diceRow(go, "FitDie", 1, -70, 30, 36, 30);
		s.noviceFitBase = autoText(go, "NoviceFitBase", -40, 30, 140, "", TextAnchor.MiddleLeft);
		s.offLabel = autoText(go, "OffLabel", -140, -20, 100, "", TextAnchor.MiddleLeft);
		s.offValue = autoText(go, "OffValue", 140, -20, 40, "", TextAnchor.MiddleRight);
		s.offBase = autoText(go, "OffBase", -140, -50, 240, "", TextAnchor.MiddleLeft);
		s.defLabel = autoText(go, "DefLabel", -140, -100, 100, "", TextAnchor.MiddleLeft);
		s.defValue = autoText(go, "DefValue", 140, -100, 40, "", TextAnchor.MiddleRight);
		s.defBase = autoText(go, "DefBase", -140, -130, 240, "", TextAnchor.MiddleLeft);
		s.cameraAnimator = sheetCamera("CreateSheetCamera", x + cameraOffset, 2);
		return s;
	}

	public static BBCombatSheetController combatSheet(float x, float cameraOffset)
	{
		GameObject go = obj("CombatSheet", null, x, 0, 0);
		BBCombatSheetController s = go.AddComponent<BBCombatSheetController>();
		sprite(go, "combatSheetBase", 0, 0, 460, 560, 5);
		s.enemyView = combatantView(go, "EnemyView", -120);
		s.playerView = combatantView(go, "PlayerView", 120);
		s.enemyDice = combatDice(go, "EnemyDice", -20, -1);
		s.playerDice = combatDice(go, "PlayerDice", 20, 1);
		s.cameraAnimator = sheetCamera("CombatSheetCamera", x + cameraOffset, 1);
		return s;
	}

	public static BBCombatantView combatantView(GameObject parent, string name, float x)
	{
		GameObject go = obj(name, parent, x, 60, 0);
		BBCombatantView v = go.AddComponent<BBCombatantView>();
		v.combatantName = autoText(go, "Name", 0, 120, 200, "", TextAnchor.MiddleCenter);
		v.nameScratchout = sprite(go, "scratchout", 0, 120, 180, 6, -1);
		v.lifeLabel = textMesh(obj("LifeLabel", go, -90, 80, 0), "", TextAnchor.MiddleLeft);
		v.lifeValue = textMesh(obj("LifeValue", go, 90, 80, 0), "", TextAnchor.MiddleRight);
		v.lifeScratchout = sprite(go, "scratchout", 0, 80, 180, 6, -1);
		v.skillLabel = textMesh(obj("SkillLabel", go, -90, 50, 0), "", TextAnchor.MiddleLeft);
		v.skillValue = textMesh(obj("SkillValue", go, 90, 50, 0), "", TextAnchor.MiddleRight);
		v.talentScratchout = sprite(go, "scratchout", 0, 50, 180, 6, -1);
		v.attackLabel = textMesh(obj("AttackLabel", go, -90, 20, 0), "", TextAnchor.MiddleLeft);
		v.attackValue = textMesh(obj("AttackValue", go, 90, 20, 0), "", TextAnchor.MiddleRight);
		v.attackScratchout = sprite(go, "scratchout", 0, 20, 180, 6, -1);
		v.defendLabel = textMesh(obj("DefendLabel", go, -90, -10, 0), "", TextAnchor.MiddleLeft);
		v.defendValue = textMesh(obj("DefendValue", go, 90, -10, 0), "", TextAnchor.MiddleRight);
		v.defendScratchout = sprite(go, "scratchout", 0, -10, 180, 6, -1);
		return v;
	}

	public static BBCombatDiceResults combatDice(GameObject parent, string name, float x, float direction)
	{
		GameObject go = obj(name, parent, x, -150, -1);
		BBCombatDiceResults d = go.AddComponent<BBCombatDiceResults>();
		d.displayDirection = direction;
		d.dice = diceRow(go, "Die", 8, 0, 0, 0, 44);
		return d;
	}

	// A sheet's camera, switched off, parked 800 above its end position (x, 0), from where it shows the sheet
	// (the sheets pass x = sheet x + an offset, so the sheet sits left or right of the popups).
	public static BBCameraAnimator sheetCamera(string name, float x, int depth)
	{
		GameObject go = obj(name, null, x, 800, -100);
		makeCamera(go, depth, false);
		BBCameraAnimator a = go.AddComponent<BBCameraAnimator>();
		a.startPosition = new Vector3(x, 800, -100);
		a.endPosition = new Vector3(x, 0, -100);
		return a;
	}

	public static BBSpriteController[] diceRow(GameObject parent, string name, int count, float x, float y, float step, float size)
	{
		BBSpriteController[] dice = new BBSpriteController[count];
		for (int i = 0; i < count; i++) {
			dice[i] = sprite(parent, "1dice", x + i * step, y, size, size, -1);
			dice[i].name = name + i;
		}
		return dice;
	}

	// BBFrameMaker's eight sprites, its two fancy corners and its backdrop.
	public static BBFrameMaker frame(GameObject parent, string name, float width, float height)
	{
		GameObject go = obj(name, parent, 0, 0, 0);
		BBFrameMaker f = go.AddComponent<BBFrameMaker>();
		f.width = width;
		f.height = height;
		f.NE_Corner = sprite(go, "frameCornerNE", 0, 0, 16, 16);
		f.SE_Corner = sprite(go, "frameCornerSE", 0, 0, 16, 16);
		f.SW_Corner = sprite(go, "frameCornerSW", 0, 0, 16, 16);
		f.NW_Corner = sprite(go, "frameCornerNW", 0, 0, 16, 16);
		f.N_Edge = sprite(go, "frameEdgeN", 0, 0, 16, 16);
		f.E_Edge = sprite(go, "frameEdgeE", 0, 0, 16, 16);
		f.S_Edge = sprite(go, "frameEdgeS", 0, 0, 16, 16);
		f.W_Edge = sprite(go, "frameEdgeW", 0, 0, 16, 16);
		f.NE_Fancy = sprite(go, "frameFancyNE", 0, 0, 32, 32);
		f.SW_Fancy = sprite(go, "frameFancySW", 0, 0, 32, 32);
		f.backdrop = obj("Backdrop", go, 0, 0, 50);
		f.backdrop.AddComponent<MeshRenderer>();
		return f;
	}

	// ---- building blocks ----

	// A new object, inactive until on() switches it on (children of a prefab become part of it).
	public static GameObject obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static void on(GameObject root) { root.SetActiveRecursively(true); }

	public static Camera makeCamera(GameObject go, int depth, bool enabled)
	{
		Camera c = go.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = Screen.height / 2f;
		c.depth = depth;
		c.enabled = enabled;
		return c;
	}

	public static BBSpriteController sprite(GameObject parent, string key, float x, float y, float w, float h, float z = 0)
	{
		GameObject go = obj(key, parent, x, y, z);
		go.transform.localScale = new Vector3(w, h, 1);
		BBSpriteController s = go.AddComponent<BBSpriteController>();
		s.atlasKey = key;
		s.pixelWidth = w;
		s.pixelHeight = h;
		return s;
	}

	// Text is 16 units a line, 8 a character, at scale 1.
	public static TextMesh textMesh(GameObject go, string content, TextAnchor anchor)
	{
		TextMesh t = go.AddComponent<TextMesh>();
		t.characterSize = 10;
		t.anchor = anchor;
		t.text = content;
		return t;
	}

	public static BBAutoSizeText autoText(GameObject parent, string name, float x, float y, int width, string content, TextAnchor anchor)
	{
		GameObject go = obj(name, parent, x, y, 0);
		BBAutoSizeText a = go.AddComponent<BBAutoSizeText>();
		a.theMesh = textMesh(go, content, anchor);
		a.width = width;
		return a;
	}

	// ---- reading the screen ----

	// What a camera shows at one place: a text, [sprite key], [frame WxH], [image name] or a page marker (o, O).
	public class Item
	{
		public string camera;
		public string content;
		public bool isText;
		public Vector2 position;   // screen pixels, the centre
		public float width;        // screen pixels
	}

	// Everything visible through the enabled cameras, lowest depth first, top to bottom.
	public static List<Item> items()
	{
		List<Item> all = new List<Item>();
		List<Camera> cameras = new List<Camera>();
		foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
			if (c.enabled && c.pixelWidth > 0 && c.pixelHeight > 0) cameras.Add(c);
		cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
		Object[] renderers = Object.FindObjectsOfType(typeof(Renderer));
		foreach (Camera cam in cameras) {
			List<Item> seen = new List<Item>();
			foreach (Renderer r in renderers) {
				if (!r.enabled) continue;
				Item item = describe(r);
				if (item == null) continue;
				Vector3 v = cam.WorldToViewportPoint(item.position);
				if (!(v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1 && v.z >= cam.nearClipPlane && v.z <= cam.farClipPlane)) continue;
				Vector3 s = cam.WorldToScreenPoint(item.position);
				item.position = new Vector2(Mathf.Round(s.x), Mathf.Round(s.y));
				item.width = cam.WorldToScreenPoint(r.bounds.max).x - cam.WorldToScreenPoint(r.bounds.min).x;
				item.camera = cam.name;
				seen.Add(item);
			}
			seen.Sort((a, b) => a.position.y != b.position.y ? b.position.y.CompareTo(a.position.y) : a.position.x.CompareTo(b.position.x));
			all.AddRange(seen);
		}
		return all;
	}

	// A renderer's item, placed in world space for now; null for what is not printed.
	static Item describe(Renderer r)
	{
		GameObject go = r.gameObject;
		Item item = new Item();
		item.position = r.bounds.center;
		TextMesh text = (TextMesh)go.GetComponent(typeof(TextMesh));
		BBSprite quad = (BBSprite)go.GetComponent(typeof(BBSprite));
		Transform parent = go.transform.parent;
		if (text != null) {
			if (text.text == null || text.text.Trim().Length == 0) return null;
			item.content = text.text.Replace("\n", " | ");
			item.isText = true;
		} else if (quad != null && parent != null) {
			if (parent.parent != null && parent.parent.GetComponent(typeof(BBFrameMaker)) != null) return null;
			item.content = "[" + ((BBSpriteController)parent.GetComponent(typeof(BBSpriteController))).atlasKey + "]";
		} else if (parent != null && parent.GetComponent(typeof(BBFrameMaker)) != null) {
			BBFrameMaker f = (BBFrameMaker)parent.GetComponent(typeof(BBFrameMaker));
			item.content = "[frame " + f.width + "x" + f.height + "]";
			item.position = parent.position;
		} else if (go.GetComponent(typeof(BBInlineImage)) != null) {
			item.content = "[image " + ((BBInlineImage)go.GetComponent(typeof(BBInlineImage))).imageName + "]";
		} else if (go.GetComponent(typeof(BBPageMarker)) != null) {
			item.content = r.material.color == ((BBPageMarker)go.GetComponent(typeof(BBPageMarker))).activeColor ? "O" : "o";
			item.isText = true;
		} else {
			return null;
		}
		return item;
	}

	// The screen as text: each camera, then its rows; words close together on one row are joined.
	public static string screen()
	{
		StringBuilder sb = new StringBuilder();
		string camera = null;
		List<Item> row = new List<Item>();
		foreach (Item item in items()) {
			if (item.camera != camera) {
				flush(sb, row);
				camera = item.camera;
				sb.Append("[" + camera + "]\n");
			} else if (row.Count > 0 && Math.Abs(row[0].position.y - item.position.y) > 8) {
				flush(sb, row);
			}
			row.Add(item);
		}
		flush(sb, row);
		return sb.ToString();
	}

	static void flush(StringBuilder sb, List<Item> row)
	{
		if (row.Count == 0) return;
		row.Sort((a, b) => a.position.x.CompareTo(b.position.x));
		sb.Append(" ");
		Item last = null;
		foreach (Item item in row) {
			if (last != null && last.isText && item.isText && item.position.x - item.width / 2 - (last.position.x + last.width / 2) < 40)
				sb.Append(" " + item.content);
			else sb.Append(" (" + item.position.x.ToString(CultureInfo.InvariantCulture) + "," + item.position.y.ToString(CultureInfo.InvariantCulture) + ") " + item.content);
			last = item;
		}
		sb.Append("\n");
		row.Clear();
	}

	// The screen position of a visible item with this content (a text or "[key]"), the one seen through the
	// deepest camera that shows one; null when none shows.
	public static Vector2? find(string content)
	{
		Vector2? found = null;
		foreach (Item item in items())
			if (item.content == content) found = item.position;
		return found;
	}

	// Steps frames until the screen has stayed the same for a second and a half (at most 30 seconds).
	public static void settle()
	{
		string last = null;
		int same = 0;
		for (int i = 0; i < 900 && same < 45; i++) {
			Host.step();
			string now = screen();
			if (now == last) same++;
			else { same = 0; last = now; }
		}
	}
}
