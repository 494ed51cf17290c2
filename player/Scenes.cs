// The game's scenes, built in code in place of the scene files. A helper fills each component's
// inspector fields as a scene file would: a blank object, named after the field, for every null
// public field of type GameObject (hidden: panels and prefabs), engine component or asset;
// [Serializable] classes and arrays alike. Fields of the project's own script types and
// [HideInInspector] fields are left to the lines below or to the scripts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    public static void Register()
    {
        // Each registration pairs a build index and a scene name with the method that builds its
        // objects; index 0 is the one Main loads first.
        Engine.Register(0, "Splash", () => Obj("SplashScreen").AddComponent<SplashScreen>());
        Engine.Register(1, "MainMenu", MainMenu);
        Engine.Register(2, "GamePlay", GamePlay);
        Engine.Register(3, "LevelBased", LevelBased);
        // The loading scene holds only a SceneSwitch with time 2 and scene 2, the index registered
        // for GamePlay.
        Engine.Register(4, "LoadingScene", () => Add<SceneSwitch>(Obj("SceneSwitch"), s => { s.time = 2; s.scene = 2; }));
    }

    static void MainMenu()
    {
        Obj("Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        MainMenuScript menu = Add<MainMenuScript>(Obj("MainMenuScript"));
        // Fill makes every GameObject field a hidden object, so each panel or button the menu
        // starts with must be shown explicitly.
        Show(menu.MainMenu, menu.mainCanvas, menu.BtnRateUs, menu.BtnRemoveAds, menu.SoundONobj);
        // The setup runs before Fill, so the panels shared with the menu are kept and not replaced
        // by blanks; the four-slot ItemsList, all null, is then filled with ItemsList[0] to
        // ItemsList[3].
        ItemSelectionMain items = Add<ItemSelectionMain>(Obj("ItemSelectionMain"), i =>
        {
            i.ItemsList = new GameObject[4];
            i.PricesList = new[] { 0, 100, 200, 300 };
            i.TotalCoins = menu.TotalCoins;
            i.MainMenu = menu.MainMenu;
            i.GameType = menu.GameType;
            i.Itemselection = menu.ItemSelection;
        });
        // ItemsList[0] exists only because Fill filled the array sized in the setup.
        Show(items.ItemsList[0], items.btnPlay);
        Add<GameTypeMain>(Obj("GameTypeMain"), g =>
        {
            g.FreeModeScene = "GamePlay";
            g.ItemSelectionPanel = menu.ItemSelection;
            g.LeveSelectionPanel = menu.LevelSelection;
            g.GameTypePanel = menu.GameType;
        });
        LevelSelection levels = Add<LevelSelection>(Obj("LevelSelection"), l =>
        {
            // Ten null slots each become a hidden object named BtnLevels[0] to BtnLevels[9]; the
            // loop below gives each of those a Button and shows it.
            l.BtnLevels = new GameObject[10];
            l.BtnLocked = new GameObject[10];
            l.LevelBasedScene = "LevelBased";
            l.GameTypePannel = menu.GameType;
            l.levelSelectionPannel = menu.LevelSelection;
        });
        foreach (GameObject button in levels.BtnLevels)
        {
            button.AddComponent<Button>();
            button.SetActive(true);
        }
        GameObject store = Obj("StoreHandler");
        store.AddComponent<StoreHandler>();
        store.AddComponent<MyIAPManager>();
        GameObject promo = Obj("MoreGames");
        promo.AddComponent<Image>();
        promo.AddComponent<Button>();
        promo.AddComponent<MoreGamesForMenu>();
        Add<Rating>(Obj("Rating"), r => r.serverUrl = Environment.GetEnvironmentVariable("RATING_URL") ?? "http://localhost:8765/rating");
        // The three characters are tagged Player and parented under the Players object Fill made
        // for the menu. Index i sets x to 100 * (i + 1) and PlayerNumber to i + 1, so the first
        // character is at x 100 with number 1.
        GameObject[] characters = new[] { "Micheal", "Trevor", "Franklin" }.Select((name, i) =>
        {
            GameObject c = Obj(name, "Player", menu.Players.transform);
            c.transform.position = new Vector3(100 * (i + 1), 0, 0);
            c.AddComponent<Animator>();
            c.AddComponent<BoxCollider>();
            Add<OriginalPosition>(c, o => o.PlayerNumber = i + 1);
            return c;
        }).ToArray();
        GameObject selection = Obj("PlayerSelection", parent: menu.Players.transform);
        Add<PlayerSelection>(selection);
        // PlayerSelection and TouchToPlayer share one object, and TouchToPlayer starts on the
        // first character.
        Add<TouchToPlayer>(selection, t => t.PlayerCharacter1 = characters[0]);
        GameObject showroom = Obj("Showroom");
        showroom.transform.position = new Vector3(0, 100, 0);
        showroom.AddComponent<BoxCollider>();
        showroom.AddComponent<RotateOnTouch>();
        Add<TypeWriterEffects>(Obj("TypeWriter"), t => t.message = new[] { "Welcome to the city.", "Pick your player." });
    }

    static void GamePlay()
    {
        GameObject camera = Obj("Camera", "MainCamera");
        camera.AddComponent<Camera>();
        // The follow camera is a component on the same object as the Camera, and AIContoller is
        // handed that component.
        Obj("AIContoller").AddComponent<AIContoller>().playerCamera = camera.AddComponent<PlayerCamera>();
        Hudscript hud = Add<Hudscript>(Obj("Hudscript"), h =>
        {
            h.Canvases = new GameObject[3];
            h.PlayerMesh = new SkinnedMeshRenderer[4];
            h.levelReward = 500;
        });
        // Fill gave StoreCam a Camera on a new active child; it is disabled here so that only the
        // main camera is on.
        hud.StoreCam.enabled = false;
        Show(hud.HudItems, hud.gamePlayControls, hud.InventoryBtn, hud.PunchSelectBtn);
        // The weapon buttons are moved under InventoryUI; PunchSelectBtn is shown above, and the
        // rest stay hidden.
        foreach (GameObject button in new[] { hud.PistolSelectBtn, hud.RifleSelectBtn, hud.BazookaSelectBtn, hud.BatSelectBtn, hud.PunchSelectBtn })
            button.transform.parent = hud.InventoryUI.transform;
        Show(hud.Canvases);
        hud.MissionHint.transform.parent = hud.MissionHintBG.transform;
        // DummyLoading switches to index 4, the loading scene.
        Add<SceneSwitch>(hud.DummyLoading, s => s.scene = 4);
        Add<HomeLoading>(hud.DummyMenuLoading);
        // PlayerInStore is a project script type, which Fill leaves null, so it is built under the
        // StoreObject that Fill made and assigned to the hud by hand.
        hud.storePlayer = Add<PlayerInStore>(Obj("PlayerInStore", parent: hud.StoreObject.transform), p =>
        {
            p.MichealOutfits = new GameObject[5];
            p.TrevorOutfits = new GameObject[5];
            p.FranklinOutfits = new GameObject[5];
        });
        Add<SoundManager>(Obj("SoundManager"), s => s.CarMusicSound = new AudioSource[3]);
        LevelSpawner spawner = Add<LevelSpawner>(Obj("LevelSpawner"), s =>
        {
            s.MichealOutfits = Outfits("Micheal");
            s.TrevorOutfits = Outfits("Trevor");
            s.FranklinOutfits = Outfits("Franklin");
            s.PlayerSpawnPoints = new Transform[4];
            s.Levels = new GameObject[10];
        });
        // Transform is an engine component, so Fill made four child objects for the spawn points;
        // they stand at x 0, 2, 4 and 6.
        for (int i = 0; i < 4; i++)
            spawner.PlayerSpawnPoints[i].position = new Vector3(2 * i, 0, 0);
        // Each level gets a disabled NavMeshAgent dealer and a "start" marker. The markers of
        // levels 1 to 5 are tagged Level1 to Level5; i = 7 gives an Untagged marker.
        for (int i = 0; i < 10; i++)
        {
            Obj("Dealer", parent: spawner.Levels[i].transform).AddComponent<NavMeshAgent>().enabled = false;
            Marker("start", i < 5 ? "Level" + (i + 1) : "Untagged", spawner.Levels[i].transform);
        }
        Marker("Level1Meet", "Level1Meet", spawner.Levels[0].transform);
        // The timer object starts hidden, and its TimerCount writes to a Text on that same object.
        GameObject timer = Obj("TimerText", active: false);
        Add<TimerCount>(timer, t => t.timerText = timer.AddComponent<Text>());
        MissionManager missions = Add<MissionManager>(Obj("MissionManager"), m =>
        {
            // lvl1 is set before Fill. Because BombMission is [Serializable], Fill recurses into
            // it, keeps TimerText and makes hidden Bomb, ExplosionCamera and Explosion objects.
            m.lvl1 = new MissionManager.BombMission { TimerText = timer };
            m.lvl3 = Gangsters(3, 50);
            m.lvl4 = Gangsters(4, 60);
            m.lvl5 = Gangsters(5, 70);
        });
        // Bomb exists only after Fill has run on the mission.
        missions.lvl1.Bomb.AddComponent<bl_MiniMapItem>();
        Human<CivillianHealthController>("Civilian", 80, null);
        GameObject bike = Obj("Bike");
        // The rider is a child of the bike, and the links are set both ways: the rider's
        // ParentBike and the bike's Rider.
        GameObject rider = Human<RiderHealthController>("Rider", 90, bike.transform);
        rider.GetComponent<RiderHealthController>().ParentBike = Add<BikeComponents>(bike, b => b.Rider = rider.transform);
        Add<CreateAI>(Obj("CreateAI"));
        Add<EffectsAccess>(Obj("EffectsAccess"));
        // panels.miniMap comes from Fill's recursion into the [Serializable] Panels class and
        // starts hidden, so it is shown here.
        Show(Add<GameUI>(Obj("GameUI")).panels.miniMap);
        Obj("MiniMap").AddComponent<bl_MiniMap>();
        Add<ChangeMasks>(Obj("ChangeMasks", parent: hud.StoreObject.transform), c =>
        {
            c.weapons = new GameObject[4];
            c.Masks = new GameObject[6];
        });
        // The pickups are unparented markers, so they get no minimap icon. They sit at y -20 and x
        // 10 + 3i, so the eighth is at x 31; "Rifle" is tagged Rifle but named RiflePickup.
        string[] pickups = { "Cash", "Health", "FirstAid", "Water", "Finish", "EnemyWeapon", "BombDiffuse", "Rifle" };
        for (int i = 0; i < pickups.Length; i++)
            Marker(pickups[i] == "Rifle" ? "RiflePickup" : pickups[i], pickups[i], null).transform.position = new Vector3(10 + 3 * i, -20, 0);
        // BombDiffuse is moved under level 1 only after it was made, so it has no minimap icon.
        Engine.Find("BombDiffuse").transform.parent = spawner.Levels[0].transform;
        Engine.Find("Cash").AddComponent<Invector.vRotateObject>().rotationSpeed = new Vector3(0, 90, 0);
        Add<GunController>(Obj("Gun"), g => g.muzzleFlash = new ParticleSystem[2]);
        Obj("SaveManager").AddComponent<SaveManager>();
        Obj("PlayerAim").AddComponent<PlayerAim>();
        Add<InstantiateEnv>(Obj("InstantiateEnv"));
        Add<EnvInitializer>(Obj("EnvInitializer"));
    }

    static void LevelBased()
    {
        Obj("Camera", "MainCamera").AddComponent<Camera>();
        Add<levelManager>(Obj("levelManager"), l =>
        {
            l.Levels = new GameObject[10];
            l.Players = new GameObject[4];
        });
        GameManager game = Add<GameManager>(Obj("GameManager"), g => g.totalLevels = 10);
        Show(game.GamePlayPanel, game.nextButton);
        Add<SoundManager>(Obj("SoundManager"));
    }

    /// <summary>Five outfits of one character: each a player, hidden until LevelSpawner picks one.</summary>
    static GameObject[] Outfits(string character) => Enumerable.Range(1, 5).Select(n =>
    {
        // The outfits are named character plus 1 to 5, tagged Player and hidden.
        GameObject p = Obj(character + n, "Player", active: false);
        p.AddComponent<Animator>();
        p.AddComponent<BoxCollider>();
        p.AddComponent<TriggerDetection>();
        Add<PlayerHealthController>(p, h =>
        {
            h.isPlayer = true;
            h.power = 100;
        });
        MeleeShooterController shooter = Add<MeleeShooterController>(p, m =>
        {
            m.pistolDamage = 5;
            m.rifleDamage = 5;
        });
        // The limb and bat colliders that Fill made start disabled.
        foreach (Collider c in new[] { shooter.leftArm, shooter.rightArm, shooter.leftLeg, shooter.rightLeg, shooter.BatCollider })
            c.enabled = false;
        Add<ActivePlayerMasks>(p, a => a.Masks = new GameObject[6]);
        return p;
    }).ToArray();

    /// <summary>Two gangsters of a mission level, under a hidden parent, side by side from x.</summary>
    static MissionManager.GangsterMission Gangsters(int level, float x)
    {
        GameObject gangsters = Obj("Gangsters" + level, active: false);
        for (int i = 0; i < 2; i++)
        {
            // Each gangster is named after its level plus A or B and stands 2 apart: level 3 at x
            // 50 gives Gangster3A at 50 and Gangster3B at 52.
            GameObject enemy = Human<EnemyHealthController>("Gangster" + level + (char)('A' + i), x + 2 * i, gangsters.transform);
            enemy.AddComponent<EnemyAI>();
            enemy.AddComponent<bl_MiniMapItem>();
        }
        return new MissionManager.GangsterMission { Gangsters = gangsters };
    }

    /// <summary>A person tagged Human at (x, 0, 20), in front of the camera, with a health bar of its own.</summary>
    static GameObject Human<T>(string name, float x, Transform parent) where T : HealthController
    {
        GameObject human = Obj(name, "Human", parent);
        human.transform.position = new Vector3(x, 0, 20);
        human.AddComponent<Animator>();
        human.AddComponent<BoxCollider>();
        // reward is set before Fill; Fill then makes the hidden CashObj and HealthBar under the
        // human.
        T health = Add<T>(human, h => h.reward = 50);
        health.CashObj.tag = "Cash";
        health.CashObj.AddComponent<BoxCollider>();
        // The bar is moved under its own active HealthBarBG child, so hiding the bar's parent on
        // death hides only the bar.
        health.HealthBar.transform.parent = Obj("HealthBarBG", parent: human.transform).transform;
        return human;
    }

    static GameObject Marker(string name, string tag, Transform parent)
    {
        GameObject marker = Obj(name, tag, parent);
        marker.AddComponent<BoxCollider>();
        // Only markers placed inside a level get a minimap icon.
        if (parent != null)
            marker.AddComponent<bl_MiniMapItem>();
        return marker;
    }

    static GameObject Obj(string name, string tag = "Untagged", Transform parent = null, bool active = true)
    {
        // The tag is set before parenting, and objects start active unless asked otherwise.
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    static void Show(params GameObject[] objects)
    {
        foreach (GameObject o in objects)
            o.SetActive(true);
    }

    static T Add<T>(GameObject owner, Action<T> setup = null) where T : Component
    {
        T component = owner.AddComponent<T>();
        // The setup runs before Fill so that fields set by the builder survive; Fill only replaces
        // nulls.
        setup?.Invoke(component);
        Fill(component, owner.transform);
        return component;
    }

    static void Fill(object target, Transform owner)
    {
        // Only public instance fields are filled, and any marked HideInInspector are skipped.
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.IsDefined(typeof(HideInInspector)))
                continue;
            object value = field.GetValue(target);
            if (field.FieldType.IsArray)
            {
                // A null array becomes an empty one, so an array the builder did not size stays
                // empty; null slots get names such as "Levels[3]".
                Array array = (Array)value ?? Array.CreateInstance(field.FieldType.GetElementType(), 0);
                for (int i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null)
                        array.SetValue(Make(field.FieldType.GetElementType(), field.Name + "[" + i + "]", owner), i);
                // The array is written back, which is needed when the field was null.
                field.SetValue(target, array);
            }
            else if (value == null)
                field.SetValue(target, Make(field.FieldType, field.Name, owner));
            else if (Serializable(field.FieldType))
                Fill(value, owner);
        }
    }

    static object Make(Type type, string name, Transform owner)
    {
        // engine is true only for types defined in the same assembly as UnityEngine.Object.
        bool engine = type.Assembly == typeof(Object).Assembly;
        if (type == typeof(GameObject))
            return Obj(name, parent: owner, active: false);
        if (engine && typeof(Component).IsAssignableFrom(type))
            return Obj(name, parent: owner).AddComponent(type);
        if (engine && typeof(Object).IsAssignableFrom(type))
        {
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // Project script types, strings and other types that are not [Serializable] stay null.
        if (!Serializable(type))
            return null;
        object nested = Activator.CreateInstance(type);
        Fill(nested, owner);
        return nested;
    }

    /// <summary>
    /// Only classes that carry [Serializable] themselves count, because inherited attributes are
    /// not checked; strings and engine objects are excluded.
    /// </summary>
    static bool Serializable(Type type) =>
        type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type);
}
