// The three scenes that LoadScenes names, built in code on the stand-in (no scene files, no art).
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code: Register maps scene names to builder methods, and
/// SceneManager.LoadScene removes the old scene's objects and then runs the builder, whose new
/// GameObjects add themselves to Engine.objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers; the scripts are given masks, so each is set as 1 &lt;&lt; layer, e.g.
    /// CarLayer 9 becomes 512, which Physics tests against 1 &lt;&lt; o.layer.
    /// </summary>
    public const int DrivableLayer = 8, CarLayer = 9;

    public static void Register()
    {
        SceneManager.scenes["MainMenu"] = Menu;
        // HowToPlay is built by the same method as MainMenu, so it also holds only one LoadScenes
        // object.
        SceneManager.scenes["HowToPlay"] = Menu;
        SceneManager.scenes["BattleRoyale"] = BattleRoyale;
    }

    static void Menu() => new GameObject("Menu").AddComponent<LoadScenes>();

    static void BattleRoyale()
    {
        // Centred at y -0.5 with height 1, the ground's top is y 0; a car at y 0.5 with height 1
        // rests exactly on it, and Physics.Overlap's strict comparisons count that as not
        // overlapping.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400)).layer = DrivableLayer;
        Box("DeathNet", new Vector3(0, -30, 0), new Vector3(1000, 1, 1000)).AddComponent<DeathNet>();

        // The second argument makes this a prefab kept out of Engine.objects, so it is neither
        // updated nor found; only its copies from Instantiate, named Rocket(Clone), take part.
        GameObject rocket = new GameObject("Rocket", true);
        rocket.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        rocket.AddComponent<Collider>();
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<AudioSource>().clip = new AudioClip { name = "Explosion" };
        RocketTrajectory trajectory = rocket.AddComponent<RocketTrajectory>();
        trajectory.climaxTime = 1;
        trajectory.blastRadius = 5;
        trajectory.carlayer = 1 << CarLayer;

        GameObject car = Car("Car", new Vector3(0, 0.5f, -20));
        CarMovement movement = car.AddComponent<CarMovement>();
        movement.forwardSpeed = 20;
        movement.turnSpeed = 10;
        movement.minTurnSpeed = 2;
        movement.boostSpeed = 15;
        movement.boostDelay = 3;
        movement.drivableLayer = 1 << DrivableLayer;
        CarWeapons weapons = car.AddComponent<CarWeapons>();
        weapons.rocketPrefab = rocket;
        Death_Win deathWin = car.AddComponent<Death_Win>();

        // Enemies spawn at x -40, 0 and 40 for i from 0 to 2, all at z 40, named Enemy1 to Enemy3.
        for (int i = 0; i < 3; i++)
        {
            EnemyMovement enemy = Car("Enemy" + (i + 1), new Vector3(-40 + 40 * i, 0.5f, 40)).AddComponent<EnemyMovement>();
            enemy.minChangeTime = 1;
            enemy.maxChangeTime = 3;
            enemy.minSpeed = 8;
            enemy.maxSpeed = 16;
            enemy.minBoostDelay = 3;
            enemy.maxBoostDelay = 8;
            enemy.boostSpeed = 10;
            enemy.minTargetTime = 3;
            enemy.maxTargetTime = 6;
            enemy.carLayer = 1 << CarLayer;
        }

        // The first pickup lies 10 units straight ahead of the car, which starts at z -20 with yaw
        // 0, facing +z.
        Pickup(new Vector3(0, 1, -10));
        Pickup(new Vector3(60, 1, 20));

        GameObject zone = Box("BlueZone", Vector3.zero, new Vector3(1, 40, 1));
        // A trigger, so Physics.Step sends OnTriggerEnter and OnTriggerExit to cars crossing it
        // instead of pushing them out.
        zone.GetComponent<Collider>().isTrigger = true;
        zone.AddComponent<BlueZoneCheck>();
        BlueZoneSize zoneSize = zone.AddComponent<BlueZoneSize>();
        zoneSize.beginSize = 200;
        zoneSize.endSize = 40;
        // From 200 to 40 over 4 stages the tests expect steps of (200 - 40) / 4 = 40.
        zoneSize.shrinkStages = 4;
        zoneSize.minZoneInterval = 30;
        zoneSize.maxZoneInterval = 45;
        zoneSize.shrinkDuration = 15;
        // Candidate end points; the tests expect the zone's final centre to land on one of them.
        zoneSize.endPosObjects = new[] { Marker(-40, 0), Marker(40, 40), Marker(20, -40) };

        CameraMovement view = new GameObject("Camera").AddComponent<CameraMovement>();
        view.car = car;
        view.camBackOffset = 8;
        view.camUpOffset = 4;
        view.camLookAtOffset = 5;
        new GameObject("MinimapCamera").AddComponent<Minimap>().transform.position = new Vector3(0, 100, 0);

        GameObject manager = new GameObject("GameManager");
        PauseMenu pause = manager.AddComponent<PauseMenu>();
        // The only LoadScenes in this scene, so a click line from Program.Step reaches this one.
        manager.AddComponent<LoadScenes>();

        // Each UI object gets a Text or Image, and Program.Screen prints every active one, Text by
        // its text and Image by fillAmount, in creation order.
        Ui<Image>("BoostBar_Fill").gameObject.AddComponent<Cooldown>();
        // TimeLeft is a child of GetInTheZone, so hiding that image also hides the countdown
        // through activeInHierarchy.
        Ui<Text>("TimeLeft", Ui<Image>("GetInTheZone").transform);
        Ui<Image>("BlueOverlay");
        Ui<Text>("PlayerCount").gameObject.AddComponent<PlayerCountUI>();
        zoneSize.shrinkBar = Ui<Image>("ShrinkBar");
        zoneSize.timeTillShrink = Ui<Text>("TimeTillShrink");
        weapons.rocketAmountText = Ui<Text>("RocketAmount");
        deathWin.gameOverScreen = Ui<Image>("GameOver").gameObject;
        Ui<Text>("Rank", deathWin.gameOverScreen.transform);
        deathWin.winScreen = Ui<Image>("Win").gameObject;
        pause.pauseMenu = Ui<Image>("PauseMenu").gameObject;
        // Hidden only after creation; SetActive just clears activeSelf, and children such as Rank
        // follow through activeInHierarchy.
        deathWin.gameOverScreen.SetActive(false);
        deathWin.winScreen.SetActive(false);
        pause.pauseMenu.SetActive(false);
    }

    /// <summary>
    /// A Collider's size defaults to 1 on each axis, so the box's extent comes from the scale
    /// alone.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 scale)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        box.transform.localScale = scale;
        box.AddComponent<Collider>();
        return box;
    }

    static GameObject Car(string name, Vector3 position)
    {
        GameObject car = Box(name, position, new Vector3(2, 1, 4));
        // The tag is what FindGameObjectsWithTag("Car") matches, and CarLayer is what the masks
        // built from it select.
        car.tag = "Car";
        car.layer = CarLayer;
        Rigidbody body = car.AddComponent<Rigidbody>();
        body.drag = 1;
        body.angularDrag = 5;
        // Every car, the player's included, gets OutsideZone.
        car.AddComponent<OutsideZone>();
        return car;
    }

    static void Pickup(Vector3 position)
    {
        GameObject pickup = Box("RocketPickup", position, new Vector3(1.5f, 1.5f, 1.5f));
        pickup.GetComponent<Collider>().isTrigger = true;
        pickup.AddComponent<MeshRenderer>();
        pickup.AddComponent<Rocket_Pickup>().respawnTime = 10;
    }

    static GameObject Marker(float x, float z)
    {
        var marker = new GameObject("ZoneEnd");
        marker.transform.position = new Vector3(x, 0, z);
        return marker;
    }

    /// <summary>
    /// The new() constraint lets AddComponent create T; a parent only affects visibility and
    /// Transform.Find, not position.
    /// </summary>
    static T Ui<T>(string name, Transform parent = null) where T : Component, new()
    {
        var element = new GameObject(name);
        if (parent != null) element.transform.parent = parent;
        return element.AddComponent<T>();
    }
}
