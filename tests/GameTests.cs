/*
 * Each test builds a fresh Game on its own temporary prefs file, sets fields directly, and drives
 * the game with Execute or PlayerLoop before checking fields and displayed text. Game's
 * constructor resets the static player loop, but Advertisement.Shown is never reset, so the advert
 * test measures from the count seen just after construction.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, so the tests run one at a time: the engine's state is static.
public class GameTests
{
    /// <summary>
    /// A new GUID per call means Load finds no file and the game starts fresh, unless a test reuses
    /// the path on purpose, as the restore test does.
    /// </summary>
    static string NewPrefsFile() => Path.Combine(Path.GetTempPath(), "balloon-test-" + Guid.NewGuid() + ".prefs");

    [Fact]
    public void TapAddsPointsAndDealsDamage()
    {
        var game = new Game(NewPrefsFile());
        game.Main.PopsPerClickCount = 3;
        game.Balloon.DestroyNumberMuliplier = 2;

        game.Execute("click balloon");

        Assert.Equal(3, game.Main.PopsCount);
        Assert.Equal(8, game.Balloon.DestroyNumber);
        Assert.Equal("3", game.Main.Pops.text);
        // The health slider is expected to show the same value as DestroyNumber.
        Assert.Equal(8, game.Balloon.BalloonHealth.value);
    }

    [Fact]
    public void BalloonPopsGrowsTougherAndChangesLook()
    {
        var game = new Game(NewPrefsFile());
        var balloon = game.Balloon;

        // At the default damage of 1 per tap, ten taps are expected to pop the first balloon
        // exactly once and raise the next balloon's health to 15.
        game.Execute("click balloon 10");
        Assert.Equal(1, balloon.PopSound.Plays);
        Assert.True(balloon.PopParticleSystem.Plays > 0);
        Assert.Equal(15, balloon.DestroyNumberState);
        Assert.Equal(15, balloon.DestroyNumber);

        // Taps of 15, 20 and 25 match the next healths, so each command is expected to pop one
        // balloon. The look index stays 0 through the third pop and reaches 1 on the fourth.
        game.Execute("click balloon 15");
        game.Execute("click balloon 20");
        Assert.Equal(0, balloon.BallonNumber);
        game.Execute("click balloon 25");
        Assert.Equal(1, balloon.BallonNumber);
        game.Execute("click balloon 30");
        Assert.Equal("balloon-2", balloon.BallonButton.image.sprite.name);

        // These lines force the last look, index 21, and zero health. The next frame's Update is
        // expected to pop the balloon and wrap the index back to 0.
        balloon.BallonNumber = 21;
        balloon.NumberBalloons = 0;
        balloon.DestroyNumber = 0;
        PlayerLoop.Frame();
        Assert.Equal(0, balloon.BallonNumber);
        balloon.DestroyNumber = 0;
        PlayerLoop.Frame();
        Assert.Equal("balloon-1", balloon.BallonButton.image.sprite.name);
    }

    [Fact]
    public void EachSecondAddsPointsAndDamage()
    {
        var game = new Game(NewPrefsFile());
        game.Main.PopsPerSecCount = 5;
        game.Balloon.DestroyNumberPerSec = 2;
        // Reads the third per-second upgrade's PopsPerSec before waiting, so the later check sees
        // the change.
        float runningTotal = game.SecUpgrades[2].PopsPerSec;

        // Three seconds is 150 frames. The test expects 5 points for each of the three seconds,
        // giving 15, and 2 damage for each second.
        game.Execute("wait 3");

        Assert.Equal(15, game.Main.PopsCount);
        Assert.Equal(4, game.Balloon.DestroyNumber);
        Assert.Equal(runningTotal + 15, game.SecUpgrades[2].PopsPerSec);
    }

    [Fact]
    public void ClickUpgradeIsBoughtOnlyWhenPointsCoverCost()
    {
        var game = new Game(NewPrefsFile());
        var pin = game.ClickUpgrades[0];
        // The pin button lives on the click shop, which has to be open or the click is refused as
        // hidden.
        game.Execute("click click-shop");
        game.Main.PopsCount = 9;

        game.Execute("click pin");
        Assert.Equal(9, game.Main.PopsCount);
        Assert.Equal(0, pin.Count);

        game.Main.PopsCount = 30;
        // With 30 points, the first pin costs 10 (leaving 20) and the second costs 11 (leaving 9).
        // The cost becomes 12, and PopsPerClickCount goes to 1 + 2 × 2 = 5.
        game.Execute("click pin 2");
        Assert.Equal(9, game.Main.PopsCount);
        Assert.Equal(1 + 2 * pin.UpgradeNumber, game.Main.PopsPerClickCount);
        Assert.Equal(3, game.Balloon.DestroyNumberMuliplier);
        Assert.Equal(12, pin.Cost);
        Assert.Equal("Pin\nPPC: 2\nCost: 12\nCount: 2", pin.InfoLabel.text);

        game.Main.PopsCount = 100;
        // Dart costs 100, exactly the points held, and is expected to raise the tap damage by one
        // more, to 4.
        game.Execute("click dart");
        Assert.Equal(4, game.Balloon.DestroyNumberMuliplier);
    }

    [Fact]
    public void PerSecondUpgradeIsBoughtOnlyWhenPointsCoverCost()
    {
        var game = new Game(NewPrefsFile());
        var wind = game.SecUpgrades[1];
        game.Execute("click sec-shop");
        game.Main.PopsCount = 499;

        // Wind costs 500, so 499 points is one short and nothing is bought.
        game.Execute("click wind");
        Assert.Equal(0, wind.Count);

        // Exactly 500 points buys it and leaves 0. The cost is then expected to be 550 and
        // PopsPerSecCount 5.
        game.Main.PopsCount = 500;
        game.Execute("click wind");
        Assert.Equal(0, game.Main.PopsCount);
        Assert.Equal(5, game.Main.PopsPerSecCount);
        Assert.Equal(1, game.Balloon.DestroyNumberPerSec);
        Assert.Equal("Wind\nPPS: 5\nCost: 550\nCount: 1", wind.InfoLabel.text);

        game.Main.PopsCount = 50;
        // Bird costs 50, so exactly 50 points buys it, and the damage per second is expected to go
        // from 1 to 2.
        game.Execute("click bird");
        Assert.Equal(2, game.Balloon.DestroyNumberPerSec);
    }

    [Fact]
    public void ShopPanelsToggleAndHideEachOther()
    {
        var game = new Game(NewPrefsFile());
        game.Main.PopsCount = 100;

        // Both shops are expected to start closed, so pin is hidden and no purchase happens.
        game.Execute("click pin");
        Assert.Equal(0, game.ClickUpgrades[0].Count);

        game.Execute("click click-shop");
        Assert.True(game.ClickShop.activeSelf);
        game.Execute("click sec-shop");
        Assert.True(game.SecShop.activeSelf);
        Assert.False(game.ClickShop.activeSelf);
        // Clicking the button of the panel that is already open is expected to close it.
        game.Execute("click sec-shop");
        Assert.False(game.SecShop.activeSelf);
    }

    [Fact]
    public void ProgressIsRestoredOnTheNextStart()
    {
        var prefs = NewPrefsFile();
        var game = new Game(prefs);
        game.Main.PopsCount = 700;
        game.Balloon.BallonNumber = 3;
        game.Execute("click click-shop");
        game.Execute("click pin");
        game.Execute("click sec-shop");
        game.Execute("click wind");
        game.Execute("click balloon 4");
        // Quit writes the prefs file before returning false.
        Assert.False(game.Execute("quit"));

        // The second Game loads the same file, so every value checked below comes from what the
        // first Game saved.
        var again = new Game(prefs);
        Assert.Equal(game.Main.PopsCount, again.Main.PopsCount);
        Assert.Equal(game.Main.PopsPerClickCount, again.Main.PopsPerClickCount);
        Assert.Equal(game.Main.PopsPerSecCount, again.Main.PopsPerSecCount);
        Assert.Equal((1, 11f), (again.ClickUpgrades[0].Count, again.ClickUpgrades[0].Cost));
        Assert.Equal((1, 550f), (again.SecUpgrades[1].Count, again.SecUpgrades[1].Cost));
        // Four taps don't pop a balloon, so the health state is expected to still be 10.
        Assert.Equal((game.Balloon.DestroyNumber, 10), (again.Balloon.DestroyNumber, again.Balloon.DestroyNumberState));
        Assert.Equal((3, 2), (again.Balloon.BallonNumber, again.Balloon.DestroyNumberMuliplier));

        again.Execute("click click-shop");
        // A second pin after the restart is expected to cost 12, which shows that the restored
        // cost of 11 is what the price builds on.
        again.Execute("click pin");
        Assert.Equal(12, again.ClickUpgrades[0].Cost);
        File.Delete(prefs);
    }

    [Fact]
    public void AdvertEveryTenMinutes()
    {
        new Game(NewPrefsFile());
        int shown = Advertisement.Shown;

        // 599.98 s is 29999 frames at 50 frames per second, one frame short of 600 s (30000
        // frames). No advert is expected yet.
        PlayerLoop.Run(599.98);
        Assert.Equal(shown, Advertisement.Shown);
        // 0.02 s is exactly one frame, which reaches the ten-minute mark.
        PlayerLoop.Run(0.02);
        Assert.Equal(shown + 1, Advertisement.Shown);
        PlayerLoop.Run(600);
        Assert.Equal(shown + 2, Advertisement.Shown);
    }
}
