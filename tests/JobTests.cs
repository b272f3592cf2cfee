// One test a job the game offers, run through the start's scenes and commands.
using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void SplashStartsAnalyticsShowsTheGameSplashAndLoadsTheMenuAfterThreeSeconds()
    {
        // The waits of 2.9 s and then 0.2 s bracket the switch to the menu: the scene is still the
        // splash at 2.9 s and is the menu by 3.1 s.
        Game.Start("screen_splash");
        Game.Do("wait 2.9");
        Assert.Contains("FlurryAndroid.onStartSession", Game.Log);
        Assert.True(Game.Shows("gameSplash"));
        Assert.Equal("screen_splash", Engine.scene);
        Game.Do("wait 0.2");
        Assert.Equal("screen_menu", Engine.scene);
    }

    [Fact]
    public void RegistrationKeepsTheServersIdAndOnlyLogsTheErrorWithoutTheServer()
    {
        // No server listens on ServerPort yet, so the post fails and the user id keeps the -1 that
        // Game.Start set.
        Game.Start("screen_splash");
        Game.Do("wait 1");
        Assert.Contains("WWW Error: ", Game.Log);
        Assert.Equal(-1, Global.userId);

        // The server's entry point is started on a background task with the port as its only
        // argument. The loop then checks for a listener up to 100 times at 100 ms intervals, about
        // ten seconds in all.
        var server = Assembly.Load("RegistrationServer").EntryPoint;
        Task.Run(() => server.Invoke(null, new object[] { new[] { Game.ServerPort.ToString() } }));
        for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(100);
        // A fresh start gives a new prefs file and reset statics, so the id of 1 can only come
        // from this run's registration.
        Game.Start("screen_splash");
        Game.Do("wait 2.5");
        Assert.Contains("WWW Ok!: 1", Game.Log);
        Assert.Equal(1, Global.userId);
        // The id must be in the file already, so the game saved it during the run and not only at
        // process exit.
        Assert.Contains("UserId=1", File.ReadAllText(Game.PrefsFile));
    }

    static bool Listening()
    {
        // A refused connection throws SocketException, which here just means the server is not
        // accepting yet.
        try { new TcpClient("127.0.0.1", Game.ServerPort).Dispose(); return true; }
        catch (SocketException) { return false; }
    }

    [Fact]
    public void MainMenuSwitchesScreensHalfASecondAfterTapsAndTheBackKey()
    {
        Game.Start("screen_menu");
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialCounter"));
        // A tap switches screens only after half a second: 0.4 s after the tap the play button
        // still shows, and 0.1 s later the settings screen has replaced it.
        Game.Do("wait 0.6", "tap menu_setting", "wait 0.4");
        Assert.True(Game.Shows("menu_play"));
        Game.Do("wait 0.1");
        Assert.True(Game.Shows("music"));
        Assert.False(Game.Shows("menu_play"));
        Game.Do("key Escape", "wait 0.6", "tap menu_help", "wait 0.6");
        Assert.True(Game.Shows("help_back"));
        Game.Do("tap help_back", "wait 0.6", "key Escape", "wait 0.6");
        Assert.True(Game.Shows("quit_Game"));
        Assert.False(Game.Shows("menu_play"));
        Game.Do("tap rockOn_Game", "wait 0.6");
        Assert.True(Game.Shows("menu_play"));
        Assert.False(Game.Shows("quit_Game"));

        var credit = Game.Find("menu_credit").transform;
        var scale = credit.localScale;
        Game.Do("tap menu_credit");
        // The credit button opens a link and keeps its scale, so it gives no pressed-size
        // feedback.
        Assert.Contains("Application.OpenURL https://", Game.Log);
        Assert.Equal(scale, credit.localScale);

        Game.Do("tap menu_play", "wait 0.4");
        Assert.Equal("screen_menu", Engine.scene);
        Game.Do("wait 0.2");
        Assert.Equal("screen_gamescene", Engine.scene);

        Game.Start("screen_menu");
        Game.Do("wait 0.6", "key Escape", "wait 0.6", "tap quit_Game");
        // Escape on the main menu opens the quit prompt, and quit_Game there ends the game.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SoundSettingsSwitchAndSaveMusicAndEffects()
    {
        Game.Start("screen_menu");
        // On a fresh install both settings start at 1, which is on; a tap stores 2 for off and the
        // next tap stores 1 again.
        Assert.Equal(1, PlayerPrefs.GetInt("BG_MUSIC"));
        Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
        Game.Do("wait 0.6", "tap menu_setting", "wait 0.6", "tap music");
        Assert.Equal(2, PlayerPrefs.GetInt("BG_MUSIC"));
        Assert.Contains("AudioSource menu: Stop music", Game.Log);
        Assert.Equal("off", Game.Find("music").GetComponent<GUITexture>().texture.name);

        Game.Do("tap sfx");
        Assert.Equal(2, PlayerPrefs.GetInt("SFX"));
        var before = Game.Log.Length;
        Game.Do("tap music");
        // Lines logged by the settings screen are stripped out, so this compares the exact order:
        // stop, play, then the stored value.
        Assert.Equal("AudioSource menu: Stop music\nAudioSource menu: Play music\nCalled set bgmusic with value 1\n",
            Game.Log.Substring(before).Replace("setting screen clicked\n", ""));
        Assert.Equal("on", Game.Find("music").GetComponent<GUITexture>().texture.name);

        Game.Do("tap setting_play", "wait 0.1");
        Assert.Contains("AudioSource camera: Play music", Game.Log);
    }

    [Fact]
    public void LoadLevelButtonLoadsItsLevelWhenTappedOrPressed()
    {
        Game.Start("screen_menu");
        Game.Do("wait 0.6", "tap menu_setting", "wait 0.6", "tap setting_play");
        Assert.Equal("screen_gamescene", Engine.scene);

        Game.Start("screen_menu");
        Game.Do("wait 0.6", "tap menu_setting", "wait 0.6");
        var at = Game.Find("setting_play").transform.position;
        // The button's position is multiplied by the screen size to give a click in pixels; for
        // example, x = 0.5 gives 400 of the 800 the stub reports.
        Game.Do($"click {at.x * Screen.width} {at.y * Screen.height}");
        Assert.Equal("screen_gamescene", Engine.scene);
    }

    [Fact]
    public void TutorialShowsTwoFramesWhileTheRunWaits()
    {
        // This run goes through the menu instead of Drive, because Game.Start clears showTutorial
        // and a fresh install shows the tutorial only on this path.
        Game.Start("screen_menu");
        Game.Do("wait 0.6", "tap menu_play", "wait 0.6", "wait 1");
        var car = Game.Find("car").transform;
        Assert.True(Game.Shows("frame1"));
        Game.Do("tap 400 200");
        Assert.True(Game.Shows("frame2"));
        Assert.False(Game.Shows("frame1"));
        // While the frames show, the car stays at z = 0 and no score text is set; after the last
        // tap, one second of driving brings it to about 3.
        Assert.Equal(0, car.position.z);
        Assert.Equal("", Game.Text("score_text"));
        Game.Do("tap 400 200", "wait 1");
        Assert.False(Game.Shows("frame2"));
        Assert.InRange(car.position.z, 2.9f, 3.1f);
    }

    [Fact]
    public void CarDrivesScoresAndChangesLanesBumpingAtTheSides()
    {
        var car = Game.Drive("0.5");
        // Half a second of driving moves the car about 1.5 along z. Two right moves take it from
        // Lane2 to Lane4, and a third leaves it there and plays the wall-hit clip.
        Assert.Equal(Scenes.Lane2, car.position.x);
        Assert.InRange(car.position.z, 1.4f, 1.6f);
        Assert.Equal("Score : 1 m", Game.Text("score_text"));
        Game.Do("key d", "wait 0.2", "key d", "wait 0.2");
        Assert.Equal(Scenes.Lane4, car.position.x);
        Game.Do("key d", "wait 0.2");
        Assert.Equal(Scenes.Lane4, car.position.x);
        Assert.EndsWith("Play player_wallhit_clip\n", Game.Log);

        var left = Game.Find("gui_left").transform;
        var scale = left.localScale.x;
        var road = new GameObject("road") { tag = "Road" }; // the car touching the road leaves taps and music on
        road.AddComponent<Collider>().transform.position = car.position;
        Game.Do("wait 0.1", "click 200 100");
        Assert.DoesNotContain("Stop music", Game.Log);
        // While the press is held, gui_left grows. The second click restores its scale, and by
        // then the car is one lane left of Lane4.
        Assert.True(left.localScale.x > scale);
        Game.Do("wait 0.2", "click 600 450");
        Assert.Equal(scale, left.localScale.x);
        Assert.Equal(Scenes.Lane3, car.position.x);
        // Three left moves from Lane3 pass Lane2 and reach Lane1, and the third one bumps the
        // side.
        Game.Do("key a", "wait 0.2", "key a", "wait 0.2", "key a", "wait 0.2");
        Assert.Equal(Scenes.Lane1, car.position.x);
        Assert.EndsWith("Play player_wallhit_clip\n", Game.Log);
    }

    [Fact]
    public void RoadLaysRowsAheadByLevelAndDropsThoseBehindTheCamera()
    {
        var car = Game.Drive("0.1");
        // With 1 + (3 + 20) * 6 = 139 pieces, the road is fully laid at the start.
        Assert.Equal(1 + (3 + 20) * 6, Game.Pieces());
        car.GetComponent<player>().speed = 0; // kept between rows, clear of hazards
        // Moving the car to z = 151 and then 351 brings the log messages for the middle and
        // difficult levels. The first check confirms that the difficult level has not started at
        // 151.
        car.position = new Vector3(Scenes.Lane2, 0, 151);
        Game.Do("wait 0.2");
        Assert.Contains("med level is called 1", Game.Log);
        Assert.DoesNotContain("difficult_Lanes", Game.Log);
        foreach (var piece in Engine.Objects)
            if (piece.GetComponent<DestroyObject>() != null) Assert.True(piece.transform.position.z >= RoadController.cameraZ - 2);
        car.position = new Vector3(Scenes.Lane2, 0, 351);
        Game.Do("wait 0.2");
        Assert.Contains("difficult_Lanes", Game.Log);
    }

    [Fact]
    public void HittingAnObstacleCrashesAndShowsTheGameOverPanel()
    {
        Game.Drive("0.1");
        // With AdCounter set to 4 first, the test expects this crash to request an interstitial.
        GameControl.AdCounter = 4;
        Game.Ahead(0, 0.8f);
        Game.Do("wait 0.2");
        Assert.NotNull(Game.Find("explosion(Clone)"));
        Assert.Contains("AudioSource camera: Stop music", Game.Log);
        Assert.Contains("AudioSource car: Play player_crash_clip", Game.Log);
        Assert.Contains("AdMobPlugin.requestInterstitalAd", Game.Log);
        // Two seconds after the crash, time is frozen and the panel shows this run's score and the
        // saved best.
        Game.Do("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Shows("cs_playagain"));
        Assert.Equal($": {GameControl.score} m", Game.Text("cs_score1"));
        Assert.Equal($": {PlayerPrefs.GetInt("Score")} m", Game.Text("cs_highscore"));
    }

    [Fact]
    public void SpeedMarkRaisesTheSpeedWhileBelowTheMaximum()
    {
        var driver = Game.Drive("0.1").GetComponent<player>();
        Game.Ahead(6, 0.8f);
        Game.Do("wait 0.3");
        // One speed mark raises the speed to 0.06. Once maxSpeed equals that speed, a second mark
        // leaves it unchanged.
        Assert.Equal(0.06f, driver.speed, 5);
        Assert.Contains("Play speed_boost_clip", Game.Log);
        driver.maxSpeed = driver.speed;
        Game.Ahead(6, 0.8f);
        Game.Do("wait 0.3");
        Assert.Equal(0.06f, driver.speed, 5);
    }

    [Fact]
    public void BeatingTheBestInALaterGameShowsTheRecordBadgeForTwoSeconds()
    {
        Game.Drive("0.5", "numberOfGamePlayed=1");
        Assert.Equal(1, PlayerPrefs.GetInt("Score"));
        Assert.True(Game.Shows("RecordTexture"));
        Game.Do("wait 1.9");
        Assert.False(Game.Shows("RecordTexture"));
        Assert.Contains("Score=", File.ReadAllText(Game.PrefsFile));

        Game.Drive("0.5");
        Assert.False(Game.Shows("RecordTexture"));
    }

    [Fact]
    public void PauseFreezesTheRunUntilRockOnAndRestartBeginsANewOne()
    {
        var car = Game.Drive("0.5");
        Game.Do("tap reset_Game");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Shows("pause_bg"));
        var z = car.position.z;
        Game.Do("wait 0.5");
        // While timeScale is 0, the car's z does not change over half a second of waiting.
        Assert.Equal(z, car.position.z);
        Game.Do("tap rock_on", "wait 0.2");
        Assert.False(Game.Shows("pause_bg"));
        Assert.True(car.position.z > z);
        Game.Do("key R");
        Assert.True(Game.Shows("restart"));
        Game.Do("tap restart", "wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shows("restart"));
        // Restart brings time back to 1 and the car back to the start, so after 0.2 s it is still
        // below z = 1.
        Assert.True(car.position.z < 1);
    }

    [Fact]
    public void RestartClearsTheRoadResetsTheCarAndSwapsItsModel()
    {
        var car = Game.Drive("1");
        var driver = car.GetComponent<player>();
        driver.speed = 0.08f;
        Game.Do("key C");
        // Key C clears every piece at once and resets the lane, the speed and the model. 0.2 s
        // later the full 139 pieces are back and the car has moved less than 1.
        Assert.Equal(0, Game.Pieces());
        Assert.Equal(Scenes.Lane2, car.position.x);
        Assert.Equal(driver.StartSpeed, driver.speed);
        Assert.True(Game.Find("carModel2").activeSelf);
        Assert.False(Game.Find("carModel1").activeSelf);
        // The restart counts as a second game played.
        Assert.Equal(2, PlayerPrefs.GetInt("numberOfGamePlayed"));
        Game.Do("wait 0.2");
        Assert.Equal(1 + (3 + 20) * 6, Game.Pieces());
        Assert.InRange(car.position.z, 0.1f, 1);
    }

    [Fact]
    public void BackMenuFreezesTheRunAndQuitSavesAndReturnsToTheMainMenu()
    {
        Game.Drive("0.5");
        Game.Do("tap back_button");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Shows("back_race"));
        Game.Do("tap back_race", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shows("back_race"));
        // The first Escape opens the quit prompt, a second Escape closes it, and a third opens it
        // again for the tap.
        Game.Do("key Escape");
        Assert.True(Game.Shows("back_quit"));
        Game.Do("key Escape", "wait 0.1");
        Assert.False(Game.Shows("back_quit"));
        Game.Do("key Escape", "tap back_quit");
        Assert.Equal("screen_menu", Engine.scene);
        Assert.Contains("AdMobPlugin.requestInterstitalAd", Game.Log);
        // Quitting the run saves the played-game count to the prefs file and requests an
        // interstitial.
        Assert.Contains("numberOfGamePlayed=1", File.ReadAllText(Game.PrefsFile));
    }

    [Fact]
    public void CameraFollowsBehindAndAboveTheCarAndResetRestoresItsSettings()
    {
        var car = Game.Drive("1");
        var camera = Game.Find("camera").transform;
        // After one second the camera is 2 behind the car, and its height is damped toward 1. Its
        // pitch is atan2(y, 2); for example, y = 0.9 gives about 24.2 degrees.
        Assert.Equal(car.position.z - 2, camera.position.z, 3);
        Assert.InRange(camera.position.y, 0.8f, 0.95f); // damped from 0 towards 1 above the car
        Assert.Equal(MathF.Atan2(camera.position.y, 2) * 180 / MathF.PI, camera.eulerAngles.x, 2); // looking at the car
        var follow = camera.GetComponent<CAMERA>();
        follow.distance = 5;
        follow.Reset_Camera();
        // Reset_Camera brings the changed distance of 5 back to 2.
        Assert.Equal(2, follow.distance);
    }

    [Fact]
    public void EffectsAnimateTheExplosionTheRingsAndTheJet()
    {
        var driver = Game.Drive("0.1").GetComponent<player>();
        var explosion = (Transform)UnityEngine.Object.Instantiate(driver.explosionPrefab, Vector3.zero, Quaternion.identity);
        // The show commands log each object's state, and the patterns below check those lines:
        // explosion power and speed, a ring rotated away from zero that plays one of two clips,
        // and the jet's texture offset.
        Game.Do("wait 0.1", "show explosion(Clone)", "show ring(Clone)", "show jet");
        Assert.InRange(explosion.localScale.x, 1, 2);
        Assert.Equal(explosion.localScale.x, explosion.localScale.z);
        Assert.NotEqual(0, explosion.rotation.y);
        Assert.Matches(@"_AllPower 1\.[34]", Game.Log);
        Assert.Matches(@"explode speed (0\.[7-9]|1\.[0-5])", Game.Log);
        Assert.Matches(@"ring\(Clone\) active True position \(0, 0, [\d.]+\) euler \((?!0, 0, 0)", Game.Log);
        Assert.Matches(@"playing ring_(a|b); .*ring_\1 speed (0\.[7-9]|1\.[0-5])", Game.Log);
        Assert.Matches(@"_MainTex offset \(0, 0\.[01]", Game.Log);
        Game.Do("wait 2");
        // The explosion removes itself within two seconds.
        Assert.Null(Game.Find("explosion(Clone)"));
    }

    [Fact]
    public void SpeedMarkHandlersLogOnlyForAColliderTaggedPlayer()
    {
        Game.Drive("0.1");
        var mark = new GameObject("mark").AddComponent<speed_mark>();
        var box = mark.gameObject.AddComponent<Collider>(); // a solid, untagged box where the car is
        mark.OnTriggerEnter(box);
        Assert.DoesNotContain("speed mark", Game.Log);
        Game.Ahead(6, 0.8f);
        Game.Do("wait 0.3");
        Assert.Contains("triggered with the speed mark\n", Game.Log);
        Assert.Contains("collided with the triggered object\n", Game.Log);
    }
}
