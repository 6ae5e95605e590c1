// Lays out each scene in code as the editor would have: an object carrying a manager is named
// after its class, and an object a field points to is named after the field.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

public static class Scenes
{
    /// <summary>
    /// Position is the build index: Layout branches on 0 to 2 and treats any other index, here 3,
    /// as Gameplay.
    /// </summary>
    public static readonly string[] Order = { "MainMenu", "ModeSelection", "LevelSelection", "Gameplay" };

    // The checkpoints of each level, in the order they are met.
    static readonly string[][] Tasks = {
        new[] { "parking", "loadpoint" }, new[] { "loadpoint" }, new[] { "parking" }, new[] { "parking" }, new[] { "runwayparking" },
        new[] { "parking", "loadpoint", "parking", "loadpoint" }, new[] { "parking" }, new[] { "parking", "parking", "parking", "parking" },
        new[] { "runwayparking", "parking", "parking", "parking" }, new[] { "parking", "parking", "parking" } };

    /// <summary>
    /// Runs on each scene load while Host.loading is set, so nothing made here wakes yet. Once
    /// Layout returns, the host wakes the objects in the order they were made, so any script can
    /// find any other object of the scene in Awake or Start.
    /// </summary>
    public static void Layout(Scene scene)
    {
        // Every scene builds its own SoundManager and AdsManager, because a load destroys all
        // objects. Each clip is a child AudioSource named after its field, so playing a clip
        // prints that name.
        SoundManager sound = Add<SoundManager>("SoundManager");
        foreach (string clip in new[] { "buttonClick", "crash", "signalBlink", "childHurrah", "horn", "radio" })
            Set(sound, clip, Add<AudioSource>(clip, sound.gameObject));
        Add<AdsManager>("AdsManager");
        if (scene.buildIndex == 0)
        {
            MainMenuScipt menu = Add<MainMenuScipt>("MainMenuScipt");
            menu.sound = sound;
            // Passing false leaves these children inactive until a script shows them.
            Fields(menu, false, "splash", "exitDialoge");
            Make("PlayBtn", menu.gameObject);
            Add<AdsButtoncalling>("AdsButtoncalling");
        }
        else if (scene.buildIndex == 1)
        {
            ModeSelection mode = Add<ModeSelection>("ModeSelection");
            mode.sound = sound;
            Fields(mode, false, "LockedDialoge", "challengeModeLock");
            Fields(mode, true, "classicModeLock");
            // This must follow the Fields call above: while LockedDialoge is still null, Make
            // would put Panel at the scene root.
            Add<Text>("Text", Make("Panel", mode.LockedDialoge));
        }
        else if (scene.buildIndex == 2)
        {
            LevelSelectionScript select = Add<LevelSelectionScript>("LevelSelectionScript");
            select.sound = sound;
            // LoadScene(string) looks these names up in Order, so "Gameplay" resolves to build
            // index 3.
            select.NextSceneName = "Gameplay";
            select.ChallengeModeName = "ChallengeMode";
            Fields(select, true, "levelsLock");
            Fields(select, false, "lockDialog", "loading");
            // Ten inactive locks, Lock1 to Lock10, one for each entry of Tasks.
            for (int i = 1; i <= 10; i++) Make("Lock" + i, select.levelsLock, false);
            select.loadingbar = Add<Image>("loadingbar", select.loading);
            // An Image starts full, so the bar is emptied here before any loading begins.
            select.loadingbar.fillAmount = 0;
        }
        else Gameplay(sound);
    }

    static void Gameplay(SoundManager sound)
    {
        // Objects that later fields point to are made first. At load the host wakes objects in
        // creation order, each child with its parent, so the managers wake before the vehicles and
        // triggers that hold them.
        GameControl control = Add<GameControl>("GameControl");

        UIManager ui = Add<UIManager>("UIManager");
        Fields(ui, false, "VehicleControls", "PlaneControls", "ThirdPersonControls", "GamePause_VehicleSteerControls", "GamePause_PlaneCalibrationControls",
            "HowToPlayDialoge_Vehicle", "HowToPlayDialoge_Plane", "ObjectiveDialoge", "PauseDialoge", "GameCompleteDialoge", "GameFailDialoge", "TimeUpDialoge", "RateUsDialoge");
        Fields(ui, true, "parkingBar", "miniObjective");
        Make("HornBtn", ui.VehicleControls);
        Make("LeftBtn", ui.PlaneControls);
        Make("RightBtn", ui.PlaneControls);
        // Fill must stay parkingBar's first child, because checkparking.parkingbar below takes
        // GetChild(0).
        Add<Image>("Fill", ui.parkingBar).fillAmount = 0;
        ui.miniObjective.AddComponent<Animator>();
        Add<Text>("Text", ui.miniObjective);
        ui.objectiveDialogeText = Add<Text>("objectiveDialogeText", ui.ObjectiveDialoge);
        ui.NextLevelButton = Make("NextLevelButton", ui.GameCompleteDialoge);
        ui.taskBar = Add<Slider>("taskBar", ui.gameObject);
        // The plane's HUD texts sit under PlaneControls and are found by name further down;
        // warningText starts hidden.
        GameObject planeUi = ui.PlaneControls;
        Add<Text>("cointext", planeUi);
        Add<Text>("CashText", planeUi);
        Add<Text>("warningText", planeUi).gameObject.SetActive(false);
        Add<Text>("RewardText", planeUi).gameObject.AddComponent<Animation>();

        GameCompleteScript complete = Add<GameCompleteScript>("GameCompleteScript");
        foreach (string text in new[] { "totalCash", "levelCash", "Rank", "congratsText", "flightTime" })
            Set(complete, text, Add<Text>(text, complete.gameObject));
        complete.totalRanks = new[] { "Trainee", "Pilot", "Captain", "Commander", "Ace" };
        complete.planeUiControls = planeUi;
        complete.timer = Add<TimeerScript>("timer", complete.gameObject);
        // Limits are read at index level - 1: level 1 has 2 min 30 s, level 3 has 3 min 0 s and
        // level 10 has 6 min 30 s. The 30f makes the whole array float.
        complete.timer.levelMin = new[] { 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 };
        complete.timer.levelSec = new[] { 30f, 30, 0, 30, 0, 30, 0, 30, 0, 30 };

        CameraController cameras = Add<CameraController>("CameraController");
        cameras.vehicleCamera = Make("vehicleCamera", cameras.gameObject, false);
        cameras.vehicleCamera.AddComponent<RCC_Camera>();
        // Each rig is an inactive child holding an AutoCam and a Pivot, and it fills the
        // CameraController field of the same name.
        foreach (string rig in new[] { "PlaneCamera", "RobotCamera" })
        {
            GameObject camera = Make(rig, cameras.gameObject, false);
            camera.AddComponent<AutoCam>();
            Make("Pivot", camera);
            Set(cameras, rig, camera);
        }

        MapManager maps = Add<MapManager>("MapManager");
        Fields(maps, false, "CityMap", "PlaneMap", "extraMap");

        VehicleManager vehicles = Add<VehicleManager>("VehicleManager");
        // The groups are active while every vehicle in them starts inactive, so a single vehicle
        // can be shown by activating it alone.
        Fields(vehicles, true, "Robots", "Cars", "Trucks", "Plane");
        // Robots and cars carry CarWorking; the cars and the truck also get an RCC controller.
        for (int i = 0; i < 2; i++) Vehicle("Robot" + i, vehicles.Robots, true);
        for (int i = 0; i < 4; i++) Vehicle("Car" + i, vehicles.Cars, true).AddComponent<RCC_CarControllerV3>();
        GameObject truck = Vehicle("Truck0", vehicles.Trucks, true);
        truck.AddComponent<RCC_CarControllerV3>();
        // Truck0 and Level 1's CarrierTruck both get a TruckWorking. Both start inactive in the
        // hierarchy, so neither has woken at load.
        CarrierTruck(truck);
        for (int i = 0; i < 2; i++)
        {
            // Planes take no CarWorking; each gets an AirCraftWorking instead.
            GameObject plane = Vehicle("Plane" + i, vehicles.Plane, false);
            plane.AddComponent<AeroplaneController>();
            plane.AddComponent<AeroplaneUserControl4Axis>();
            AirCraftWorking air = plane.AddComponent<AirCraftWorking>();
            air.gamecond = complete;
            air.sound = sound;
            // These lookups rely on the texts made under PlaneControls above, and both planes
            // share them.
            air.cointext = planeUi.transform.Find("cointext").GetComponent<Text>();
            foreach (string text in new[] { "CashText", "RewardText", "warningText" }) Set(air, text, planeUi.transform.Find(text).gameObject);
            Fields(air, false, "particles", "CargoDoorOpen");
            Fields(air, true, "CargoDoorClose", "loadedCars");
            air.camPosition = new Vector3(0, 3, -18);
        }

        // Car0 is the car of the parking spot and the signal: the spot, the door it unloads to and
        // the signal lie ahead of it.
        GameObject car0 = vehicles.Cars.transform.GetChild(0).gameObject;
        // Car0 stands at x = -20 facing +z, since its rotation is the identity. The door is 4
        // units ahead of it, the sigstop trigger 10 ahead and the walkers 4 behind.
        car0.transform.position = new Vector3(-20, 0, 0);
        checkparking parking = car0.AddComponent<checkparking>();
        parking.parkingbar = ui.parkingBar.transform.GetChild(0).gameObject;
        parking.controls = ui.VehicleControls;
        parking.sound = sound;
        parking.gamecond = complete;
        parking.campos = cameras;
        parking.controllers = control;
        parking.heliSound = Make("heliSound", car0);
        checkSignalForPlayer signalCheck = car0.AddComponent<checkSignalForPlayer>();
        // The sigstop trigger lies 10 units ahead of Car0, between these two distances.
        signalCheck.distance = 15;
        signalCheck.distance1 = 5;
        GameObject seated = Make("Passenger", car0);
        for (int i = 0; i < 3; i++) Make("Seated" + i, seated, false).AddComponent<Animator>();
        GameObject campos = Make("campos", car0);
        for (int i = 0; i < 3; i++) Make("pos" + i, campos);

        LevelManager levels = Add<LevelManager>("LevelManager");
        for (int level = 1; level <= 10; level++)
        {
            // Each level object starts inactive, so its spawn points and checkpoints stay inactive
            // in the hierarchy until that level is turned on.
            LevelInfo info = Add<LevelInfo>("Level" + level, levels.gameObject, false);
            // Spawn z values follow on without overlap: robots at -1 and -2, cars at -3 to -6, the
            // truck at -7 and the plane at -8.
            info.RobotPosition = Spawns(info, "RobotPosition", 2, 1);
            info.CarPosition = Spawns(info, "CarPosition", 4, 3);
            info.TruckPosition = Spawns(info, "TruckPosition", 1, 7);
            info.PlanePosition = Spawns(info, "PlanePosition", 1, 8);
            info.checkPoints = Make("checkPoints", info.gameObject);
            string[] tasks = Tasks[level - 1];
            // A name joins level, task and step, so level 6 gives L6parking1, L6loadpoint2,
            // L6parking3 and L6loadpoint4. The task is also the tag, and every checkpoint starts
            // inactive.
            for (int i = 0; i < tasks.Length; i++) Trigger("L" + level + tasks[i] + (i + 1), info.checkPoints, tasks[i]).SetActive(false);
            // Level 1's carrier truck stands in the level itself: no Trucks vehicle is placed there.
            if (level == 1) CarrierTruck(Make("CarrierTruck", info.gameObject));
        }

        // Make with a null parent gives a scene root; the Building trigger carries the "building"
        // tag at x = 30.
        Trigger("Building", Make("City", null), "building").transform.position = new Vector3(30, 0, 0);
        GameObject spot = Make("ParkingSpot", null);
        Make("Marker0", spot);
        Make("Marker1", spot);
        GameObject sensors = Make("Sensors", spot);
        for (int i = 1; i <= 4; i++) Trigger("park" + i, sensors, "park" + i);
        GameObject walkers = Make("passenger", spot);
        // The dollar animation and the cash text are shared by all three walkers.
        Animation dollar = Add<Animation>("dollar", spot);
        Text cash = Add<Text>("cashtext", spot);
        Make("door", spot, true, "door").transform.position = new Vector3(-20, 0, 4);
        for (int i = 0; i < 3; i++)
        {
            characterMovement walker = Add<characterMovement>("Walker" + i, walkers);
            // While disabled, each walker still wakes but gets no Start or Update until a script
            // enables it.
            walker.enabled = false;
            walker.gameObject.AddComponent<Animator>();
            walker.dollar = dollar.gameObject;
            walker.cashtext = cash;
            walker.transform.position = new Vector3(-20, 0, -4);
        }
        GameObject traffic = Trigger("TrafficCar", null, "trafic");
        traffic.transform.position = new Vector3(10, 0, 0);
        // The NavMeshAgent speed starts at 8, and navMove.ChangeSpeed writes the same field.
        traffic.AddComponent<NavMeshAgent>().speed = 8;
        traffic.AddComponent<SWS.navMove>();
        traffic.AddComponent<checkSignals>();
        GameObject signal = Make("Signal", null);
        Make("Red", signal);
        Make("Amber", signal, false);
        Trigger("sigstop", signal, "sigstop").transform.position = new Vector3(-20, 0, 10);
        GameObject airport = Make("Airport", null);
        airport.transform.position = new Vector3(60, 0, 0);
        foreach (string name in new[] { "runwayahead1", "runwayahead2", "takeoff", "takeofffail", "runwaypark", "ring1", "ring2", "ring3" })
            Trigger(name, airport, name.StartsWith("ring") ? "checkpoint" : name.TrimEnd('1', '2')).transform.position = airport.transform.position;
    }

    // A vehicle starts inactive, with a Rigidbody, a collider and a MapPoint marker.
    static GameObject Vehicle(string name, GameObject group, bool carWorking)
    {
        GameObject vehicle = Make(name, group, false);
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<Collider>();
        // The Marker is inactive under an active MapPoint; for CarWorking vehicles it becomes
        // mapPoint.
        GameObject marker = Make("Marker", Make("MapPoint", vehicle), false);
        if (carWorking) vehicle.AddComponent<CarWorking>().mapPoint = marker;
        return vehicle;
    }

    static void CarrierTruck(GameObject truck)
    {
        // Both lifts start hidden, while LoadedCars starts active.
        TruckWorking working = truck.AddComponent<TruckWorking>();
        Fields(working, false, "CarLift1", "CarLift2");
        Fields(working, true, "LoadedCars");
    }

    // Spawn points along the road behind the origin, facing the signal ahead.
    static GameObject[] Spawns(LevelInfo info, string name, int count, int from)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            GameObject point = Make(name + i, info.gameObject);
            // Point i of a set stands at z = -(from + i) on the x = 0 line.
            point.transform.position = new Vector3(0, 0, -(from + i));
            return point;
        }).ToArray();
    }

    static GameObject Trigger(string name, GameObject parent, string tag)
    {
        GameObject o = Make(name, parent, true, tag);
        // The Collider lets Contact deliver messages to or from the object and lets
        // Physics.Raycast find it.
        o.AddComponent<Collider>();
        return o;
    }

    static GameObject Make(string name, GameObject parent, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        // With no parent, the object stays the scene root that the GameObject constructor made it.
        if (parent) o.transform.parent = parent.transform;
        // During a load this only records the flag; outside a load, activating the object wakes
        // its scripts at once.
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    // A child for each named field of the script, named after the field.
    static void Fields(MonoBehaviour script, bool active, params string[] names)
    {
        foreach (string name in names) Set(script, name, Make(name, script.gameObject, active));
    }

    static void Set(object script, string field, object value)
    {
        // GetField without flags finds only public fields. A missing name gives null, and SetValue
        // then throws NullReferenceException, so field names must match exactly.
        script.GetType().GetField(field).SetValue(script, value);
    }
}
