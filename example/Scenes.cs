// Builds each level in code the way the game's scenes hold it: objects, the project's components,
// their field values and references, MyButton targets and function names, prefabs.
// Coordinates are the UI root's virtual pixels (768 high); cameras look at them 1:1.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds each level's objects in code; Build picks the builder by level, and the helpers below
	/// share the convention that a node's scale is its widget size.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Each entry names an album object and its card set; its position in the list sets its x
		/// in the carousel.
		/// </summary>
		static readonly string[] albums = { "AnimalsHome", "AnimalsWorld", "AnimalsForest", "Birds", "Insects", "Underwater", "zNature", "zHuman" };

		/// <summary>
		/// The level arrives as text, "0" to "4" or "FacebookTest"; anything else logs an error and
		/// builds nothing.
		/// </summary>
		public static void Build(string level)
		{
			switch (level)
			{
			case "0": MainMenu(); break;
			case "1": StudyCards(); break;
			case "2": Exam(); break;
			case "3": Credits(); break;
			case "4": Settings(); break;
			case "FacebookTest": FacebookTestScene(); break;
			default: Debug.LogError("No level " + level); break;
			}
		}

		//------------------------------------------------ helpers
		static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float w = 1, float h = 1)
		{
			// A null parent makes a scene root.
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			// The width and height go into the scale, so a widget's size is its node's scale, 1 by
			// 1 unless given.
			go.transform.localScale = new Vector3(w, h, 1);
			return go;
		}

		static T Widget<T>(string name, Transform parent, float x, float y, float w, float h) where T : Component
		{
			// The component is added to a new node and returned instead of the GameObject.
			return Node(name, parent, x, y, w, h).AddComponent<T>();
		}

		// The scene holds its texts in English; MyLocalizedUIWidget changes them for another language.
		static string English(string key)
		{
			// The sheet is loaded and parsed again on every call; a missing sheet or key gives the
			// key itself, e.g. "SELECT_ALBUM".
			TextAsset sheet = Resources.Load("Languages/EN/Strings") as TextAsset;
			string text;
			return sheet && new DictionaryReader(sheet).ReadDictionary().TryGetValue(key, out text) ? text : key;
		}

		// A label that follows the language (key of the Strings sheet).
		static UILabel Text(string name, Transform parent, float x, float y, string key)
		{
			UILabel label = Widget<UILabel>(name, parent, x, y, 1, 1);
			label.text = English(key);
			// The key is stored alongside the English text so the component can look it up again
			// in another language.
			label.gameObject.AddComponent<MyLocalizedUIWidget>().key = key;
			return label;
		}

		static void Flag(string name, Transform parent, float x, float y)
		{
			// A 64 by 48 flag that starts with the English texture; the resource name lets it
			// switch with the language.
			UITexture flag = Widget<UITexture>(name, parent, x, y, 64, 48);
			flag.mainTexture = Resources.Load("Languages/Assets/EN/Flag") as Texture2D;
			flag.gameObject.AddComponent<MyLocalizedUITexture>().resourceName = "Flag";
		}

		// A button for a script of its own (OnClick)
		static GameObject Tap(string name, Transform parent, float x, float y, string key = null)
		{
			// A plain UIButton with a 160 by 80 "Background" sprite and, when a key is given, a
			// "Label" child.
			GameObject go = Node(name, parent, x, y);
			go.AddComponent<UIButton>();
			Widget<UISlicedSprite>("Background", go.transform, 0, 0, 160, 80).spriteName = "button";
			if (key != null)
			{
				Text("Label", go.transform, 0, 0, key);
			}
			return go;
		}

		static MyButton Button(string name, Transform parent, float x, float y, GameObject target, string function, string key = null)
		{
			// Target and function may be null, as for hints and buttons handled only by long click
			// or by their target's own code.
			MyButton b = Tap(name, parent, x, y, key).AddComponent<MyButton>();
			b.messageTarget = target;
			b.functionName = function;
			return b;
		}

		// A hint: a hidden MyButton with a label, shown for a while by ShowButtonTimeout.
		static MyButton Hint(string name, Transform parent, float x, float y, string key)
		{
			MyButton hint = Button(name, parent, x, y, null, null, key);
			// Hidden at build time; the code that shows it is the one holding the reference.
			hint.gameObject.SetActive(false);
			return hint;
		}

		static Transform Root()
		{
			// The virtual height of 768 matches the coordinates used in every builder.
			GameObject root = Node("UI Root", null);
			root.AddComponent<UIRoot>().manualHeight = 768;
			// The camera is the root's first child; MainMenu and Credits rely on this when they
			// call root.GetChild(0).
			GameObject cam = Node("Camera", root.transform);
			cam.AddComponent<Camera>();
			cam.AddComponent<UICamera>();
			return root.transform;
		}

		static AudioClip Clip(string path)
		{
			// Gives null when the path is missing or is not an AudioClip.
			return Resources.Load(path) as AudioClip;
		}

		/// <summary>
		/// The arguments come in pairs of name and length; each length must be a float literal such
		/// as 0.5f, since unboxing an int or double to float throws, and an odd count throws on the
		/// missing length.
		/// </summary>
		static Animation Anim(GameObject go, params object[] nameLength)
		{
			Animation anim = go.AddComponent<Animation>();
			for (int i = 0; i < nameLength.Length; i += 2)
			{
				AnimationClip clip = new AnimationClip();
				clip.name = (string)nameLength[i];
				clip.length = (float)nameLength[i + 1];
				anim.AddClip(clip, clip.name);
			}
			return anim;
		}

		static Texture2D Image(string name, int w, int h)
		{
			// A blank texture, named so it can be told apart in Host's show listing.
			Texture2D tex = new Texture2D(w, h);
			tex.name = name;
			return tex;
		}

		static GameObject Asset(GameObject go)
		{
			// Returns the same object so a prefab can be made and configured in one expression.
			Engine.MakeAsset(go);
			return go;
		}

		//------------------------------------------------ 0: main menu
		static void MainMenu()
		{
			Transform root = Root();
			// The menu's two scripts live on different objects: Main on its own node,
			// MainScreenMain on the root.
			Node("Main", root).AddComponent<Main>();
			root.gameObject.AddComponent<MainScreenMain>();

			// The expansion-file check and its window
			MyObbDownloader obb = Node("Downloader", root).AddComponent<MyObbDownloader>();
			GameObject window = Node("DownloaderWindow", root);
			obb.label = Widget<UILabel>("Message", window.transform, 0, 100, 1, 1);
			Button("Download", window.transform, -150, -100, obb.gameObject, "OnClickDownload");
			Button("Exit", window.transform, 150, -100, obb.gameObject, "OnClickExit");
			GameObject menu = Node("Menu", root);
			obb.DownloaderWindowObjectsToEnable = new GameObject[] { window };
			obb.DownloaderWindowObjectsToDisable = new GameObject[] { menu };

			// Background and frame that follow the screen
			UITexture background = Widget<UITexture>("Background", menu.transform, 0, 0, 1024, 768);
			background.mainTexture = Image("background", 1024, 768);
			// The texture is 1024 by 768 in UI units, scaled by 1.2 by its script.
			background.gameObject.AddComponent<ScaleUITexture>().scale = 1.2f;
			background.gameObject.AddComponent<BoxCollider>();
			// The collider lets the full background receive touches; its resizer keeps it at the
			// widget's full size.
			background.gameObject.AddComponent<BoxColliderAutoResizer>().relativeScale = new Vector2(1, 1);
			UISlicedSprite frame = Widget<UISlicedSprite>("ScrollerFrame", menu.transform, 0, -30, 1024, 470);
			frame.spriteName = "frame";
			menu.AddComponent<ScrollerFrameResize>().target = frame.transform;
			// The component was just added to menu, so GetComponent finds that same instance.
			menu.GetComponent<ScrollerFrameResize>().margineX = 0.02f;
			UISprite shelf = Widget<UISprite>("Shelf", menu.transform, 0, -280, 1024, 40);
			shelf.spriteName = "shelf";
			menu.AddComponent<TransformResizer>().target = shelf.transform;
			// The 1 by 1 shadow takes its size from the shelf through RelativeScale.
			Widget<UISprite>("ShelfShadow", menu.transform, 0, -300, 1, 1).gameObject.AddComponent<RelativeScale>().masterObject = shelf.transform;
			// These two corners mark the carousel's window, 1024 wide and 450 high, from y 200
			// down to y -250.
			Transform topLeft = Node("FrameTopLeft", menu.transform, -512, 200).transform;
			Transform bottomRight = Node("FrameBottomRight", menu.transform, 512, -250).transform;

			UILabel hintLabel = Text("HintLabel", menu.transform, 0, 300, "SELECT_ALBUM");
			MyButton hintExit = Hint("HintExit", menu.transform, 0, 0, "HINT_EXIT");
			MyButton hintLongTap = Hint("HintLongTap", menu.transform, -300, -250, "HINT_LONG_TAP");
			UITexture banner = Widget<UITexture>("FullVersionBanner", menu.transform, 0, -340, 600, 60);
			banner.gameObject.AddComponent<HideIfFullVersion>();

			// The album carousel: a second camera that looks at the albums through the frame
			GameObject camera = Node("CarouselCamera", menu.transform, 0, -2000);
			camera.AddComponent<Camera>();
			MyViewPort viewPort = camera.AddComponent<MyViewPort>();
			// The first child of the root is the UI camera made by Root.
			viewPort.sourceCamera = root.GetChild(0).GetComponent<Camera>();
			viewPort.topLeft = topLeft;
			viewPort.bottomRight = bottomRight;
			viewPort.fullSize = 384;
			MyDraggableCamera drag = camera.AddComponent<MyDraggableCamera>();
			GameObject grid = Node("Albums", menu.transform, 0, -2000);
			grid.AddComponent<UIGrid>();
			drag.rootForBounds = grid.transform;
			MainScreenInit init = camera.AddComponent<MainScreenInit>();
			init.itemGrid = grid.GetComponent<UIGrid>();
			init.hintMessageSun = hintExit;

			// No short-click function; a 2-second hold calls the long-click function on the
			// carousel camera and uses the long-tap hint.
			MyButton about = Button("About", menu.transform, 0, 0, camera, null);
			about.longClickSecs = 2;
			about.functionNameLongClick = "OnButtonAboutLongClick";
			about.longClickHint = hintLongTap;
			// Opposite x offsets put About and Language in mirrored places.
			about.gameObject.AddComponent<FullScreenRelativeMove>().relativePos = new Vector3(-42, 42, 0);
			MyButton language = Button("Language", menu.transform, 0, 0, camera, "OnButtonLanguageClick");
			language.gameObject.AddComponent<FullScreenRelativeMove>().relativePos = new Vector3(42, 42, 0);
			Flag("Flag", language.transform, 0, 0);

			AudioClip click = Clip("Common/Sounds/click");
			// One pair of star textures is shared by every album.
			Texture2D starEmpty = Image("star_empty", 64, 64);
			Texture2D starFilled = Image("star_filled", 64, 64);
			for (int i = 0; i < albums.Length; i++)
			{
				// Albums are 320 apart, so the last of eight sits at x 2240 and each 280-wide
				// cover leaves a 40-unit gap.
				GameObject album = Node(albums[i], grid.transform, i * 320, 0);
				Widget<UITexture>("Cover", album.transform, 0, 0, 280, 280);
				MainMenuItem item = album.AddComponent<MainMenuItem>();
				item.cardSetId = albums[i];
				item.labelHint = hintLabel;
				item.clickSound = click;
				Anim(album, "AlbumPress", 0.2f);
				album.AddComponent<MyDragCamera>().draggableCamera = drag;
				GameObject stars = Node("Stars", album.transform, 0, 0);
				// Three stars made at the same spot under one Stars node.
				for (int s = 0; s < 3; s++)
				{
					Widget<UITexture>("Star" + s, stars.transform, 0, 0, 1, 1);
				}
				LittleStars little = stars.AddComponent<LittleStars>();
				little.mainMenuItem = item;
				little.imageStarEmpty = starEmpty;
				little.imageStarFilled = starFilled;
			}
		}

		//------------------------------------------------ 1: study cards
		static void StudyCards()
		{
			Transform root = Root();
			GameObject main = Node("Main", root);
			main.AddComponent<StudyCardsMain>();
			// Back uses Tap plus its own script instead of a MyButton.
			Tap("Back", root, -450, 330).AddComponent<BackToMenuOnClick>();
			Button("ExamButton", root, 450, 330, main, "OnButtonExamClick", "BUTTON_EXAM");

			// The cards, a screen apart, seen by a draggable camera
			GameObject camera = Node("CardCamera", root, 0, -3000);
			camera.AddComponent<Camera>();
			MyDraggableCamera drag = camera.AddComponent<MyDraggableCamera>();
			GameObject cards = Node("Cards", root, 0, -3000);
			drag.rootForBounds = cards.transform;
			// The card template has no parent; CardSelector clones it under Cards for every
			// available card in the set.
			GameObject prefab = Asset(Node("Card", null));
			prefab.AddComponent<AudioSource>();
			StudyCard card = prefab.AddComponent<StudyCard>();
			card.image = Widget<UITexture>("Image", prefab.transform, 0, 0, 1024, 768);
			card.errorSign = Node("ErrorSign", prefab.transform);
			card.errorSign.SetActive(false);
			// Each clone inherits this MyDragCamera, so dragging a card moves the shared camera.
			prefab.AddComponent<MyDragCamera>().draggableCamera = drag;
			CardSelector selector = cards.AddComponent<CardSelector>();
			selector.cardPrefab = card;
			selector.draggableCamera = drag;
			// The camera and the selector hold each other, so the link is set in both directions.
			drag.cardSelector = selector;

			// A full-screen touch widget (scale: the screen in UI units): drags move the cards, the
			// image-centre picker listens
			GameObject touch = Widget<UIWidget>("TouchArea", root, 0, 0, 1024, 768).gameObject;
			touch.AddComponent<MyDragCamera>().draggableCamera = drag;
			SelectImageCenter picker = touch.AddComponent<SelectImageCenter>();
			picker.cardSelector = selector;
			// A template for the centre marker that the picker places.
			GameObject sight = Asset(Node("Sight", null));
			sight.AddComponent<UISprite>().spriteName = "sight";
			picker.sightPrefab = sight.transform;

			GameObject prev = Tap("Prev", root, -450, 0);
			prev.AddComponent<SelectNextClick>().cardSelector = selector;
			// Prev steps backward; Next keeps the component's default direction.
			prev.GetComponent<SelectNextClick>().forwardDirection = false;
			GameObject next = Tap("Next", root, 450, 0);
			next.AddComponent<SelectNextClick>().cardSelector = selector;
			// The list is ordered previous, then next.
			root.gameObject.AddComponent<ShowHideButtons>().buttonList = new UIButton[] { prev.GetComponent<UIButton>(), next.GetComponent<UIButton>() };
			Tap("Play", root, 0, -330).AddComponent<TestButtonPress>().cardSelector = selector;

			// Developer tools
			Widget<UILabel>("Fps", root, -450, -360, 1, 1).gameObject.AddComponent<FpsDisplay>();
			// The DebugInfo script sits on its own node while its label is a separate widget.
			DebugInfo debug = Node("DebugInfo", root).AddComponent<DebugInfo>();
			debug.debugLabel = Widget<UILabel>("DebugLabel", root, 0, -360, 1, 1);
		}

		//------------------------------------------------ 2: exam
		static void Exam()
		{
			Transform root = Root();
			GameObject examObject = Node("Exam", root);
			examObject.AddComponent<AudioSource>();
			Exam exam = examObject.AddComponent<Exam>();
			examObject.AddComponent<MyFacebook>();
			// Four slots, one per quadrant: Card0 top-left, Card1 top-right, Card2 bottom-left,
			// Card3 bottom-right.
			float[] cx = { -256, 256, -256, 256 };
			float[] cy = { 192, 192, -192, -192 };
			for (int i = 0; i < 4; i++)
			{
				GameObject go = Node("Card" + i, examObject.transform, cx[i], cy[i]);
				go.AddComponent<AudioSource>();
				StudyCard card = go.AddComponent<StudyCard>();
				card.image = Widget<UITexture>("Image", go.transform, 0, 0, 1024, 768);
				card.errorSign = Widget<UISprite>("ErrorSign", go.transform, 0, 0, 200, 200).gameObject;
				card.errorSign.GetComponent<UISprite>().spriteName = "error";
				card.errorSign.SetActive(false);
				// Three clips of 0.5 seconds each.
				Anim(go, "StudyCardMove", 0.5f, "StudyCardCenter", 0.5f, "StudyCardHide", 0.5f);
				FullScreenRelativeMove move = go.AddComponent<FullScreenRelativeMove>();
				// Mirroring follows the sign of the slot, so Card2 at (-256, -192) mirrors both
				// ways and Card1 neither.
				move.mirrorHorizontal = cx[i] < 0;
				move.mirrorVertical = cy[i] < 0;
				// Each card gets a "Button" child that sends OnCardClicked to the Exam object.
				Button("Button", go.transform, 0, 0, examObject, "OnCardClicked");
			}
			exam.soundWrong = Clip("Common/Sounds/wrong");
			exam.soundAward = Clip("Common/Sounds/award");

			MyLabel info = Widget<UILabel>("Info", root, 0, -300, 1, 1).gameObject.AddComponent<MyLabel>();
			info.lineWidthScreenPercent = 0.8f;
			exam.infoLabel = info;
			// A bare UIButton with no sprite or label.
			exam.infoCopyright = Node("Copyright", root, 400, -360).AddComponent<UIButton>();
			exam.hintMessage = Hint("HintBack", root, -300, 330, "HINT_BACK");
			exam.buttonBack = Button("Back", root, -450, 330, examObject, null);

			// Stars: three positions and a star prefab
			Stars stars = Node("Stars", root).AddComponent<Stars>();
			// Three star spots, the middle one raised 50 units above the two outer ones.
			stars.starPositions = new Transform[] { Node("Pos0", stars.transform, -200, 0).transform, Node("Pos1", stars.transform, 0, 50).transform, Node("Pos2", stars.transform, 200, 0).transform };
			// The template node is 150 by 150 and its image is 1 by 1, so the star's size comes
			// from the template.
			GameObject star = Asset(Node("Star", null, 0, 0, 150, 150));
			Widget<UIFilledSprite>("Image", star.transform, 0, 0, 1, 1).spriteName = "star_filled";
			Star starComponent = star.AddComponent<Star>();
			starComponent.starSoundFilled = Clip("Common/Sounds/star_filled");
			starComponent.starSoundEmpty = Clip("Common/Sounds/star_empty");
			star.AddComponent<FullScreenRelativeMove>();
			star.AddComponent<RelativeScale>();
			Anim(star, "StarShow", 0.5f);
			stars.starPrefab = starComponent;
			exam.stars = stars;

			// Balloons: the atlas of the level, a balloon prefab with its explosion
			UIAtlas atlas = Node("BalloonAtlas", root).AddComponent<UIAtlas>();
			// The atlas only gets sprite entries with these three names.
			foreach (string color in new string[] { "balloon_red", "balloon_blue", "balloon_green" })
			{
				UIAtlas.Sprite sprite = new UIAtlas.Sprite();
				sprite.name = color;
				atlas.spriteList.Add(sprite);
			}
			Node("BalloonRoot", root).AddComponent<RootBalloonGenerator>().atlas = atlas;
			GameObject explosion = Asset(Node("Explosion", null));
			// A one-second particle burst with a light of range 10.
			explosion.AddComponent<ParticleSystem>().duration = 1;
			Node("Flash", explosion.transform).AddComponent<Light>().range = 10;
			GameObject balloon = Asset(Node("Balloon", null));
			balloon.AddComponent<AudioSource>();
			// The balloon's sprite is 100 by 120.
			UIFilledSprite balloonSprite = Widget<UIFilledSprite>("Sprite", balloon.transform, 0, 0, 100, 120);
			Balloon balloonComponent = balloon.AddComponent<Balloon>();
			balloonComponent.sprite = balloonSprite;
			BalloonExploder exploder = balloon.AddComponent<BalloonExploder>();
			// A single explosion entry that points at the template's particle system.
			BalloonExploder.Explosion pop = new BalloonExploder.Explosion();
			pop.explosion = explosion.GetComponent<ParticleSystem>();
			pop.explosionSound = Clip("Common/Sounds/click");
			exploder.explosions = new BalloonExploder.Explosion[] { pop };
			// Explosions start 20 units above the balloon's centre.
			exploder.explosionPoint = Node("ExplosionPoint", balloon.transform, 0, 20).transform;
			// At y -450 the generator sits below the bottom edge of the 768-high screen at -384.
			GameObject generator = Node("Balloons", root, 0, -450);
			generator.AddComponent<AudioSource>();
			BalloonGenerator balloons = generator.AddComponent<BalloonGenerator>();
			balloons.balloonPrefab = balloonComponent;
			balloons.sound = Clip("Common/Sounds/balloons");
			exam.balloonGenerator = balloons;

			// Award sharing panel
			GameObject social = Node("Social", root);
			// Share calls the Exam object, while Logout calls the Social panel where
			// SocialNetworkLogoutButton lives.
			Button("Share", social.transform, 0, -200, examObject, "OnFacebookBtnClick", "SHARE_AWARD");
			SocialNetworkLogoutButton logout = social.AddComponent<SocialNetworkLogoutButton>();
			logout.logoutButton = Button("Logout", social.transform, 300, -200, social, "LogountButtonClick", "LOGOUT");
			logout.vk = social.AddComponent<MyVkontakte>();
			// The Facebook component is the one already on the Exam object, not a second copy.
			logout.fb = examObject.GetComponent<MyFacebook>();
			exam.objSocialNetwork = social.transform;
		}

		//------------------------------------------------ 3: credits
		static void Credits()
		{
			Transform root = Root();
			Text("Title", root, 0, 300, "TITLE_CREDITS");
			Text("Text", root, 0, 0, "CREDITS_TEXT");
			Tap("Back", root, -450, 330).AddComponent<BackToMenuOnClick>();
			CameraTest test = Node("CameraTest", root).AddComponent<CameraTest>();
			// The first child of the root is the UI camera made by Root.
			test.cam = root.GetChild(0).GetComponent<Camera>();
			test.label = Widget<UILabel>("CameraLabel", root, 0, -300, 1, 1);
			test.uiroot = root.GetComponent<UIRoot>();
			Node("MyTime", root).AddComponent<MyTime>();
			Node("ParamTest", root).AddComponent<ParamTest>();
		}

		//------------------------------------------------ 4: settings
		static void Settings()
		{
			Transform root = Root();
			Text("Title", root, 0, 300, "TITLE_SETTINGS");
			Node("DebugPanel", root).AddComponent<AutoDisableObjectOnAwake>();
			AudioClip click = Clip("Common/Sounds/click");
			// The order must match LanguageCode, EN first and RU second, since each index is cast
			// to that enum.
			string[] codes = { "EN", "RU" };
			for (int i = 0; i < codes.Length; i++)
			{
				// EN sits at x -150 and RU at x 150.
				GameObject flag = Node("Flag" + codes[i], root, -150 + 300 * i, 120);
				Widget<UITexture>("Image", flag.transform, 0, 0, 128, 96).mainTexture = Resources.Load("Languages/Assets/" + codes[i] + "/Flag") as Texture2D;
				// The selection frame is 140 by 108 around a 128 by 96 flag, 6 units of border on
				// each side.
				UISprite selection = Widget<UISprite>("Selection", flag.transform, 0, 0, 140, 108);
				selection.spriteName = "selection";
				LanguageSelectorSprite selector = selection.gameObject.AddComponent<LanguageSelectorSprite>();
				selector.languageCode = (LanguageCode)i;
				selector.clickSound = click;
			}
			UISprite flagSprite = Widget<UISprite>("FlagSprite", root, 0, 220, 64, 48);
			// The sprite name itself comes from the strings sheet, so the English sheet's value
			// for the key is used here.
			flagSprite.spriteName = English("FLAG_SPRITE");
			flagSprite.gameObject.AddComponent<MyLocalizedUIWidget>().key = "FLAG_SPRITE";
			Flag("CurrentFlag", root, 150, 220);
			// The two switches sit at y -100 and y -200.
			Switch(root, "CapitalLetters", -100, "CAPITAL_LETTERS");
			Switch(root, "LongTapExamExit", -200, "LONG_TAP_EXIT");
			Tap("Back", root, -450, 330).AddComponent<BackToMenuOnClick>();
		}

		static void Switch(Transform root, string key, float y, string textKey)
		{
			// The key is both the object's name and the PlayerPrefs key.
			GameObject go = Node(key, root, 0, y);
			Widget<UISlicedSprite>("Image", go.transform, 0, 0, 100, 50);
			// The label sits 250 units to the left of the switch.
			Text("Label", go.transform, -250, 0, textKey);
			MyButtonSwitch s = go.AddComponent<MyButtonSwitch>();
			s.playerPrefsKey = key;
			s.spriteNameOn = "switch_on";
			s.spriteNameOff = "switch_off";
		}

		//------------------------------------------------ FacebookTest (opened by name)
		static void FacebookTestScene()
		{
			Transform root = Root();
			GameObject go = Node("FacebookTest", root);
			FacebookTest test = go.AddComponent<FacebookTest>();
			test.labelLog = Widget<UILabel>("Log", root, 0, 0, 1, 1);
			test.statusLog = Widget<UILabel>("Status", root, 0, 330, 1, 1);
			Widget<UITexture>("Image", root, 0, -200, 256, 256);
			string[] buttons = { "Init", "Login", "Logout", "Publish" };
			for (int i = 0; i < buttons.Length; i++)
			{
				// Buttons at x -300, -100, 100 and 300 call btnInit, btnLogin, btnLogout and
				// btnPublish.
				Button(buttons[i], root, -300 + 200 * i, -330, go, "btn" + buttons[i]);
			}
		}
	}
}
