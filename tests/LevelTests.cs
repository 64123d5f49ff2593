/*
 * Drives Level1 through a simulated host that feeds it key presses, clicks, touches, mouse moves,
 * single frames and stretches of game time. The tests then check static game fields, the names
 * drawn on screen, clones in the scene and lines in the host log. Each test starts with a load,
 * and the checks right after it (70 rounds, a full health bar, two grenades) rely on that load
 * giving fresh values, since GameManager, firebutton and customehomove hold theirs in static
 * fields. Level.RideTo must be called in stop order, with ClearWave between stops, because the
 * ride holds at a stop until its wave is empty. Pairs of Host.Run calls bracket the time window in
 * which an event must happen.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 to 20: Level1, through keys, clicks, touches and the mouse.</summary>
public class LevelTests
{
    /// <summary>
    /// The shared ad manager; these tests read only its banner flag, while the game is paused.
    /// </summary>
    static readonly AdsManager Ads = AdsManager.SharedObject();

    /// <summary>
    /// Stop numbers are not distances: stops 7 and 9 leave the player at z 70 and 90, but the melee
    /// test finds stop 11 at z 120 and stop 13 at z 135.
    /// </summary>
    [Fact]
    public void ThePlayerRidesToTheStopAndGoesOnWhenTheWaveIsCleared()
    {
        Level.Load();
        Assert.True(customehomove.playerstartmove);
        Level.RideTo(7);
        Assert.Equal(70f, Level.Player.transform.position.z, 2);
        // Two seconds with the wave still alive leave z at 70, so the ride waits at the stop until
        // ClearWave empties it.
        Host.Run(2f);
        Assert.Equal(70f, Level.Player.transform.position.z, 2);

        Level.ClearWave(0);
        Level.RideTo(9);
        Assert.Equal(90f, Level.Player.transform.position.z, 2);
    }

    [Fact]
    public void FiringShootsABulletAlongTheCrosshair()
    {
        Level.Load();
        // Right after load a touch that begins on the fire spot fires nothing; later tests see
        // that spot fire only once showFirebutton is set or FireTexture is drawn.
        Host.Touch(1145, 110, TouchPhase.Began);
        Assert.Equal(70, firebutton.ammo);
        Level.Fire();
        Assert.Equal(69, firebutton.ammo);
        Assert.Equal(1, Game.Printed("[audio] play gunfire"));
        Assert.True(Level.Player.animation.IsPlaying("Standing_Fire_One_Shot"));
        var bullet = Game.Find("bullettrail(Clone)").rigidbody;
        // The dot product with the camera's forward gives the bullet's speed along the line of
        // sight: 60 units per second.
        Assert.Equal(60f, Vector3.Dot(bullet.velocity, Level.Camera.forward), 2);
    }

    [Fact]
    public void FiringRules()
    {
        Level.Load();
        firebutton.ammo = 1;
        Level.Fire();
        Assert.Equal(0, firebutton.ammo);
        // At 0 rounds Fire shoots nothing, refills the count to 70 at once and plays Reload_; the
        // Fire after it spends nothing.
        Level.Fire();
        Assert.Equal(70, firebutton.ammo);
        Assert.True(Level.Player.animation.IsPlaying("Reload_"));
        Level.Fire();
        Assert.Equal(70, firebutton.ammo);

        // Escape pauses the game, a Fire while paused spends nothing, and the second Escape
        // resumes.
        Host.Run(1.5f);
        Host.Key(KeyCode.Escape);
        Level.Fire();
        Assert.Equal(70, firebutton.ammo);
        Host.Key(KeyCode.Escape);
        firebutton.showFirebutton = true;
        Host.Frame();
        Host.Touch(1145, 110, TouchPhase.Moved);
        Assert.Equal(69, firebutton.ammo);
        // A held touch fires again only after a gap: 0.2 s after the first shot the count is still
        // 69, and at 0.3 s it is 68.
        Host.Run(0.2f);
        Host.Touch(1145, 110, TouchPhase.Moved);
        Assert.Equal(69, firebutton.ammo);
        Host.Run(0.1f);
        Host.Touch(1145, 110, TouchPhase.Moved);
        Assert.Equal(68, firebutton.ammo);

        // At health 0, Fire spends no rounds.
        GameManager.MAX_HEALTH = 0;
        Level.Fire();
        Assert.Equal(68, firebutton.ammo);
    }

    [Fact]
    public void BulletsHitEnemiesVehiclesAndSurfaces()
    {
        Level.Load();
        // Each surface clones its own impact: concrete for the bunker, wood for the crate, and
        // dirt for the ground, which is hit by turning the view down and firing with no target.
        Level.Fire(Game.Find("bunker"));
        Host.Run(0.15f);
        Assert.Equal(1, Level.Clones("concrete impact"));
        Level.Fire(Game.Find("crate"));
        Host.Run(0.1f);
        Assert.Equal(1, Level.Clones("wood impact"));
        Host.Mouse(0, -2);
        Level.Fire();
        Host.Run(0.1f);
        Assert.Equal(1, Level.Clones("dirt impact"));
        Host.Mouse(0, 2);

        Level.RideTo(7);
        GameObject rifle = Game.Find("patrolenemy1"), post = Game.Find("hiddenenemy1");
        // Each kill adds 50 cash: the rifle enemy takes it from 0 to 50 and leaves one blood
        // clone, and the hidden enemy brings it to 100.
        Level.Fire(rifle);
        Host.Run(0.5f);
        Assert.Equal(50, GameManager.cash);
        Assert.Equal(1, Level.Clones("blood"));
        Assert.True(rifle.animation.IsPlaying("death_belt"));
        Level.Fire(post);
        Host.Run(1.6f);
        Assert.Equal(100, GameManager.cash);
        // A destroyed Unity Object converts to false; the hidden enemy is gone 1.6 s after its
        // hit.
        Assert.False(post);

        GameObject truck = Game.Find("truck");
        // Nine shots leave the truck standing; after one more it is gone within 0.8 s, leaving one
        // explosion clone.
        for (int i = 0; i < 9; i++) Level.Fire(truck);
        Host.Run(0.5f);
        Assert.True(truck);
        Level.Fire();
        Host.Run(0.8f);
        Assert.False(truck);
        Assert.Equal(1, Level.Clones("explosion"));
    }

    [Fact]
    public void GrenadesBlowUpTheVehiclesAndThenTheAmmunitionStore()
    {
        Level.Load();
        // G pressed before the first stop leaves no Grenade 1 clone and logs no error.
        Host.Key(KeyCode.G);
        Host.Run(2f);
        Assert.Equal(0, Level.Clones("Grenade 1"));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("[error]"));
        Level.RideTo(7);
        Host.Key(KeyCode.G);
        Assert.True(Level.Player.animation.IsPlaying("throwgrenade"));
        // After 2.9 s in total, one grenade is spent (2 down to 1), two explosion clones exist,
        // and the red alert arrow and the grenade button are gone.
        Host.Run(1.4f);
        Assert.Equal(0, Level.Clones("Grenade 1"));
        Host.Run(1.5f);
        Assert.Equal(1, GameManager.leftgrenades);
        Assert.Equal(2, Level.Clones("explosion"));
        Assert.False(Game.Find("arrowredalert"));
        Assert.False(Game.Drew("grenadeTexture"));
        Host.Run(2f);
        Assert.Null(Game.Find("truck"));
        // Once the truck is gone, a touch on the fire spot fires (70 to 69) with the crosshair and
        // the fire button drawn.
        Host.Touch(1145, 110, TouchPhase.Began);
        Assert.Equal(69, firebutton.ammo);
        Assert.True(Game.Drew("crosshair") && Game.Drew("FireTexture"));
        var rifle = Game.Find("patrolenemy1").GetComponent<MovingEnemiesAI>();
        // The rifle enemy's MovingEnemiesAI is off here and back on 1.5 s later.
        Assert.False(rifle.enabled);
        Host.Run(1.5f);
        Assert.True(rifle.enabled);

        Level.ClearWave(0);
        Level.RideTo(9);
        // At stop 9 the grenade button returns; the second throw takes the count to 0 and removes
        // the ammunition store and its arrow, but not VehiclesTarget.
        Assert.True(Game.Drew("grenadeTexture"));
        Host.Key(KeyCode.G);
        Host.Run(5f);
        Assert.Equal(0, GameManager.leftgrenades);
        Assert.Null(Game.Find("ammunition store 1"));
        Assert.Null(Game.Find("arrowredalert2"));
        Assert.NotNull(Game.Find("VehiclesTarget"));
    }

    [Fact]
    public void EnemiesComeAtThePlayerAndShoot()
    {
        Level.Load();
        Level.RideTo(7);
        Host.Key(KeyCode.G);
        Host.Run(6f);
        Transform rifle = Game.Find("patrolenemy2").transform, post = Game.Find("hiddenenemy1").transform;
        Host.Run(4f);
        // Ten seconds after the throw, the rifle enemy stands within 5.2 of the player, plays
        // shoot and has cost health.
        Assert.True(Vector3.Distance(rifle.position, Level.Player.transform.position) <= 5.2f);
        Assert.True(rifle.animation.IsPlaying("shoot"));
        // A yaw y gives a forward of (sin y, 0, cos y), so a yaw between 90 and 270 degrees means
        // the hidden enemy faces toward negative z.
        Assert.True(post.eulerAngles.y > 90f && post.eulerAngles.y < 270f);
        Assert.True(GameManager.MAX_HEALTH < 990f);
        Assert.Contains("[audio] play enemyfire", Host.Log);

        // The player is moved 10 back; 2 s later the rifle enemy is again within 5.2, so it
        // follows.
        Level.Player.transform.position += new Vector3(0, 0, -10);
        Host.Run(2f);
        Assert.True(Vector3.Distance(rifle.position, Level.Player.transform.position) <= 5.2f);
    }

    [Fact]
    public void EachNamedEnemyDiesItsOwnWay()
    {
        Level.Load();
        // Set 3 is switched on directly, so its enemies exist without riding to the last stop.
        Level.Sets.enemyCollection[3].SetActive(true);
        // A death message kills without a shot, and each name reacts in its own way: PostEnemy1
        // plays death_back and stays, stairenemy2 is swapped at once for a ragdoll, and
        // stairdownEnemy1 goes at once.
        Game.Find("PostEnemy1").SendMessage("death");
        Assert.True(Game.Find("PostEnemy1").animation.IsPlaying("death_back"));
        Host.Run(1f);
        Assert.NotNull(Game.Find("stairdownEnemy1"));

        Game.Find("stairenemy2").SendMessage("death");
        Assert.Null(Game.Find("stairenemy2"));
        Assert.Equal(1, Level.Clones("ragdoll"));
        Host.Run(2.8f);
        // stairdownEnemy2 appears between 2.8 and 3.0 s after stairenemy2 dies.
        Assert.Null(Game.Find("stairdownEnemy2"));
        Host.Run(0.2f);
        Assert.NotNull(Game.Find("stairdownEnemy2"));

        Game.Find("stairdownEnemy1").SendMessage("death");
        Assert.Null(Game.Find("stairdownEnemy1"));
        Game.Find("hiddenenemy1").SendMessage("death");
        Assert.True(Game.Find("hiddenenemy1").animation.IsPlaying("death_back"));
        // Four kills at 50 each make 200.
        Assert.Equal(200, GameManager.cash);
    }

    [Fact]
    public void MeleeKillsTheTowerEnemiesAndThePlayerMovesOn()
    {
        Level.Load();
        Assert.False(Game.Drew("gunhitTexture"));
        // Waves 0 and 1 are cleared at stops 7 and 9 so the ride reaches stop 11, the first place
        // where gunhitTexture is drawn.
        for (int wave = 0; wave < 2; wave++)
        {
            Level.RideTo(wave == 0 ? 7 : 9);
            Level.ClearWave(wave);
        }
        Level.RideTo(11);
        int cash = GameManager.cash;
        Assert.True(Game.Drew("gunhitTexture"));
        // A touch on that button, plus one frame, kills towerrifleenemy1: cash rises by 50 and one
        // blood clone appears.
        Host.Touch(1184, 348, TouchPhase.Began);
        Host.Frame();
        Assert.Equal(cash + 50, GameManager.cash);
        Assert.Equal(1, Level.Clones("blood"));
        Assert.True(Game.Find("towerrifleenemy1").animation.IsPlaying("tower_death"));
        // After the kill the player idles with customehomove off; hoMove is on by 3.3 s, and the
        // player reaches z 120 2 s after that.
        Host.Run(0.8f);
        Assert.True(Level.Player.animation.IsPlaying("idle"));
        Assert.False(Level.Player.GetComponent<customehomove>().enabled);
        Host.Run(2.5f);
        Assert.True(Level.Player.GetComponent<hoMove>().enabled);
        Host.Run(2f);
        Assert.Equal(120f, Level.Player.transform.position.z, 1);

        // The F key does the second melee kill, which puts cash 100 above the mark.
        Host.Key(KeyCode.F);
        Host.Run(4f);
        Assert.Null(Game.Find("towerrifleenemy2"));
        Assert.Equal(cash + 100, GameManager.cash);
        Level.RideTo(13);
        Assert.Equal(135f, Level.Player.transform.position.z, 1);
    }

    [Fact]
    public void ClearingEveryWaveClearsTheMissionAndKeepsTheCash()
    {
        Level.Load();
        // Waves 0 to 3 belong to stops 7, 9, 11 and 13 in that order; the mission shows as cleared
        // 0.5 s after the last wave.
        int[] stops = { 7, 9, 11, 13 };
        for (int wave = 0; wave < 4; wave++)
        {
            Level.RideTo(stops[wave]);
            Level.ClearWave(wave);
        }
        Host.Run(0.5f);
        Assert.True(GameManager.missionCleared);
        Assert.True(Game.Drew("missionCompletetex") && Game.Drew("menu") && Game.Drew("clearedrestart"));
        int cash = GameManager.cash;
        Assert.True(cash > 0);
        // The earned cash is already saved under the "cash" key when the cleared screen shows.
        Assert.Equal(cash, PlayerPrefs.GetInt("cash"));

        // The restart button at (326, 447) reloads Level1, resets missionCleared and keeps the
        // cash.
        Host.Click(326, 447);
        Host.Frame();
        Assert.Equal("Level1", Host.Scene);
        Assert.False(GameManager.missionCleared);
        Assert.Equal(cash, GameManager.cash);
    }

    [Fact]
    public void AWaveOpensOnlyWhenTheOneBeforeHasNoEnemyLeft()
    {
        Level.Load();
        Level.RideTo(7);
        Game.Find("patrolenemy1").SendMessage("death");
        Game.Find("hiddenenemy1").SendMessage("death");
        // Two of stop 7's three enemies are dead, yet set 1 stays off and the player stays at z
        // 70: patrolenemy2 alone holds the wave open.
        Host.Run(3f);
        Assert.False(Level.Sets.enemyCollection[1].activeSelf);
        Assert.Equal(70f, Level.Player.transform.position.z, 2);
        Game.Find("patrolenemy2").SendMessage("death");
        // Within 1.1 s of the last death, set 1 switches on and the ride resumes.
        Host.Run(1.1f);
        Assert.True(Level.Sets.enemyCollection[1].activeSelf);
        Assert.True(customehomove.playerstartmove);
    }

    [Fact]
    public void TheHealthBarShrinksAndAtZeroTheMissionFails()
    {
        Level.Load();
        // The bar's width tracks health: 195.1 when full, and taking off 500 halves it to 97.6
        // after a frame.
        Assert.Equal(195.1f, Host.Drawn.Find(d => d.name == "clockFG").rect.width, 1);
        GameManager.MAX_HEALTH -= 500f;
        Host.Frame();
        Assert.Equal(97.6f, Host.Drawn.Find(d => d.name == "clockFG").rect.width, 1);

        GameManager.cash = 150;
        GameManager.MAX_HEALTH = 0f;
        // At health 0, Dead_2 plays and the field of view widens past 80 within 1 s, while
        // isGameOver is still false.
        Host.Run(1f);
        Assert.True(Level.Player.animation.IsPlaying("Dead_2"));
        Assert.True(Camera.main.fieldOfView > 80f);
        Assert.False(GameManager.isGameOver);
        // Two Escapes during the death do not stop the failed screen, which shows 0.8 s later with
        // time stopped and the 150 cash saved.
        Host.Key(KeyCode.Escape);
        Host.Key(KeyCode.Escape);
        Host.Run(0.8f);
        Assert.True(Game.Drew("missionFailedtex") && Game.Drew("failedrestart") && Game.Drew("menu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(150, PlayerPrefs.GetInt("cash"));
        // Restart sits at the same spot as on the cleared screen; it restores time scale 1 and
        // keeps the cash.
        Host.Click(326, 447);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.isGameOver);
        Assert.Equal(150, GameManager.cash);
    }

    [Fact]
    public void PauseStopsTheGameUntilResumeAndLeadsToMenuOrRestart()
    {
        Level.Load();
        // The pause button at (44, 35) stops time and sound and shows the banner at once, while
        // pausetex appears from the next frame.
        Host.Click(44, 35);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(rotationlimit.paused && Ads.bannerShown);
        Host.Frame();
        Assert.True(Game.Drew("pausetex"));
        float z = Level.Player.transform.position.z;
        Host.Run(1f);
        Assert.Equal(z, Level.Player.transform.position.z);

        // The pause buttons lie on the row at y 447: resume at x 761, restart at 173 and menu at
        // 467.
        Host.Click(761, 447);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Ads.bannerShown);
        // Escape also toggles pause, and unpausing brings the volume back to 1.
        Host.Key(KeyCode.Escape);
        Assert.True(GameManager.isPause);
        Host.Key(KeyCode.Escape);
        Assert.False(GameManager.isPause);
        Assert.Equal(1f, AudioListener.volume);

        Host.Key(KeyCode.Escape);
        Host.Click(173, 447);
        Host.Frame();
        Assert.Equal("Level1", Host.Scene);
        Assert.False(GameManager.isPause);
        Host.Key(KeyCode.Escape);
        Host.Click(467, 447);
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void SpaceTogglesTheSniperZoom()
    {
        Level.Load();
        // Zoom takes the field of view below 10 within 2 s and halves the horizontal sensitivity
        // from 15 to 7.5; a second Space undoes both.
        Host.Key(KeyCode.Space);
        Host.Run(2f);
        Assert.True(Camera.main.fieldOfView < 10f);
        Assert.Equal(7.5f, Level.Camera.GetComponent<MouseLook>().sensitivityX);
        Host.Key(KeyCode.Space);
        Host.Run(2f);
        Assert.True(Camera.main.fieldOfView > 59f);
        Assert.Equal(15f, Level.Camera.GetComponent<MouseLook>().sensitivityX);
    }

    [Fact]
    public void TheHudShowsCashGrenadesAmmoAndButtonsThatGrow()
    {
        Level.Load();
        Assert.True(Game.Drew("cashTexture") && Game.Drew("grenadeicon") && Game.Drew("bulletsTexture") && Game.Drew("clockBG"));
        // The labels 70, 2/ and 2 are matched as drawn text.
        Assert.True(Game.Drew("70") && Game.Drew("2/") && Game.Drew("2") && Game.Drew("pause") && Game.Drew("grenadeTexture"));
        Assert.Equal(64f, Host.Drawn.Find(d => d.name == "pause").rect.width, 1);
        Host.Hover(44, 35);
        // Hovering scales the pause button by 1.2: a width of 64 becomes 76.8.
        Assert.Equal(76.8f, Host.Drawn.Find(d => d.name == "pause").rect.width, 1);
    }

    [Fact]
    public void TheMouseTurnsTheViewUnlessItIsHeld()
    {
        Level.Load();
        Host.Mouse(1, 0);
        // One unit of mouse x turns the view by the sensitivity: 15 degrees unzoomed, 7.5 while
        // zoomed (to 22.5), and nothing while paused.
        Assert.Equal(15f, Level.Camera.localEulerAngles.y, 1);
        Host.Key(KeyCode.Space);
        Host.Frame();
        Host.Mouse(1, 0);
        Assert.Equal(22.5f, Level.Camera.localEulerAngles.y, 1);
        Host.Key(KeyCode.Space);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Host.Mouse(1, 0);
        Assert.Equal(22.5f, Level.Camera.localEulerAngles.y, 1);
        Host.Key(KeyCode.Escape);

        Level.RideTo(7);
        rotationlimit.stoprotationAtaPoint = true;
        Host.Mouse(1, 0);
        // At stop 7 with stoprotationAtaPoint set, the view holds at 22.5; once the wave is
        // cleared the full 15 degrees apply again, giving 37.5.
        Assert.Equal(22.5f, Level.Camera.localEulerAngles.y, 1);
        Level.ClearWave(0);
        Host.Mouse(1, 0);
        Assert.Equal(37.5f, Level.Camera.localEulerAngles.y, 1);

        GameManager.MAX_HEALTH = 0;
        Host.Run(2f);
        Host.Mouse(1, 0);
        // After death, the mouse no longer turns the view.
        Assert.Equal(37.5f, Level.Camera.localEulerAngles.y, 1);
    }

    [Fact]
    public void RunningIntoABarrierKnocksTheBarriersLoose()
    {
        Level.Load();
        Host.Run(2.6f);
        // 2.6 s into the ride, barrier2 is loose while sandbag01 stays frozen; 2 s later barrier1
        // is gone and sandbag01 is loose too.
        Assert.Equal(RigidbodyConstraints.None, Game.Find("barrier2").rigidbody.constraints);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Game.Find("sandbag01").rigidbody.constraints);
        Assert.NotNull(Game.Find("barrier1"));
        Host.Run(2f);
        Assert.Null(Game.Find("barrier1"));
        Assert.NotNull(Game.Find("barrier2"));
        Assert.Equal(RigidbodyConstraints.None, Game.Find("sandbag01").rigidbody.constraints);
    }

    [Fact]
    public void WithSoundOffLevel1StartsSilent()
    {
        Game.Load("MainMenu");
        // Settings, the sound toggle, back, then play: the sound choice made in the menu carries
        // into Level1, which starts at volume 0.
        Host.Click(224, 271);
        Host.Click(467, 440);
        Host.Click(627, 532);
        Host.Click(1030, 550);
        Host.Run(0.2f);
        Assert.Equal("Level1", Host.Scene);
        Assert.Equal(0f, AudioListener.volume);
    }
}
