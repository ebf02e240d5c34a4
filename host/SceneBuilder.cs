// Builds the game's scene in code, as a loaded Unity scene would hand it over: the screen
// controllers and managers with their serialized fields filled by blank objects, the player and
// its guns with their sound controllers, the prefabs and the map points. No art: blanks only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class SceneBuilder
{
    static readonly Type[] Managers =
    {
        typeof(StoreC), typeof(SettingC), typeof(ModeC), typeof(MapC), typeof(ZombieLevelC), typeof(RecommendC),
        typeof(TuiJian), typeof(LuckySpinnerC), typeof(NoCoins), typeof(MsgC), typeof(ShowMessage),
        typeof(GameSoundController), typeof(GameSoundController2), typeof(Ads), typeof(GameBtnManager),
        typeof(ZombieModeManager), typeof(MixedModeManager), typeof(TargetCamera), typeof(GameOverC),
    };

    // Array fields sized as the code indexes them; the others get 3 entries.
    static readonly Dictionary<string, int> ArraySizes = new Dictionary<string, int>
    {
        { "stars", 5 }, { "unstars", 5 }, { "leftItemsBtn", 8 }, { "equipedSprite", 8 }, { "emptyLabel", 8 },
        { "oresCount", 7 }, { "suitePrice", 6 }, { "oreLabel", 7 }, { "boxs", 13 }, { "levelBoxs", 8 },
        { "levels", 8 }, { "ranks", 8 }, { "footStepClips", 4 }, { "armorLabel", 2 }, { "glovesLabel", 2 },
        { "grenadeLabel", 2 }, { "medicalLabel", 2 }, { "decoyLabel", 2 },
    };

    /// <summary>The function each widget's NGUI event receiver ("Game") is told when the player changes it.</summary>
    public static readonly Dictionary<string, string> Functions = new Dictionary<string, string>
    {
        { "ModeC.popUpList", "OnSelectionChange" }, { "ModeC.ctUISlider", "OnIntelligentC" },
        { "ModeC.mtUISlider", "OnIntelligentM" }, { "SettingC.sensitivity", "OnSensitivity" },
    };

    // Gun objects whose names SniperAnim.draw checks; the others are named after their sound controller.
    static readonly Dictionary<Type, string> GunNames = new Dictionary<Type, string>
    {
        { typeof(M4SoundController), "m4a1" }, { typeof(M249SoundController), "v_m249" }, { typeof(SfgunSoundController), "v_sfgun_cod_ok" },
    };

    static readonly string[] GangsterClips = new[] { typeof(IDLECS), typeof(FIGHTINGCS), typeof(RELOADCS), typeof(DIECS),
        typeof(READYFIGHTCS), typeof(HIDECS), typeof(FINDINGPLAYERCS), typeof(RANDOMWALKCS) }
        .SelectMany(Enum.GetNames).Where(n => n != "None").Distinct().ToArray();

    /// <summary>The object carrying the screen controllers and managers.</summary>
    public GameObject game;
    public GameObject player;
    public readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>"Class.field" for every blank made for a field, e.g. "StoreC.coins".</summary>
    public readonly Dictionary<Object, string> labels = new Dictionary<Object, string>();
    readonly List<GameObject> roots = new List<GameObject>();
    UIAtlas atlas;

    /// <summary>Builds the scene into an empty engine and makes it live (Awake runs).</summary>
    public static SceneBuilder Build()
    {
        var b = new SceneBuilder();
        b.BuildAll();
        Engine.Load(b.roots.ToArray());
        return b;
    }

    /// <summary>A blank made for a field ("StoreC.coins" or "coins"), or an object of that name, shown or hidden;
    /// "name#N" is the N-th object of that name.</summary>
    public GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
            return Engine.SceneObjects.Where(g => g.name == name.Substring(0, hash)).ElementAtOrDefault(n - 1);
        Object o = labels.FirstOrDefault(p => p.Value == name).Key ?? labels.FirstOrDefault(p => p.Value.EndsWith("." + name)).Key;
        return o as GameObject ?? (o as Component)?.gameObject ?? Engine.SceneObjects.FirstOrDefault(g => g.name == name);
    }

    void BuildAll()
    {
        atlas = Root("atlas").AddComponent<UIAtlas>();
        foreach (string sprite in GameData.wpSpriteNames.Concat(SpriteNames()))
            atlas.spriteList.Add(new UIAtlas.Sprite { name = sprite, inner = new Rect(0, 0, 100, 40) });

        var camera = Root("MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 10, -10);
        Root("BBFull").AddComponent<BBFull>()._RotSpeed = 30f;
        Root("HideGui").AddComponent<HideGui>();

        BuildPrefabs();

        game = Root("Game");
        foreach (Type t in Managers)
        {
            var c = game.Attach((Component)Activator.CreateInstance(t));
            if (c is NoCoins noCoins)
            {
                // The screens the dialog closes behind it are the screens themselves.
                noCoins.mapObj = game.GetComponent<MapC>().mapObj;
                noCoins.tuijianObj = game.GetComponent<TuiJian>().tjObj;
                noCoins.recommandObj = game.GetComponent<RecommendC>().recommendObj;
            }
            Fill(c, null);
        }

        player = Root("_Player");
        player.Attach(new Player());
        Child(player, "towardto").transform.position = new Vector3(0, 1.5f, 0);
        // Each gun under the player carries its animations, SniperAnim and its own sound controller.
        foreach (Type t in typeof(StoreC).Assembly.GetTypes().Where(t => t.Name.EndsWith("SoundController") && !t.Name.StartsWith("GameSound")
                 && t != typeof(GangsterSoundController)))
        {
            GameObject gun = Child(player, GunNames.TryGetValue(t, out string gunName) ? gunName : t.Name.Replace("SoundController", ""));
            AddClips(gun.AddComponent<Animation>(), "idle", "reload", "draw", "shoot1", "shootfast", "pullpin", "throw", "deploy", "start_reload", "insert");
            Fill(gun.AddComponent<SniperAnim>(), null);
            Fill(gun.Attach((Component)Activator.CreateInstance(t)), null);
        }

        for (int map = 1; map <= 5; map++)
        {
            Point("BothPos" + map, new Vector3(0, 0, 30));
            Point("DestroyObjPos" + map, new Vector3(0, 0, -5));
            for (int i = 0; i < 4; i++) Point("GangstersPoint" + map, new Vector3(-15 + 10 * i, 0, 20));
            for (int i = 0; i < 3; i++) Point("GangstersHidePoint" + map, new Vector3(-10 + 10 * i, 0, 25));
        }
    }

    void BuildPrefabs()
    {
        foreach (string name in new[] { "zombie1", "zombie2", "boss" })
        {
            var zombie = Prefab(name);
            zombie.tag = ZombieModeManager.ZombieTag;
            zombie.AddComponent<ZombieAnim>();
            Fill(zombie.AddComponent<ZBSound>(), zombie);
        }
        foreach (string name in new[] { "ganster", "ganster2" })
        {
            var gangster = Prefab(name);
            gangster.tag = "Gangsters";
            Fill(gangster.AddComponent<GangsterCS>(), gangster);
            gangster.GetComponent<GangsterCS>().fireEffect.AddComponent<ParticleSystem>();
            gangster.AddComponent<GangsterAnimNew>();
            Fill(gangster.AddComponent<GangsterSoundController>(), gangster);
            gangster.AddComponent<NavMeshAgent>();
            gangster.AddComponent<CharacterController>();
            AddClips(gangster.AddComponent<Animation>(), GangsterClips.Concat(GangsterClips.Select(c => c + "_m")).ToArray());
        }
        foreach (string name in new[] { "zombieMapPoint", "destroyEffect", "bothEffect" }) Prefab(name);
    }

    static IEnumerable<string> SpriteNames()
    {
        foreach (string n in new[] { "radar", "coins", "levelbox1", "levelbox2", "levelbox3" }) yield return n;
        for (int i = 1; i <= 5; i++) yield return "map" + i;
        foreach (string n in Enum.GetNames(typeof(MineralClassify))) yield return n;
        foreach (string p in Enum.GetNames(typeof(PropsClassify)))
            for (int i = 1; i <= 3; i++) yield return p + i;
    }

    static void AddClips(Animation animation, params string[] clips)
    {
        foreach (string clip in clips) animation.AddClip(new AnimationClip(clip, 1f), clip);
    }

    GameObject Root(string name)
    {
        var go = new GameObject(name);
        roots.Add(go);
        return go;
    }

    GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        prefabs[name] = go;
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    void Point(string tag, Vector3 position)
    {
        GameObject go = Root(tag);
        go.tag = tag;
        go.transform.position = position;
    }

    /// <summary>Fills the component's empty serialized fields: prefabs by name, else blanks named
    /// after the field (children of owner when given, for a prefab's own parts).</summary>
    void Fill(Component c, GameObject owner)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) != null) continue;
            string label = c.GetType().Name + "." + f.Name;
            if (prefabs.TryGetValue(f.Name, out GameObject prefab))
                f.SetValue(c, f.FieldType == typeof(Transform) ? prefab.transform : prefab);
            else if (f.FieldType.IsArray && Blankable(f.FieldType.GetElementType()))
            {
                int n = ArraySizes.TryGetValue(f.Name, out int size) ? size : 3;
                Array a = Array.CreateInstance(f.FieldType.GetElementType(), n);
                for (int i = 0; i < n; i++) a.SetValue(Blank(f.FieldType.GetElementType(), f.Name + (i + 1), label + "[" + i + "]", owner), i);
                f.SetValue(c, a);
            }
            else if (Blankable(f.FieldType))
                f.SetValue(c, Blank(f.FieldType, f.Name, label, owner));
        }
    }

    static bool Blankable(Type t)
    {
        return t == typeof(GameObject) || t == typeof(AudioClip) || t == typeof(Texture2D) || typeof(Component).IsAssignableFrom(t) && t != typeof(Camera);
    }

    Object Blank(Type type, string name, string label, GameObject owner)
    {
        Object blank;
        if (type == typeof(AudioClip)) blank = new AudioClip(name);
        else if (type == typeof(Texture2D)) blank = new Texture2D(60, 60) { name = name };
        else
        {
            GameObject go = owner != null ? Child(owner, name) : Root(name);
            if (type == typeof(GameObject))
            {
                // Screens and panels start hidden, as they are in the scene until shown.
                go.SetActive(owner != null);
                blank = go;
            }
            else if (type == typeof(Transform)) blank = go.transform;
            else
            {
                var c = go.Attach((Component)Activator.CreateInstance(type));
                if (c is UISprite sprite) sprite.atlas = atlas;
                if (c is UIInput input) input.label = (UILabel)Blank(typeof(UILabel), name + "Label", label + ".label", go);
                blank = c;
            }
        }
        labels[blank] = label;
        return blank;
    }
}
