/*
 * Builds the gameplay scene in code and drives it from typed commands. Every root object is
 * created inactive, gets its components and fields, and is activated only at the end of the
 * constructor, so each Awake sees finished fields. Prefabs and popups are left out of that
 * activation and stay inactive until game code spawns or opens them. Command maps one word to a
 * game call or a popup tap, advances a frame, and returns Status, which reads the target, UI
 * texts, enemy list and shown popup into one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Enemies;
using GlobalData;
using GunFamily;
using Guns;
using PlayerData;
using UnityEngine;

/// <summary>
/// Does the engine's part for the gameplay scene: builds its objects as the scene file would
/// (inactive, fields set, then activated), runs its frames, and turns a player's typed commands
/// into taps.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Exposed so callers can reach the popups and texts that Command and Status read.
    /// </summary>
    public readonly UiGameplayController Ui;
    /// <summary>
    /// Kept only so Status can read the countdown text.
    /// </summary>
    private readonly TimePanelController timePanel;
    /// <summary>
    /// Objects to activate together at the end of the constructor. Root adds to it only when asked
    /// to activate, so prefabs and popups are never in it.
    /// </summary>
    private readonly List<GameObject> roots = new List<GameObject>();

    public GameScene(int levelId)
    {
        Engine.Reset();
        // The level is loaded before any object is built, so components that read CurrentLevel
        // when activated find it set.
        LevelDataHandler.Instance.CurrentLevel = LevelDataHandler.LoadLevel(levelId);

        Root("PlayerDataHandler").AddComponent<PlayerDataHandler>();
        GameObject analytics = Root("AnalyticsClient");
        analytics.AddComponent<AnalyticsClient>();
        analytics.AddComponent<DataLoadingTracker>();
        Root("FacebookControl").AddComponent<FacebookControl>();
        Root("GameServiceControler").AddComponent<GameServiceControler>();
        Root("CheckLanguage").AddComponent<CheckLanguage>();
        Root("InAppPurchaseMain").AddComponent<InAppPurchaseMain>();
        HelpLang help = Root("HelpLang").AddComponent<HelpLang>();
        help.txtMest = Text("HelpText", help.gameObject);
        help.fontTQ = new tk2dFontData { name = "TQ" };
        help.fontTA = new tk2dFontData { name = "TA" };

        AttackTarget target = Root("AttackTarget").AddComponent<AttackTarget>();
        // Set while the object is still inactive: AttackTarget.Awake copies maxHP into CurrentHP
        // on activation, so the target starts at 100/100.
        target.maxHP = 100;
        BaseMainCharacter character = Root("MainCharacter").AddComponent<BaseMainCharacter>();
        character.gameObject.AddComponent<GunList>().gunIds = new[] { 111, 211 };
        Root("GunFactory").AddComponent<GunFactory>().gunFamilies = new[]
        {
            Family("Pistol", Gun(111, 100), Gun(112, 150)),
            Family("Rifle", Gun(211, 60))
        };
        CrossHairController crosshair = Root("CrossHair").AddComponent<CrossHairController>();
        crosshair.spriteRenderer = crosshair.gameObject.AddComponent<SpriteRenderer>();
        AttackBoosterItem booster = Root("AttackBoosterItem").AddComponent<AttackBoosterItem>();
        booster.itemData = new AttackBoosterItemData
        {
            Overlay = Child("Overlay", booster.gameObject, false),
            EffectTime = 5,
            CooldownTime = 10,
            Type = ItemType.AttackBooster,
            Multiply = 2
        };
        Root("ReviveItem").AddComponent<ReviveItem>();

        GameObject arrowPrefab = Root("Arrow", false);
        ArrowIndicatorController arrow = arrowPrefab.AddComponent<ArrowIndicatorController>();
        Serialize(arrow, "render", Sprite("Render", arrowPrefab));
        Serialize(arrow, "center", Sprite("Center", arrowPrefab));
        Root("EnemyIndicator").AddComponent<EnemyIndicatorController>().arrowIndicatorPrefab = arrow;
        PathsNoisesController paths = Root("Paths").AddComponent<PathsNoisesController>();
        // Gate order fixes the indexes that wave spawning uses: 0 is (-20,12), 1 is (20,12) and 2
        // is (0,30). The Paths root sits at the origin, so these local positions are also the
        // world positions that EnemyFactory reads.
        paths.spawnGates = new[] { Gate(paths, -20, 12), Gate(paths, 20, 12), Gate(paths, 0, 30) };

        Ui = Root("UI").AddComponent<UiGameplayController>();
        Ui.txtGold = Text("Gold", Ui.gameObject);
        Ui.textCountEnemy = Text("KillCount", Ui.gameObject);
        Ui.ammoPanelController = Child("AmmoPanel", Ui.gameObject, false);
        Ui.touchpad = Child("Touchpad", Ui.gameObject, false);
        Ui.touchpadR = Child("TouchpadR", Ui.gameObject, false);
        Ui.joystick = Child("Joystick", Ui.gameObject, false);
        Ui.pauseButton = Child("PauseButton", Ui.gameObject, true);
        // Popups are created with activate false, so they stay closed. OpenPopup reports them
        // through activeSelf.
        Ui.winPopup = Root("WinPopup", false).AddComponent<WinPopupController>();
        Ui.winPopup.txtResult = Text("Result", Ui.winPopup.gameObject);
        Ui.losePopup = Root("LosePopup", false).AddComponent<LosePopupController>();
        Ui.revivePopup = Root("RevivePopup", false).AddComponent<RevivePopUpController>();
        Ui.buyRevivePopup = Root("BuyRevivePopup", false).AddComponent<BuyRevivePopUpController>();
        timePanel = Root("TimePanel").AddComponent<TimePanelController>();
        timePanel.txtTime = Text("Time", timePanel.gameObject);

        GameObject controller = Root("GameController");
        controller.AddComponent<EnemyFactory>().enemyPrefabs = new[]
        {
            Enemy(101, 100, 1, 10, 1),
            Enemy(102, 200, 1, 20, 1.5f),
            Enemy(401, 100, 4, 100, 0.5f)
        };
        TimelineSystem timeline = Root("Timeline").AddComponent<TimelineSystem>();
        Root("LevelSetup").AddComponent<LevelSetup>();
        MapManager map = Root("MapManager").AddComponent<MapManager>();
        map.AttackTarget = target;
        map.PathsNoisesController = paths;
        map.MainCharacter = character;
        // GameController shares an object with EnemyFactory, so both become active in the same
        // activation.
        map.GameController = controller.AddComponent<GameController>();
        map.BossSpawnPoint = Child("BossSpawnPoint", map.gameObject, true).transform;
        map.cutSceneManager = map.gameObject.AddComponent<CutScenesManager>();
        // timelineManager is a private field, so it is set by reflection.
        Serialize(map, "timelineManager", timeline);

        // Activation happens in creation order, so earlier roots wake before later ones.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        // One frame runs before the constructor returns, so the first status line printed reflects
        // a running scene.
        Engine.Frame(Engine.FrameLength);
    }

    /// <summary>
    /// Runs one typed command, then a frame, and answers the status line.
    /// </summary>
    public string Command(string line)
    {
        // RemoveEmptyEntries ignores repeated spaces. On a blank line words is empty,
        // FirstOrDefault gives null, and the default case answers "unknown command".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // wait returns straight after its run, without the extra frame the other commands
                // add. Numbers are parsed with the invariant culture, so "0.5" needs a dot. A
                // missing number makes words[1] throw.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return Status();
            case "shoot":
                // The first living enemy in list order is the target. With none, nothing is fired
                // but the frame still runs.
                BaseEnemy enemy = GameController.Instance.Enemies.FirstOrDefault(e => !e.IsDead());
                if (enemy != null)
                {
                    MapManager.Instance.MainCharacter.Shoot(enemy);
                }
                break;
            case "boost":
                UnityEngine.Object.FindObjectOfType<AttackBoosterItem>().ActivateItemEffect();
                break;
            case "summon":
                GameController.Instance.SpawnAMinion();
                break;
            case "use":
                // Tap ignores the button unless its popup is shown, just as a player could not
                // press it.
                Tap(Ui.revivePopup, Ui.revivePopup.OnClickUse);
                break;
            case "buy":
                Tap(Ui.buyRevivePopup, Ui.buyRevivePopup.OnClickBuy);
                break;
            case "close":
                Tap(Ui.revivePopup, Ui.revivePopup.OnClickClose);
                // close taps both popups, and only a shown one reacts.
                Tap(Ui.buyRevivePopup, Ui.buyRevivePopup.OnClickClose);
                break;
            case "share":
                FacebookControl.Instance.ShareFacebook();
                break;
            case "invite":
                FacebookControl.Instance.InviteRequestFacebook();
                break;
            case "logout":
                FacebookControl.Instance.CallFBLogout();
                break;
            case "connect":
                GameServiceControler.Instance.ConnectService();
                break;
            case "disconnect":
                GameServiceControler.Instance.DisconnectService();
                break;
            case "achievements":
                GameServiceControler.Instance.ShowAchievement();
                break;
            case "unlock":
                GameServiceControler.Instance.ReportAchievement();
                break;
            case "increment":
                GameServiceControler.Instance.IncrementAchievement(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "reset":
                GameServiceControler.Instance.ResetAchievement();
                break;
            default:
                // An unknown command runs no frame.
                return "unknown command: " + line;
        }
        Engine.Frame(Engine.FrameLength);
        return Status();
    }

    public string Status()
    {
        AttackTarget target = MapManager.Instance.AttackTarget;
        // t is shown with one decimal place. kills, gold and time are copied from their UI texts,
        // so they show whatever the game last wrote there.
        return string.Format(CultureInfo.InvariantCulture, "t={0:F1} HP={1}/{2} kills={3} gold={4} time={5} enemies={6} arrows={7} popup={8}",
            Time.time, target.CurrentHP, target.maxHP, Ui.textCountEnemy.text, Ui.txtGold.text, timePanel.txtTime.text,
            GameController.Instance.Enemies.Count, UnityEngine.Object.FindObjectsOfType<ArrowIndicatorController>().Length, OpenPopup());
    }

    /// <summary>
    /// Checks popups in a fixed order: win, then lose, then revive, then buy-revive. Only the first
    /// one shown is reported.
    /// </summary>
    private string OpenPopup()
    {
        if (Ui.winPopup.gameObject.activeSelf)
        {
            return "win (" + Ui.winPopup.txtResult.text + ")";
        }
        if (Ui.losePopup.gameObject.activeSelf)
        {
            return "lose";
        }
        if (Ui.revivePopup.gameObject.activeSelf)
        {
            return "revive";
        }
        return Ui.buyRevivePopup.gameObject.activeSelf ? "buy-revive" : "none";
    }

    /// <summary>
    /// A button can be tapped only while its popup is shown.
    /// </summary>
    private static void Tap(MonoBehaviour popup, Action button)
    {
        if (popup.gameObject.activeSelf)
        {
            button();
        }
    }

    /// <summary>
    /// The object is deactivated before any component is added, so Awake and OnEnable wait for
    /// activation.
    /// </summary>
    private GameObject Root(string name, bool activate = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        if (activate)
        {
            roots.Add(obj);
        }
        return obj;
    }

    /// <summary>
    /// The active flag is the child's own. Under an inactive root, even a true child stays off
    /// until the root is activated.
    /// </summary>
    private static GameObject Child(string name, GameObject parent, bool active)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent.transform);
        obj.SetActive(active);
        return obj;
    }

    private static tk2dTextMesh Text(string name, GameObject parent)
    {
        // Text children are active, so the text shows once its root is.
        return Child(name, parent, true).AddComponent<tk2dTextMesh>();
    }

    private static GameObject Sprite(string name, GameObject parent)
    {
        // Inactive, so the sprite stays hidden until its owner turns it on.
        GameObject obj = Child(name, parent, false);
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }

    private static Transform Gate(PathsNoisesController paths, float x, float y)
    {
        Transform gate = Child("Gate", paths.gameObject, true).transform;
        gate.localPosition = new Vector3(x, y, 0);
        return gate;
    }

    private static GunFamily.GunFamily Family(string name, params GameObject[] guns)
    {
        // Every gun of a family goes into a single tier named "Tier 1".
        return new GunFamily.GunFamily { gunFamilyName = name, tiers = new[] { new GunTier { tierName = "Tier 1", gunPrefabs = guns } } };
    }

    private GameObject Gun(int id, float damage)
    {
        // Gun prefabs are inactive and not in roots, so they are never activated directly.
        GunController gun = Root("Gun" + id, false).AddComponent<GunController>();
        gun.gunID = id;
        gun.damage = damage;
        return gun.gameObject;
    }

    private BaseEnemy Enemy(int id, float hp, float speed, int damage, float attackInterval)
    {
        BaseEnemy enemy = Root("Enemy" + id, false).AddComponent<BaseEnemy>();
        enemy.id = id;
        enemy.hp = hp;
        enemy.speed = speed;
        enemy.damage = damage;
        // Every enemy attacks from 1.5 units. At an hpScale of 1, enemy 101's 100 HP falls to a
        // single 100-damage shot, because it dies at zero or below.
        enemy.attackRange = 1.5f;
        enemy.attackInterval = attackInterval;
        return enemy;
    }

    /// <summary>
    /// Sets a private serialized field, as the engine does when it loads a scene.
    /// </summary>
    private static void Serialize(object target, string field, object value)
    {
        // Only instance fields that are not public are found. A wrong name makes GetField return
        // null, and then SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
