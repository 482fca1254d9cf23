using System.Linq;
using Invector.vCharacterController;
using Invector.vCharacterController.AI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene when it loads, with blank placeholder objects wired as the Inspector would.
/// </summary>
public static class Scenes
{
    public static void Start()
    {
        if (Host.scenes == null)
        {
            Host.scenes = new[] { "MAINMENU", "SpiderWebGamePlay", "Tutorial" };
            SceneManager.sceneLoaded += (scene, mode) => { if (scene.buildIndex == 0) Menu(); else Gameplay(); };
            new GameObject("Ads").AddComponent<AdsManagerCustom>();
        }
        Open("MAINMENU");
    }

    /// <summary>
    /// Loads the scene and runs its first frame, so every Start has run.
    /// </summary>
    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 60); i++) Host.Frame();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    static GameObject Panel(string name) => Obj(name, null, false);
    static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();
    static AudioSource Sound(string name) => Obj(name).AddComponent<AudioSource>();

    static GameObject Body(string name, string tag, float x, float y = 0, float z = 10, bool active = true)
    {
        var g = Obj(name, null, active);
        g.tag = tag;
        g.transform.position = new Vector3(x, y, z);
        g.AddComponent<BoxCollider>();
        return g;
    }

    static Image Bar(string name, float fill)
    {
        var image = Obj(name).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    static GameObject Prefab(string name)
    {
        var g = new GameObject(name);
        Host.Prefab(g);
        return g;
    }

    static void Menu()
    {
        var menu = Obj("MainMenu");
        var m = menu.AddComponent<MainMenuHandler>();
        menu.AddComponent<AudioSource>();
        m.PlayerSelection = Panel("PlayerSelection");
        m.PlayerSelection.AddComponent<PlayerSelection>();
        m.ModeSelection = Panel("ModeSelection");
        m.LoadingPanel = Panel("LoadingPanel");
        m.rewarded = Panel("Rewarded");
        m.modeUnlockPanel = Panel("ModeUnlockPanel");
        m.insufficientCoins = Panel("InsufficientCoins");
        m.successfullyPurchased = Panel("SuccessfullyPurchased");
        m.firstTimeReward = Panel("FirstTimeReward");
        m.LevelButtons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            m.LevelButtons[i] = Obj("Mode" + i, m.ModeSelection).AddComponent<Button>();
            Obj("Lock" + i, m.LevelButtons[i].gameObject);
        }
        m.coinsText = Label("Coins");
    }

    static void Gameplay()
    {
        var hitEffect = Prefab("HitEffect");
        var m = Obj("GameManager").AddComponent<MainManger>();

        var player = Body("Player", "Player", 0, 0, 0);
        player.AddComponent<Animator>();
        player.AddComponent<vThirdPersonController>().currentHealth = 1000;
        m.Players = player;
        m.playerBody = Obj("Body", player).AddComponent<SkinnedMeshRenderer>();
        m.playerMats = new[] { "Red", "Blue", "Black" }.Select(n => new Material { name = n }).ToArray();

        m.PausePanel = Panel("PausePanel");
        m.completedPanel = Panel("CompletedPanel");
        m.failedPanel = Panel("FailedPanel");
        m.noVideoPanel = Panel("NoVideoPanel");
        m.insufficientCash = Panel("InsufficientCash");
        m.rewarded = Panel("Rewarded");
        m.progressPanel = Panel("ProgressPanel");
        m.getSwing = Panel("GetSwing");
        m.getHealth = Panel("GetHealth");
        m.getWebShots = Panel("GetWebShots");
        m.infoBtn = Obj("InfoBtn");
        m.penaltyText = Panel("PenaltyText");
        m.coinsAwarded = Panel("CoinsAwarded");
        foreach (var g in new[] { m.penaltyText, m.coinsAwarded })
        {
            g.AddComponent<Image>();
            g.AddComponent<fadeOutScript>();
        }

        m.objectiveText = new[] { "Kill the gangsters", "Destroy the cars", "Park the cars" };
        m.ObjText = Label("Objective");
        m.ObjText.gameObject.AddComponent<hidetextScript>();
        m.progressText = Label("Progress");
        m.progressTextNew = Label("ProgressNew");
        m.swingAvail = Label("SwingAvailable");
        m.webAvail = Label("WebAvailable");
        m.coinsText = Label("CoinsText");
        m.timerText = Label("TimerText", Panel("Timer"));
        m.timeToSurvive = 60;
        m.explosion = Sound("Explosion");
        m.hit = Sound("HitSound");

        m.throwRope = Obj("ThrowRopeBtn").AddComponent<Button>();
        m.throwRope.interactable = false;
        m.throwRope.gameObject.AddComponent<Image>().color = new Color(1, 1, 1, 0.4f);

        // Power buttons and pickups share the index: 0 swing, 1 fireball, 2 rope, 3 jump, 4 pistol.
        var powers = Obj("Powers").AddComponent<CollectPowerManager>();
        powers.powersBtns = new[] { "SwingBtn", "FireballBtn", "RopeBtn", "JumpBtn", "PistolBtn" }.Select(n => Panel(n)).ToArray();
        powers.collectStatements = new[] { "Swing collected", "Fireball collected", "Rope collected", "Jump collected", "Pistol collected" };
        powers.collectPowerPanel = Panel("CollectPowerPanel");
        powers.collectPowerPanel.AddComponent<HideObject>().time = 3;
        powers.getOutCarPanel = Panel("GetOutCarPanel");
        powers.collectPowerText = Label("CollectPowerText");
        powers.powersParent = Panel("Pickups");
        for (int i = 0; i < 5; i++)
        {
            var pickup = Body("Pickup" + i, "Untagged", -5 - i);
            pickup.transform.SetParent(powers.powersParent.transform);
            pickup.AddComponent<CollectPower>().powerIndex = i;
        }
        m.swingHide = new[] { powers.powersBtns[0] };
        m.ropeHide = new[] { powers.powersBtns[2] };
        m.jumpHide = new[] { powers.powersBtns[3] };
        m.pistolBtns = new[] { powers.powersBtns[4] };

        var boss = Panel("Boss");
        var gangsters = Enumerable.Range(0, 3).Select(i => Obj("Gangster" + i, null, i == 0)).ToArray();
        m.MissionObjects = new GameObject[3];
        m.missions = new Mission[3];
        for (int i = 0; i < 3; i++)
        {
            m.MissionObjects[i] = Panel("Mission" + i);
            var spawn = Obj("Spawn" + i);
            spawn.transform.position = new Vector3(50 * i, 0, 0);
            m.missions[i] = new Mission { carsToDestroy = 2, bikesToDestroy = 1, civiliansToKill = 1, gangstersToKill = 3, policeToKill = 1, playerPosition = spawn.transform, Boss = boss, gangsters = gangsters };
        }
        m.statsSliders = new StatsSliders { carsSlider = Bar("CarsBar", 0), bikesSlider = Bar("BikesBar", 0), civiliansSlider = Bar("CiviliansBar", 0), gangsterSlider = Bar("GangstersBar", 0), policeSlider = Bar("PoliceBar", 0), progressSlider = Bar("ProgressBar", 0) };

        m.policeCars = new carFollowingScript[2];
        for (int i = 0; i < 2; i++)
        {
            var car = Body("Police" + i, "Vehicle", 30 + 5 * i, 0, -20);
            car.AddComponent<NavMeshAgent>();
            m.policeCars[i] = car.AddComponent<carFollowingScript>();
            m.policeCars[i].enabled = false;
        }

        // The fireball flies from the shooter at the player's chest straight to the enemy.
        var shooter = Obj("WebShooter").AddComponent<RopeThrowingScript>();
        shooter.transform.position = new Vector3(0, 1, 0);
        shooter.fireball = Prefab("Fireball");
        shooter.fireball.AddComponent<BoxCollider>();
        shooter.fireball.AddComponent<fireballMovement>();
        var enemy = Body("Enemy", "Enemy", 0, 1, 30);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<vControlAIShooter>().currentHealth = 100;

        var civilian = Body("Civilian", "CivilAgent", 5);
        civilian.AddComponent<AudioSource>();
        civilian.AddComponent<Animator>();
        civilian.AddComponent<npcIndividual>();
        civilian.AddComponent<NavMeshAgent>();
        civilian.AddComponent<DestroyGameObject>().time = 2;
        civilian.AddComponent<CivilianAIControl>();
        civilian.AddComponent<civilaian1>();
        var human = Body("Human", "Human", 10);
        human.AddComponent<Animator>();
        human.AddComponent<vCharacterStandalone>().currentHealth = 100;
        human.AddComponent<npcIndividual>();
        human.AddComponent<NavMeshAgent>();
        var fastCar = Body("FastCar", "Vehicle", 15);
        fastCar.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        fastCar.AddComponent<AIVehicle>();
        var playerCar = Body("PlayerCar", "Vehicle", 20);
        playerCar.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
        playerCar.AddComponent<AIVehicle>().vehicleStatus = VehicleStatus.Player;

        var enemyHealth = Bar("enemyhealth", 1).gameObject.AddComponent<EnemyHealthHandler>();
        enemyHealth.LevelCompleted = m.completedPanel;
        enemyHealth.CongratulationPanel = Panel("CongratulationPanel");
        Bar("phealth", 1).gameObject.AddComponent<PlayerHealthHandler>();
        Obj("Larki").AddComponent<LarkiKagolaMovement>().hitEffect = hitEffect;
        Obj("Gola").AddComponent<golaMovement>().golahitEffect = hitEffect;
        var particles = Obj("Particles");
        particles.AddComponent<particleCollisionScript>().HitEffect = hitEffect;
        particles.AddComponent<particleRotationScript>().i = 2;

        var rescue = Obj("Rescue").AddComponent<PickGirl>();
        rescue.girl = Obj("Girl");
        rescue.girl.AddComponent<hoMove>();
        rescue.girl.AddComponent<Animator>();
        rescue.van = Obj("Van");
        rescue.man = Obj("Man");
        rescue.spider = player;
        rescue.panel = Panel("RescuePanel");

        var parking = Obj("Parking").AddComponent<ParkingLevel>();
        parking.carsToPark = 2;
        parking.CarsToPark = new ParkingLevel.parking[2];
        for (int i = 0; i < 2; i++)
        {
            var entry = new ParkingLevel.parking { MissionAssigner = Body("Assigner" + i, "Untagged", 40, 0, 10 * i, false), car = Body("ParkCar" + i, "Untagged", 45, 0, 10 * i, false), mg = Body("Goal" + i, "Untagged", 50, 0, 10 * i, false) };
            foreach (var g in new[] { entry.MissionAssigner, entry.car, entry.mg }) g.AddComponent<MapMarker>();
            entry.MissionAssigner.AddComponent<MeshRenderer>();
            entry.mg.AddComponent<MeshRenderer>();
            entry.mg.AddComponent<ParkingTrigger>();
            parking.CarsToPark[i] = entry;
        }

        Body("Activator", "Untagged", -20).AddComponent<ActivationScript>();
        var group = Obj("Group");
        group.AddComponent<DisableParent>().childs = new[] { Obj("GroupChild", group) };
        var webRoot = Body("WebRoot", "Untagged", -25);
        webRoot.GetComponent<BoxCollider>().enabled = false;
        Obj("Web").AddComponent<EnableWebCollider>().root = webRoot;
        Body("Hint", "Untagged", -30).AddComponent<HideObjectWithPlayerTrigger>();
        var laser = Obj("Laser");
        laser.AddComponent<LineRenderer>();
        var beam = laser.AddComponent<laserScript>();
        beam.startPoint = player.transform;
        beam.endPoint = enemy.transform;
        Obj("Finish").AddComponent<LevelCompleteScript>();
    }
}
