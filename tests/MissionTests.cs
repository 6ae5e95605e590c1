/*
 * Mission tests start levels and check how each is set up, then run the vehicle, robot,
 * truck-lift, plane, control, camera and map logic through Run scripts. Checks read
 * VehicleManager, LevelManager, GameCompleteScript and RCC state, the active player object, and
 * PlayerPrefs. A Theory covers all ten levels' start state, and the Facts trace single missions
 * step by step, with a restart or another level in between where needed.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using Xunit;

public class MissionTests : Play
{
    /// <summary>
    /// The columns are level, expected player type, player object, spawn marker under
    /// LevelManager/Level{n}, task count, and a space-separated list of idle vehicles (empty for
    /// none).
    /// </summary>
    [Theory]
    [InlineData(1, PlayerType.Robot, "Robot0", "RobotPosition0", 2, "")]
    [InlineData(2, PlayerType.Car, "Car0", "CarPosition0", 1, "Truck0")]
    [InlineData(3, PlayerType.Truck, "Truck0", "TruckPosition0", 1, "Car0")]
    [InlineData(4, PlayerType.Car, "Car0", "CarPosition0", 1, "Truck0 Plane0")]
    [InlineData(5, PlayerType.Plane, "Plane0", "PlanePosition0", 1, "")]
    [InlineData(6, PlayerType.Robot, "Robot0", "RobotPosition0", 4, "Truck0")]
    [InlineData(7, PlayerType.Truck, "Truck0", "TruckPosition0", 1, "Car0 Car1 Car2 Car3")]
    [InlineData(8, PlayerType.Car, "Car3", "CarPosition3", 4, "Car0 Car1 Car2 Plane1")]
    [InlineData(9, PlayerType.Plane, "Plane1", "PlanePosition0", 4, "Car0 Car1 Car2")]
    [InlineData(10, PlayerType.Car, "Car2", "CarPosition2", 3, "Car0 Car1 Truck0")]
    public void MissionStart(int level, PlayerType type, string player, string spawn, int tasks, string extras)
    {
        // Opening a level shows the objective dialog with non-empty text and time frozen at 0.
        Open(level);
        Assert.True(On("ObjectiveDialoge"));
        Assert.NotEmpty(Text("objectiveDialogeText"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(type, VehicleManager.instance.activePlayerType);
        Assert.Equal(player, Player.name);
        Assert.Equal("Player", Player.tag);
        Assert.Equal(Find($"LevelManager/Level{level}/{spawn}").transform.position, Player.transform.position);
        // RemoveEmptyEntries turns "" into no extras. Each extra must be active, kinematic and not
        // controllable, and ?. with ?? false lets objects without RCC_CarControllerV3 pass.
        foreach (string extra in extras.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            Assert.True(Find(extra).activeSelf);
            Assert.True(Get<Rigidbody>(extra).isKinematic);
            Assert.False(Get<RCC_CarControllerV3>(extra)?.canControl ?? false);
        }
        Assert.Equal(tasks, LevelManager.instance.TotalTask);
        // The first checkpoint is the first child of checkPoints. It is still hidden 0.4 s after
        // objectiveok and shown by 0.5 s.
        string first = Find($"LevelManager/Level{level}/checkPoints").transform.GetChild(0).gameObject.name;
        Run("wait 1", "press GameControl objectiveok", "wait 0.4");
        Assert.False(On(first));
        Run("wait 0.1");
        Assert.True(On(first));
        // Level 7 starts with four cars on the truck and level 9 with three in the plane.
        if (level == 7) Assert.Equal(4, Find("Truck0/LoadedCars").transform.childCount);
        if (level == 9) Assert.Equal(3, Find("Plane1/loadedCars").transform.childCount);
    }

    [Fact]
    public void ExploreStart()
    {
        // vehicleType Plane with vehicle 1 makes Plane1 the explore-mode player, with plane
        // controls and an objective text starting with Explore.
        PlayerPrefs.SetInt("vehicleType", (int)PlayerType.Plane);
        PlayerPrefs.SetInt("vehicle", 1);
        Open(0, 2);
        Assert.StartsWith("Explore", Text("objectiveDialogeText"));
        Assert.Equal(PlayerType.Plane, VehicleManager.instance.activePlayerType);
        Assert.Equal("Plane1", Player.name);
        Assert.True(On("PlaneControls"));
    }

    [Fact]
    public void HowToPlayAndControls()
    {
        // On level 2, objectiveok opens the vehicle how-to dialog and resumes time.
        Open(2);
        Run("press GameControl objectiveok");
        Assert.True(On("HowToPlayDialoge_Vehicle"));
        Assert.False(On("ObjectiveDialoge"));
        Assert.Equal(1, Time.timeScale);
        // Controller 4 leaves the dialog open. In the loop, each of 3 down to 0 closes it and sets
        // RCC.mobileController to that enum value.
        Run("press GameControl SetSteerController 4");
        Assert.True(On("HowToPlayDialoge_Vehicle"));
        for (int i = 3; i >= 0; i--)
        {
            Run("press GameControl objectiveok", "press GameControl SetSteerController " + i);
            Assert.Equal((RCC_Settings.MobileController)i, RCC.mobileController);
            Assert.False(On("HowToPlayDialoge_Vehicle"));
        }
        Open(5);
        Run("press GameControl objectiveok");
        Assert.True(On("HowToPlayDialoge_Plane"));
        Time.timeScale = 0;
        // The tilt adjustment is pressed while the device reads (0, -1, 0). baseMatrix times that
        // vector, written out row by row, must give (0, 0, -1) to four decimals, so the held tilt
        // maps to that direction.
        Input.acceleration = new Vector3(0, -1, 0);
        Run("press GameControl VerticalTiltAdjustment");
        Assert.False(On("HowToPlayDialoge_Plane"));
        Assert.Equal(1, Time.timeScale);
        Matrix4x4 m = AeroplaneUserControl4Axis.baseMatrix;
        float[] flat = Enumerable.Range(0, 3).Select(r => m[r, 0] * 0 + m[r, 1] * -1 + m[r, 2] * 0).ToArray();
        Assert.Equal(new[] { 0f, 0f, -1f }, flat.Select(v => (float)System.Math.Round(v, 4)));
        Run("wait 1");
        TimeerScript timer = GameCompleteScript.instance.timer;
        // One second in, the level 5 timer reads 3 min and about 59 s (58.8 to 59.2), which fits a
        // four-minute count less one second.
        Assert.Equal(3, timer.min);
        Assert.InRange(timer.sec, 58.8f, 59.2f);
    }

    [Fact]
    public void CarAndRobotTasks()
    {
        // Parking Car3 counts task 1, freezes it, hides its map marker and hands control to Car0,
        // which becomes dynamic. The next parking spot shows after 0.5 s.
        Mission(8);
        Run("enter Car3 L8parking1");
        Assert.Equal(1, LevelManager.instance.levelTask);
        Assert.True(Get<Rigidbody>("Car3").isKinematic);
        Assert.False(Get<RCC_CarControllerV3>("Car3").canControl);
        Assert.False(On("Car3/MapPoint/Marker"));
        Assert.Equal("Car0", Player.name);
        Assert.True(Get<RCC_CarControllerV3>("Car0").canControl);
        Assert.False(Get<Rigidbody>("Car0").isKinematic);
        Run("wait 0.5");
        Assert.True(On("L8parking2"));

        Mission(6);
        // In level 6, the robot parks and Car0 is loaded at loadpoint2. The lift switches to
        // CarLift2, and the player becomes Robot1 at its spawn with no active RCC vehicle. Car0
        // turns kinematic only after 0.5 s.
        Run("enter Robot0 L6parking1", "wait 0.6", "enter Car0 L6loadpoint2");
        Assert.False(On("VehicleManager/Trucks/Truck0/CarLift1"));
        Assert.True(On("VehicleManager/Trucks/Truck0/CarLift2"));
        Assert.Equal("Robot1", Player.name);
        Assert.Equal(Find("LevelManager/Level6/RobotPosition1").transform.position, Player.transform.position);
        Assert.Null(RCC_SceneManager.Instance.activePlayerVehicle);
        Assert.False(Get<Rigidbody>("Car0").isKinematic);
        Run("wait 0.5");
        Assert.True(Get<Rigidbody>("Car0").isKinematic);
        Run("enter Robot1 L6parking3", "wait 0.6", "enter Car1 L6loadpoint4");
        Assert.True(On("GameCompleteDialoge"));

        Mission(2);
        // The log is cleared so the count covers only this run. Two building hits, with the rate
        // dialog dismissed between them, give one ShowUnityAd.
        AdsManager.calls.Clear();
        Run("enter Car0 Building", "press GameControl RateUsNotNow RateUsDialoge", "enter Car0 Building");
        Assert.True(On("GameFailDialoge"));
        Assert.Equal(1, AdsManager.calls.Count(c => c == "ShowUnityAd"));
    }

    [Fact]
    public void TruckLiftStartsAgainOnRestart()
    {
        Mission(10);
        // After a restart, parking Car2 again sets the lift back to CarLift1 and hides CarLift2.
        Run("enter Car2 L10parking1", "wait 0.6", "enter Car0 L10parking2");
        Assert.True(On("VehicleManager/Trucks/Truck0/CarLift2"));
        Run("press GameControl RestartButtonClicked", "press GameControl objectiveok", "wait 0.6", "enter Car2 L10parking1");
        Assert.True(On("VehicleManager/Trucks/Truck0/CarLift1"));
        Assert.False(On("VehicleManager/Trucks/Truck0/CarLift2"));
    }

    [Fact]
    public void PlaneFlight()
    {
        PlayerPrefs.SetInt("cash", 100);
        Mission(5);
        // A ring pays 500, so the 100 starting cash becomes 600. CashText shows the 500 earned and
        // cointext counts rings out of 3.
        Run("enter Plane0 ring1");
        Assert.Equal("500", Text("CashText"));
        Assert.Equal(600, Pref("cash"));
        Assert.Equal("1 / 3", Text("cointext"));
        // Only the second runway trigger shows "Reduce Speed", and the warning is gone 2 s later.
        Run("enter Plane0 runwayahead1");
        Assert.False(On("warningText"));
        Run("enter Plane0 runwayahead2");
        Assert.Equal("Reduce Speed", Text("warningText"));
        Run("wait 2");
        Assert.False(On("warningText"));
        Run("enter Plane0 ring2", "enter Plane0 ring3");
        Assert.Equal("3 / 3", Text("cointext"));
        // The rank rises from Trainee to Pilot on takeoff and to Captain on parking at the runway.
        Assert.Equal("Trainee", Text("Rank"));
        Run("enter Plane0 takeoff");
        Assert.Equal("Pilot", Text("Rank"));
        Run("stay Plane0 runwaypark");
        Assert.Equal("Captain", Text("Rank"));
        // After a crash the particles are on at 2.2 s, but the fail dialog opens only by 2.3 s.
        Run("enter Plane0 Building", "wait 2.2");
        Assert.True(On("Plane0/particles"));
        Assert.False(On("GameFailDialoge"));
        Run("wait 0.1");
        Assert.True(On("GameFailDialoge"));

        Mission(5);
        // The takeofffail trigger fails the level at once.
        Run("enter Plane0 takeofffail");
        Assert.True(On("GameFailDialoge"));

        Mission(9);
        // Staying on the runway spot at 5 units/s on z counts nothing, while at rest it counts
        // task 1. Then the cargo door opens, the cars are reordered Car2, Car1, Car0, and after
        // 0.5 s Car2 becomes the player.
        Get<Rigidbody>("Plane1").velocity = new Vector3(0, 0, 5);
        Run("stay Plane1 L9runwayparking1");
        Assert.Equal(0, LevelManager.instance.levelTask);
        Get<Rigidbody>("Plane1").velocity = Vector3.zero;
        Run("stay Plane1 L9runwayparking1");
        Assert.Equal(1, LevelManager.instance.levelTask);
        Assert.True(On("Plane1/CargoDoorOpen"));
        Assert.Equal(new[] { "Car2", "Car1", "Car0" }, Enumerable.Range(0, 3).Select(i => VehicleManager.instance.Cars.transform.GetChild(i).gameObject.name));
        Assert.Equal("Plane1", Player.name);
        Run("wait 0.5");
        Assert.Equal("Car2", Player.name);
    }

    [Fact]
    public void YawButtons()
    {
        Mission(5);
        AeroplaneUserControl4Axis controls = Get<AeroplaneUserControl4Axis>("Plane0");
        // Pressing a side sets m_Yaw to -1 or +1 and shrinks its button to 0.8 scale, and
        // releasing resets both to 0 and 1.
        foreach (var (side, yaw) in new[] { ("Left", -1f), ("Right", 1f) })
        {
            Run($"press GameControl {side}ButtonPressed {side}Btn");
            Assert.Equal(yaw, controls.m_Yaw);
            Assert.Equal(0.8f, Find(side + "Btn").transform.localScale.x);
            Run($"press GameControl {side}ButtonReleased {side}Btn");
            Assert.Equal(0, controls.m_Yaw);
            Assert.Equal(1, Find(side + "Btn").transform.localScale.x);
        }
    }

    [Fact]
    public void CameraAndMap()
    {
        // Rigs are indexed by vehicleType 0 to 3. Types 0 and 1 follow the player through
        // RCC_Camera.playerCar, and types 2 and 3 through AutoCam.Target.
        var rigs = new[] { ("vehicleCamera", "CityMap"), ("vehicleCamera", "CityMap"), ("RobotCamera", "CityMap"), ("PlaneCamera", "PlaneMap") };
        for (int type = 0; type < 4; type++)
        {
            PlayerPrefs.SetInt("vehicleType", type);
            Open(0, 2);
            Assert.True(On(rigs[type].Item1));
            Assert.True(On(rigs[type].Item2));
            GameObject camera = Find(rigs[type].Item1);
            Assert.Equal(Player, type < 2 ? camera.GetComponent<RCC_Camera>().playerCar : camera.GetComponent<AutoCam>().Target.gameObject);
        }
        // After the loop (type 3 last), the plane camera pivot sits at
        // AirCraftWorking.camPosition.
        Assert.Equal(AirCraftWorking.instance.camPosition, Find("CameraController/PlaneCamera/Pivot").transform.position);
        Mission(9);
        Assert.True(On("PlaneMap"));
        // Level 9 shows PlaneMap and switches to extraMap after landing, and level 10 shows
        // extraMap instead of CityMap.
        Run("stay Plane1 L9runwayparking1", "wait 0.5");
        Assert.True(On("extraMap"));
        Open(10);
        Assert.True(On("extraMap"));
        Assert.False(On("CityMap"));

        Open(0, 2);
        Run("press CameraController RotateCam Car0");
        // The private camnum field is read by reflection. After RotateCam, three CamBtnClick
        // presses give 1, 2 and then 0, cycling through three views.
        var camnum = typeof(CameraController).GetField("camnum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.Equal(new[] { 1, 2, 0 }, Enumerable.Range(0, 3).Select(i => { Run("press CameraController CamBtnClick"); return (int)camnum.GetValue(CameraController.instance); }));
    }
}
