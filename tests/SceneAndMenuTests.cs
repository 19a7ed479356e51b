/*
 * Tests scene flow and the menus by driving the game through the GameTest helpers and asserting on
 * what results. Each test advances time with Run, presses keys with Hold, clicks buttons or sends
 * messages to named objects. It then checks active flags, colours, scales, Application.loadedLevel
 * and the text gathered in Printed. The tests cover the intro fade into the menu, the SceneToScene
 * object that survives level changes, button focus movement, the panel buttons, menu locking, the
 * high score list and the Twitter button.
 */
using GameJolt.API;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene flow and menus.
public class SceneAndMenuTests : GameTest
{
    /// <summary>
    /// Alpha of the Fader material colour, compared to two decimal places in the fade checks.
    /// </summary>
    static Color FaderColor => Get<Renderer>("Fader").material.color;

    [Fact]
    public void IntroFadesInAndAfterASecondGoesToTheMenu()
    {
        Run(1f);
        Assert.True(Find("OneViewCamera").activeSelf);
        Assert.False(Find("OculusRig").activeSelf);
        Assert.Contains("[audio] music MainMusic", Printed.ToString());
        Assert.Equal(0f, FaderColor.a, 2);
        // By 2.2 s the fader is opaque while level 0 is still loaded, and level 1 only shows by
        // 2.6 s, so the level change is expected to come after the fade-out.
        Run(1.2f);
        Assert.Equal(1f, FaderColor.a, 2);
        Assert.Equal(0, Application.loadedLevel);
        Run(0.4f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("Player is now in Menu", Printed.ToString());
        Run(1f);
        Assert.Equal(0f, FaderColor.a, 2);
    }

    [Fact]
    public void TheSceneObjectRidesWithThePlayerInTheGameAndIsKeptWhenLeaving()
    {
        // The reference is taken before entering level 2 so the same object can be followed across
        // reloads; the later != null uses Unity's overloaded comparison, which is false for a
        // destroyed object.
        var sceneObject = Find("SceneToScene");
        Enter(2);
        Assert.Same(Find("PlayerFollower").transform, sceneObject.transform.parent);
        sceneObject.GetComponent<SceneToScene>().GotoNewScene(1);
        Run(1.6f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(sceneObject != null);
        Assert.Null(sceneObject.transform.parent);
        Assert.NotNull(Find("AudioController"));
        // A direct load of level 3 from the menu is expected to leave level 1 loaded after 0.04 s.
        Application.LoadLevel(3);
        Run(0.04f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ASceneObjectWakingAfterTheFirstSecondRemovesItself()
    {
        var first = Find("SceneToScene");
        // The reload comes after the first second, so the new SceneToScene woken by level 0 should
        // remove itself; Single checks that only the first instance is left.
        Run(1.2f);
        Application.LoadLevel(0);
        Run(0.04f);
        Assert.True(first != null);
        Assert.Single(Object.FindObjectsOfType<SceneToScene>());
    }

    [Fact]
    public void MovingRightAndLeftShiftsFocusOneButtonAndWraps()
    {
        Enter(1);
        var model = Find("Model3D").transform;
        Assert.True(model.eulerAngles.y > 0f);
        Assert.Equal(10f, Get<ParticleSystem>("Sparkles").emissionRate);
        // One press of D moves focus to ScoresButton. Its child gets scale 1 and colour (1, 0.8,
        // 0), and the PlayButton child drops to 0.9. Once Play loses focus, the model's scale goes
        // to zero and the sparkles are hidden.
        Hold(KeyCode.D, 0.1f);
        var scores = Find("ScoresButton").transform.GetChild(0);
        Assert.True(Get<CButtonBehaviour>("ScoresButton").Focused_bool);
        Assert.Equal(Vector3.one, scores.localScale);
        Assert.Equal(new Color(1f, 0.8f, 0f), scores.GetComponent<Image>().color);
        Assert.Equal(0.9f, Find("PlayButton").transform.GetChild(0).localScale.x, 3);
        Assert.Equal(Vector3.zero, model.localScale);
        Assert.False(Find("Sparkles").activeSelf);
        // From ScoresButton, two presses of A reach LeaderboardButton; the test name treats the
        // second press as wrapping past the end of the row.
        Hold(KeyCode.A);
        Hold(KeyCode.A);
        Assert.True(Get<CButtonBehaviour>("LeaderboardButton").Focused_bool);
        // A hover message moves focus straight to the button and clears it from the one focused
        // before.
        Find("CreditsButton").SendMessage("FocusOnMe_hover");
        Assert.True(Get<CButtonBehaviour>("CreditsButton").Focused_bool);
        Assert.False(Get<CButtonBehaviour>("LeaderboardButton").Focused_bool);
    }

    [Fact]
    public void FocusSkipsAHiddenButtonBothWays()
    {
        Enter(2);
        // After 30 s OnlineButton is expected to be inactive, and A and D then step between
        // MenuButton and SubmitButton without stopping on it.
        Run(30f);
        Assert.False(Find("OnlineButton").activeSelf);
        Hold(KeyCode.A);
        Assert.True(Get<CButtonBehaviour>("MenuButton").Focused_bool);
        Hold(KeyCode.D);
        Assert.True(Get<CButtonBehaviour>("SubmitButton").Focused_bool);
    }

    [Fact]
    public void MainMenuButtonsShowPanelsOpenTheLeaderboardAndStartTheGame()
    {
        Enter(1);
        Click("ScoresButton");
        Assert.True(Find("HighscorePanel").activeSelf);
        Assert.False(Find("CreditsPanel").activeSelf);
        Click("CreditsButton");
        Assert.False(Find("HighscorePanel").activeSelf);
        Assert.True(Find("CreditsPanel").activeSelf);
        Click("LeaderboardButton");
        Assert.Contains("[game jolt] leaderboard 0", Printed.ToString());
        Find("PlayButton").SendMessage("FocusOnMe_hover");
        // J on the focused PlayButton should load level 2 within 1.6 s.
        Hold(KeyCode.J);
        Run(1.6f);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void ALockedMenuOrAHiddenButtonDoesNothing()
    {
        Enter(1);
        // While ButtonLock is set a click opens no panel; later, Selected on an inactive button
        // has no effect either.
        Get<CButtonManager>("MainMenu").ButtonLock = true;
        Click("ScoresButton");
        Assert.False(Find("HighscorePanel").activeSelf);
        Get<CButtonManager>("MainMenu").ButtonLock = false;
        Find("CreditsButton").SetActive(false);
        Get<CButtonBehaviour>("CreditsButton").Selected();
        Assert.False(Find("CreditsPanel").activeSelf);
    }

    /// <summary>
    /// Texts of a score row's first two children, which the assertions read as the ranked name and
    /// the score.
    /// </summary>
    static string[] Row(CustomScoreElement row) =>
        new[] { row.transform.GetChild(0).GetComponent<Text>().text, row.transform.GetChild(1).GetComponent<Text>().text };

    [Fact]
    public void TheHighScoreListShowsTheElevenBestFirst()
    {
        // Twelve scores from 100 to 1200 go into table 0. Only the eleven best are shown, highest
        // first: row 0 is "1. P12" with 1200, row 10 is "11. P2" with 200, and P1 with 100 is
        // dropped. Row 0 is the existing "Row" object, and the added rows are parented to
        // HighscorePanel.
        for (int i = 1; i <= 12; i++) Scores.Add(i * 100, "P" + i, 0);
        Enter(1);
        Click("ScoresButton");
        Run(0.02f);
        var rows = Get<CustomGamejoltHighscore>("HighscorePanel").AllScoreElements;
        Assert.Equal(11, rows.Length);
        Assert.Same(Get<CustomScoreElement>("Row"), rows[0]);
        Assert.Equal(new[] { "1. P12", "1200" }, Row(rows[0]));
        Assert.Equal(new[] { "11. P2", "200" }, Row(rows[10]));
        Assert.Same(Find("HighscorePanel").transform, rows[10].transform.parent);
    }

    [Fact]
    public void AnEmptyTableShowsNoScoresFound()
    {
        Enter(1);
        Click("ScoresButton");
        Run(0.02f);
        var rows = Get<CustomGamejoltHighscore>("HighscorePanel").AllScoreElements;
        // With no scores, exactly one placeholder row is shown, with score "0".
        Assert.Equal(new[] { "NO SCORES FOUND", "0" }, Row(Assert.Single(rows)));
    }

    [Fact]
    public void TheTwitterButtonHandsTheOpenWindowScriptToThePage()
    {
        Enter(1);
        // The button is expected to print a window.open script for the web page rather than open
        // anything itself.
        Find("TwitterButton").SendMessage("GoToMyTwitter");
        Assert.Contains("[web page] window.open('https://twitter.com/", Printed.ToString());
    }
}
