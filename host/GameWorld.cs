// Plays the engine's part at run time: builds what the scenes and prefabs would hold (one short table),
// and starts the game in the title scene. See README.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Start builds every kept manager as an object that stays inactive until its serialized fields and
/// prototypes are set, registers builders for the title and main scenes, then loads the title scene
/// and runs one frame.
/// </summary>
public static class GameWorld
{
    /// <summary>
    /// Seconds per simulated frame; Commands uses it for wait and for the frame after each action.
    /// </summary>
    public const float FrameTime = 0.1f;

    /// <summary>
    /// Each type becomes its own prefab named after it, and the array goes into PlayerData's
    /// PlayerManagers field.
    /// </summary>
    static readonly Type[] PerSaveManagers =
    {
        typeof(ResearchManager), typeof(TrainningManager), typeof(GameDevelopManager), typeof(BettingManager),
        typeof(LotteryManager), typeof(LiverpoorManager), typeof(LoanManager), typeof(RankManager),
        typeof(HistoryManager), typeof(ArchieveManager), typeof(TutorialManager)
    };

    // The prefabs that carry no DialogBase.
    static readonly Type[] NoDialogBase = { typeof(DialogProcessing), typeof(DialogFlash), typeof(DialogGetItem) };

    public static void Start()
    {
        EngineHost.Reset();
        EngineHost.RegisterAnimationEvent("ShowOut", "OnShowOut", 0.5f);
        EngineHost.RegisterScene(ConstantData.SCENE_TITLE, () => new GameObject("TitleManager"));
        // Main scene objects are built on each load and not kept; Timeline gets isPromotionActive
        // before it activates.
        EngineHost.RegisterScene(ConstantData.SCENE_MAIN, () =>
        {
            Make<PanelSales>(false, null);
            Make<PanelBackgroud>(false, null);
            Make<Timeline>(false, t => t.isPromotionActive = true);
        });

        // Each Make activates its object before the next is built, so ConfigSaveFile, read by
        // later managers such as BGMManager, is active first.
        Make<ConfigSaveFile>(true, null);
        Make<Managers>(true, null);
        Make<AudioManager>(true, null);
        Make<BGMManager>(true, null);
        Make<AdsManager>(true, null);
        Make<ShopManager>(true, null);
        Make<GameTimeLoop>(true, null);
        Make<GameSkillManager>(true, null);
        Make<GameThemeManager>(true, null);
        Make<GameGenreManager>(true, null);
        Make<StuffManager>(true, s => Set(s, "HeadIcons", Enumerable.Range(0, 4).Select(i => new Sprite("Head" + i, 100, 100)).ToArray()));
        Make<DialogManager>(true, BuildDialogPrefabs);
        // These fields are set in setup, before AddPrototypes runs, so they hold these prefabs
        // instead of empty placeholders.
        Make<PlayerFileManager>(true, p =>
        {
            Set(p, "WorkPlaceProty", Prefab("WorkPlaceManager", typeof(WorkPlaceManager)));
            GameObject player = Prefab("PlayerData", typeof(PlayerData));
            Set(player.GetComponent<PlayerData>(), "PlayerManagers", PerSaveManagers.Select(t => Prefab(t.Name, t)).ToArray());
            Set(p, "PlayerProty", player);
        });

        EngineHost.LoadScene(ConstantData.SCENE_TITLE);
        EngineHost.Step(FrameTime);
    }

    /// <summary>
    /// Only fields DialogManager itself declares are filled. A GameObject field becomes a
    /// DialogBase prefab named by its field name without Proty, except the two panel fields, whose
    /// prefab is named after and also carries the panel type.
    /// </summary>
    static void BuildDialogPrefabs(DialogManager manager)
    {
        foreach (FieldInfo f in EngineHost.SerializedFields(typeof(DialogManager)).Where(f => f.DeclaringType == typeof(DialogManager)))
        {
            Type type = f.FieldType;
            if (type == typeof(GameObject))
            {
                Type panel = f.Name == "CreateFileProty" ? typeof(PanelCreateFile) : f.Name == "ArchieveProty" ? typeof(PanelArchieve) : null;
                GameObject prefab = panel == null ? Prefab(f.Name.Replace("Proty", string.Empty), typeof(DialogBase)) : Prefab(panel.Name, panel, typeof(DialogBase));
                f.SetValue(manager, prefab);
                continue;
            }
            GameObject go = NoDialogBase.Contains(type) ? Prefab(type.Name, type) : Prefab(type.Name, type, typeof(DialogBase));
            if (type == typeof(DialogFlash))
            {
                go.AddComponent<Button>();
                go.AddComponent<Animator>();
            }
            if (type == typeof(DialogBet))
            {
                // One child per bet slot the player can ever have, Locked0 upward, each with
                // Image, Button and LockedPos; the confirm panel starts inactive.
                int slots = ConstantData.DEFAULT_BET_POSITION + ConstantData.MAX_UNLOCK_BET_POSITION;
                Set(go.GetComponent<DialogBet>(), "Lockeds", Enumerable.Range(0, slots).Select(i => Child(go, "Locked" + i, typeof(Image), typeof(Button), typeof(LockedPos)).GetComponent<LockedPos>()).ToArray());
                GameObject confirm = EngineHost.Placeholder(go.transform, "PanelConfirm");
                confirm.SetActive(false);
                Set(go.GetComponent<DialogBet>(), "PanelConfirm", confirm.AddComponent<PanelConfirm>());
            }
            // The field takes the first component assignable to its type, so a field typed by a
            // base class still receives the right one.
            f.SetValue(manager, go.GetComponents<Component>().First(c => type.IsInstanceOfType(c)));
        }
    }

    /// <summary>
    /// A scene object, its fields set before it wakes; kept ones survive scene loads.
    /// </summary>
    static T Make<T>(bool keep, Action<T> setup) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // Order: setup, then prototypes for fields still null, then DontDestroyOnLoad when kept,
        // then activation, so setup values win over placeholders.
        go.SetActive(false);
        T component = go.AddComponent<T>();
        setup?.Invoke(component);
        AddPrototypes(go);
        if (keep)
        {
            Object.DontDestroyOnLoad(go);
        }
        go.SetActive(true);
        return component;
    }

    /// <summary>
    /// Components are added in the order given, then prototypes fill their empty Proty fields.
    /// </summary>
    static GameObject Prefab(string name, params Type[] types)
    {
        GameObject go = EngineHost.Prefab(name);
        foreach (Type t in types)
        {
            go.AddComponent(t);
        }
        AddPrototypes(go);
        return go;
    }

    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        // A plain child; unlike Prefab, it gets no prototypes.
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        foreach (Type t in types)
        {
            go.AddComponent(t);
        }
        return go;
    }

    /// <summary>
    /// An item prototype ("...Proty") that the prefab holds is an inactive child; copies are shown.
    /// </summary>
    static void AddPrototypes(GameObject go)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            foreach (FieldInfo f in EngineHost.SerializedFields(c.GetType()))
            {
                // Only fields whose names contain Proty, typed GameObject or Component and still
                // null are filled. Example: a null ItemProty field of type Text gets an inactive
                // child named ItemProty carrying a new Text; a Transform-typed field gets the
                // child's transform.
                bool isObject = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                if (!f.Name.Contains("Proty") || !isObject || f.GetValue(c) != null)
                {
                    continue;
                }
                GameObject proty = EngineHost.Placeholder(go.transform, f.Name);
                proty.SetActive(false);
                object value = f.FieldType == typeof(GameObject) ? proty
                    : typeof(Transform).IsAssignableFrom(f.FieldType) ? proty.transform : (object)proty.AddComponent(f.FieldType);
                f.SetValue(c, value);
            }
        }
    }

    static void Set(object target, string field, object value)
    {
        // First throws when no serialized field has that name, so a misspelt name fails during
        // Start.
        EngineHost.SerializedFields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
    }
}
