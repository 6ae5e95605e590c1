/*
 * Menu-scene tests load scenes by index through Host.Load (0 main menu, 1 mode selection, 2 level
 * selection) and drive them with Run scripts. They check what each button does to the scene,
 * dialogs, PlayerPrefs and the ad call log. One test hooks SceneManager.sceneLoaded to set a menu
 * flag before the scene's own start-up work runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenu()
    {
        // The splash shows at start and is gone after 3 s.
        Assert.True(On("splash"));
        Run("wait 3");
        Assert.False(On("splash"));
        // Exit opens the dialog with an AppLovin call, and ExitNo or a second escape closes it
        // again.
        Run("press MainMenuScipt ExitBtn");
        Assert.True(On("exitDialoge"));
        Assert.Equal("ShowAppLovin", LastAd);
        Run("press MainMenuScipt ExitNo");
        Assert.False(On("exitDialoge"));
        Run("key escape");
        Assert.True(On("exitDialoge"));
        Run("key escape");
        Assert.False(On("exitDialoge"));
        Run("press MainMenuScipt MoreApps PlayBtn", "press MainMenuScipt feedBack PlayBtn");
        // The last two logged calls follow the press order, so feedBack is logged as RateUs.
        Assert.Equal(new[] { "MoreApps", "RateUs" }, AdsManager.calls.TakeLast(2));
        Run("press MainMenuScipt ExitYes");
        // ExitYes only sets Host.quit, and the menu stays usable for the Play press that follows.
        Assert.True(Host.quit);
        Run("press MainMenuScipt PlayClicked PlayBtn");
        Assert.Equal("ModeSelection", Scene);
        Assert.Equal("ShowAppLovin", LastAd);
    }

    [Fact]
    public void MainMenuWipesProgressWhenTicked()
    {
        PlayerPrefs.SetInt("Mode1unlocklevelno", 5);
        // Tick is subscribed only around this one load, so deleteAllPrefs is set on the freshly
        // loaded menu and no later load sees it. The stored unlock key must then be gone.
        SceneManager.sceneLoaded += Tick;
        Host.Load(0);
        SceneManager.sceneLoaded -= Tick;
        Assert.False(PlayerPrefs.HasKey("Mode1unlocklevelno"));
    }

    /// <summary>
    /// Runs on scene load and sets the public deleteAllPrefs flag on the MainMenuScipt object.
    /// </summary>
    static void Tick(Scene scene) { Program.Find("MainMenuScipt").GetComponent<MainMenuScipt>().deleteAllPrefs = true; }

    [Fact]
    public void ModeSelection()
    {
        foreach (int unlocked in new[] { 5, 6 })
        {
            PlayerPrefs.SetInt("Mode1unlocklevelno", unlocked);
            Host.Load(1);
            // The classic-mode lock shows at unlock 5 and hides at 6.
            Assert.Equal(unlocked < 6, On("classicModeLock"));
        }
        // Locked takes its message as the rest of the command and shows it in the LockedDialoge
        // text.
        Run("press ModeSelection Locked Finish mission 5 first");
        Assert.Equal("Finish mission 5 first", Text("ModeSelection/LockedDialoge/Panel/Text"));
        Run("press ModeSelection LockedOk");
        Assert.False(On("LockedDialoge"));
        // Challenge mode goes to LevelSelection with Mode 1, and classic mode goes straight to
        // Gameplay with Mode 2. The mode screen is reloaded before each press.
        Run("press ModeSelection ChallengeMode LevelSelection");
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(1, Pref("Mode"));
        Host.Load(1);
        Run("press ModeSelection ClassicMode Gameplay");
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(2, Pref("Mode"));
        Host.Load(1);
        // Back and escape both return to MainMenu.
        Run("press ModeSelection Back ModeSelection");
        Assert.Equal("MainMenu", Scene);
        Host.Load(1);
        Run("key escape");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LevelSelection()
    {
        PlayerPrefs.SetInt("Mode", 1);
        PlayerPrefs.SetInt("Mode1unlocklevelno", 3);
        Host.Load(2);
        // With the unlock at 3, the locks show exactly on levels 4 to 10: level 3 is open and
        // level 4 is locked.
        Assert.Equal(Enumerable.Range(1, 10).Select(level => level > 3), Enumerable.Range(1, 10).Select(level => On("Lock" + level)));
        Run("press LevelSelectionScript LockClicked");
        Assert.True(On("lockDialog"));
        Run("press LevelSelectionScript LockDialogeOkBtn Lock5");
        Assert.False(On("lockDialog"));
        // Selecting level 3 stores levelno and shows the loading panel. At 0.2 s the FB
        // interstitial has been shown while the scene is still LevelSelection, and by 0.5 s
        // Gameplay has loaded.
        Run("press LevelSelectionScript LevelSelect 3");
        Assert.Equal(3, Pref("levelno"));
        Assert.True(On("loading"));
        Run("wait 0.2");
        Assert.Equal("ShowInterstitial_FB", LastAd);
        Assert.Equal("LevelSelection", Scene);
        Run("wait 0.3");
        Assert.Equal("Gameplay", Scene);
        Host.Load(2);
        Run("key escape");
        Assert.Equal("MainMenu", Scene);

        // Opened after the explore mode, the screen shows and plays the missions' progress.
        PlayerPrefs.SetInt("Mode", 2);
        Host.Load(2);
        // Mode 2 is rewritten to 1 and the unlock of 3 still leaves Lock3 hidden.
        Assert.False(On("Lock3"));
        Assert.Equal(1, Pref("Mode"));
    }

    [Fact]
    public void AdsButtons()
    {
        // Each pair is a button handler and the ad call it logs; the names differ for the AppLovin
        // spelling and the rewarded button.
        var presses = new[] { ("HideBanner", "HideBanner"), ("ShowInterstitial", "ShowInterstitial"), ("ShowApplovin", "ShowAppLovin"),
            ("ShowApplovinRewarded", "ShowRewardedVideo"), ("ShowChartBoost", "ShowChartBoost"), ("ShowUnityAd", "ShowUnityAd") };
        foreach (var (button, ad) in presses)
        {
            Run("press AdsButtoncalling " + button);
            Assert.Equal(ad, LastAd);
        }
    }
}
