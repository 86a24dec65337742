// The host's scenes: the objects that the scripts look up, named and nested as their code expects.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
	/// <summary>
	/// The constructor adds each object to Engine.objects, so creation order decides which
	/// same-named object GameObject.Find returns. During a scene load SetActive sends no OnEnable;
	/// LoadScene sends it afterwards to the objects still active.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		var label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// No Button component is added. Host.Click starts at the named object's parent, so the click
	/// goes to the first ancestor with a component that has an OnClick method.
	/// </summary>
	static void Buttons(Transform parent, params string[] names)
	{
		foreach (var name in names)
			Make(name, parent);
	}

	/// <summary>The menu is shown first; the other screens start hidden.</summary>
	void BuildMenu()
	{
		// Loading loads the Level scene from OnEnable, so it starts hidden; built active, it would
		// get OnEnable from LoadScene at the end of this build and switch scenes at once.
		var store = Make("Store", null, false);
		store.AddComponent<StoreMenu>();
		var loading = Make("Loading", null, false);
		loading.AddComponent<Loading>();

		var menu = Make("MainMenu").AddComponent<MenuUI>();
		menu.exit = Make("Exit", null, false);
		menu.shop = store;
		menu.setting = Make("Settings", null, false);
		menu.gold = Label("Gold", menu.transform);
		menu.cash = Label("Cash", menu.transform);
		// Names such as Cross, Get and Ad1 repeat on several screens. Children of a hidden screen
		// are not active in hierarchy, so Find resolves each name to the shown screen's object; if
		// two screens show at once, MainMenu's, made first, wins.
		Buttons(menu.transform, "Play", "Weapon", "Get", "Shop", "Setting", "Cross", "More", "Rate", "Ad1", "Ad2", "GetReward", "BlockAds");

		var levels = Make("LevelSelection", null, false).AddComponent<LevelSelection>();
		var ls = levels.transform;
		menu.levelSelection = levels.gameObject;
		levels.mainMenu = menu.gameObject;
		levels.shop = store;
		levels.loading = loading;
		levels.gold = Label("Gold", ls);
		levels.cash = Label("Cash", ls);
		levels.stars = Label("Stars", ls);
		levels.levelNumber = Label("LevelNumber", ls);
		levels.goldReward = Label("GoldReward", ls);
		levels.cashReward = Label("CashReward", ls);
		levels.levelObjective = Label("Objective", ls);
		levels.star1Condition = Label("Star1Condition", ls);
		levels.star2Condition = Label("Star2Condition", ls);
		levels.star3Condition = Label("Star3Condition", ls);
		levels.audioSource = levels.gameObject.AddComponent<AudioSource>();
		levels.audioClip = new AudioClip { name = "Type" };
		Buttons(ls, "Cross", "Get", "GetReward", "Ad1", "Ad2");
		levels.leftArrow = Make("Left", ls);
		levels.rightArrow = Make("Right", ls);
		levels.play = Make("Play", ls).AddComponent<Button>();
		levels.play.interactable = false;
		// Six pages of five give missions 1 to 30 in order; for page index 1 (Page2), n runs from
		// 1*5+1 = 6 to 10.
		levels.levelSets = new Transform[6];
		for (int page = 0; page < 6; page++)
		{
			var set = Make("Page" + (page + 1), ls);
			set.AddComponent<Animation>();
			levels.levelSets[page] = set.transform;
			for (int n = page * 5 + 1; n <= page * 5 + 5; n++)
			{
				// Each mission is named by its number and holds a shown Lock, a hidden Marker and
				// three star Images.
				var mission = Make(n.ToString(), set.transform).transform;
				Make("Lock", mission);
				Make("Marker", mission, false);
				for (int k = 1; k <= 3; k++)
					Make("Star" + k, mission).AddComponent<Image>();
			}
		}

		var weapons = Make("WeaponSelection", null, false).AddComponent<WeaponSelection>();
		var ws = weapons.transform;
		menu.weaponSelection = weapons.gameObject;
		weapons.mainMenu = menu.gameObject;
		weapons.shop = store;
		weapons.gold = Label("Gold", ws);
		weapons.cash = Label("Cash", ws);
		Buttons(ws, "Cross", "Get", "GetReward", "Ad1", "Ad2");
		string[] names = { "SCRifle", "AMRifle", "CQ16", "SMG", "SMG3", "Slugger" };
		// The models are hidden root objects such as SCRifleModel; index i in weapons, weaponLocks
		// and equippedTags and the button names[i] all belong to one weapon.
		weapons.weapons = names.Select(n => Make(n + "Model", null, false)).ToArray();
		weapons.weaponLocks = new GameObject[6];
		weapons.equippedTags = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			var button = Make(names[i], ws).transform;
			weapons.weaponLocks[i] = Make("Lock", button);
			weapons.equippedTags[i] = Make("Equipped", button, false);
		}
		// Each stat bar holds Pip1 to Pip5, each with a hidden Fill child.
		weapons.weaponDetails = new[] { "Bullets", "FireRate", "Reload", "Magazine", "Headshot" }.Select(stat =>
		{
			var bar = Make(stat, ws).AddComponent<Image>();
			for (int p = 1; p <= 5; p++)
				Make("Fill", Make("Pip" + p, bar.transform).transform, false);
			return bar;
		}).ToArray();
		Make("GoldIcon", ws);
		weapons.weaponGoldPrice = Label("GoldAmount", Make("GoldPrice", ws).transform);
		Make("CashIcon", ws);
		weapons.weaponCashPrice = Label("CashAmount", Make("CashPrice", ws).transform);

		// Both keep themselves across scene loads, so a later Menu load finds them already there.
		if (!Object.FindObjectOfType<CrossPromotion>())
		{
			var promo = Make("CrossPromotion").AddComponent<CrossPromotion>();
			// The host's promotion settings reach CrossPromotion only on the first build, when no
			// active CrossPromotion exists yet.
			promo.crossPromotion_Database = promotion;
			promo.Panel_CrossPromotion = Make("Panel_CrossPromotion", promo.transform, false);
			var panel = promo.Panel_CrossPromotion.transform;
			promo.Image_Background = Make("Background", panel).AddComponent<Image>();
			promo.Text_Corner = Label("Corner", panel);
			promo.Image_Tag = Make("Tag", panel).AddComponent<Image>();
			promo.Image_Frame = Make("Frame", panel).AddComponent<Image>();
		}
		if (!Object.FindObjectOfType<MyAdsManager>())
			Make("AdsManager").AddComponent<MyAdsManager>();
	}

	/// <summary>The level: the LevelManager's object holds one enemy group a mission.</summary>
	void BuildLevel()
	{
		var player = Make("Player");
		player.tag = "Player";
		player.AddComponent<FPSRigidBodyWalker>();
		player.AddComponent<InputControl>();
		player.AddComponent<FPSPlayer>();
		player.AddComponent<Collider>();
		var camera = Make("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraControl>().playerObj = player;

		var manager = Make("LevelManager").AddComponent<LevelManager>();
		manager.gameObject.AddComponent<AudioSource>();
		manager.player = player.transform;
		manager.smoothMouseLook = camera.AddComponent<SmoothMouseLook>();
		manager.playerPoints = Make("PlayerPoints").transform;
		manager.wayPoints = Make("WayPoints").transform;
		manager.soldierMaterials = Enumerable.Range(1, 5).Select(i => new Material("Soldier" + i)).ToArray();
		// Every soldier mesh starts with this one shared material, so Show prints material=Own for
		// each until a script replaces it.
		var own = new Material("Own");
		// Each mission n gets one player point, one enemy group and two routes; for n = 3, Point3
		// sits at (3, 0, 6) turned 30 degrees, Group3 is LevelManager's GetChild(2), and Route3.2
		// has waypoints at (32, 0, 1) and (32, 0, 6).
		for (int n = 1; n <= 30; n++)
		{
			var point = Make("Point" + n, manager.playerPoints).transform;
			point.localPosition = new Vector3(n, 0, 2 * n);
			point.eulerAngles = new Vector3(0, 10 * n, 0);
			var group = Make("Group" + n, manager.transform).transform;
			for (int e = 1; e <= 2; e++)
			{
				var route = Make("Route" + n + "." + e, manager.wayPoints);
				for (int w = 0; w < 2; w++)
					Make("Waypoint" + w, route.transform).transform.localPosition = new Vector3(10 * n + e, 0, 5 * w + 1);
				// Enemies start hidden, so Find, Show and the frame loop skip them and their AI
				// until something activates them.
				var enemy = Make("Enemy" + e, group, false);
				enemy.AddComponent<AI>().waypointGroup = route;
				var soldier = Make("Soldier", enemy.transform).transform;
				Make("Skeleton", soldier);
				var meshes = Make("Meshes", soldier).transform;
				for (int m = 0; m < 4; m++)
					Make("Mesh" + m, meshes).AddComponent<SkinnedMeshRenderer>().material = own;
			}
		}

		manager.gameUI = Make("GameUI").AddComponent<GameUI>();
		manager.gameUI.targets = Label("Targets", manager.gameUI.transform, "0/2");
		manager.gameUI.time = Label("Time", manager.gameUI.transform, "2:00");
		manager.gameUI.healthText = Label("Health", manager.gameUI.transform, "100%");
		// Next is a child of MissionSuccess, so a click on Next reaches SuccessMenu.OnClick
		// through the parent walk in Host.Click.
		manager.missionSuccess = Make("MissionSuccess", null, false);
		manager.missionSuccess.AddComponent<SuccessMenu>();
		Make("Next", manager.missionSuccess.transform);
		manager.missionFail = Make("MissionFail", null, false);

		var ladder = Make("Ladder");
		ladder.AddComponent<Ladder>();
		ladder.AddComponent<Collider>();
		var lean = Make("LeanCollider");
		lean.AddComponent<LeanColliderDamage>();
		lean.AddComponent<Collider>();
	}
}
