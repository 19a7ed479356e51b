/*
 * Drives level 2 through held keys, direct collisions, clicks and run time, then checks player
 * movement, the weapon swing, scoring and hit effects, the end of the round and score submission.
 * Each test enters the level through the shared base and reads state back by object name, through
 * the static score and control flags, and through the printed audio lines. Score tables are read
 * back with Scores.Get, and platform and signed-in user are set before entering to choose the web
 * paths.
 */
using System.Linq;
using GameJolt.API;
using GameJolt.API.Objects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The round, scores and Game Jolt.
public class RoundTests : GameTest
{
    /// <summary>
    /// Looked up again on each use, because Enter loads the level anew and leaves older references
    /// pointing at destroyed objects.
    /// </summary>
    static Rigidbody Player => Get<Rigidbody>("Player");
    /// <summary>
    /// Counts as on only when the collider is enabled and the trail is emitting, so a swing that
    /// turns off either part reads as off.
    /// </summary>
    static bool WeaponOn => Get<CapsuleCollider>("Weapon").enabled && Get<MeleeWeaponTrail>("Weapon").Emit;

    /// <summary>
    /// Relies on the callback being run before Get returns; if it is not, found stays null and the
    /// assertions on the table fail.
    /// </summary>
    static Score[] Table(int id)
    {
        Score[] found = null;
        Scores.Get(s => found = s, id, 11, false);
        return found;
    }

    [Fact]
    public void InputPushesAndTurnsThePlayerAndTheDustAndAnimatorFollow()
    {
        Enter(2);
        Hold(KeyCode.D, 1f);
        // Kept to compare against the second run below, which uses smaller frames.
        float reached = Player.transform.position.x;
        Assert.True(Player.transform.position.x > 3f);
        Assert.True(Player.transform.forward.x > 0.8f);
        Assert.Equal(20f, Get<ParticleSystem>("RunDust").emissionRate);
        Assert.True(Get<Animator>("Player").GetFloat("PlayerVelocity") > 1f);
        Run(2f);
        // Two seconds with no key is long enough for the dust to stop emitting.
        Assert.Equal(0f, Get<ParticleSystem>("RunDust").emissionRate);

        // At twice the frame rate the push stays the same.
        Enter(2);
        Input.SetKey(KeyCode.D, true);
        // One hundred frames of 0.01 seconds add up to the same one second as the Hold above, and
        // the end position must land within 0.3 of it.
        for (int frame = 0; frame < 100; frame++) Host.Frame(0.01f);
        Input.SetKey(KeyCode.D, false);
        Run(0.02f);
        Assert.InRange(Player.transform.position.x, reached - 0.3f, reached + 0.3f);
    }

    [Fact]
    public void NoInputMovesThePlayerAfterTheRound()
    {
        Enter(2);
        // Thirty seconds runs the round past its end, so the held key afterwards must not move the
        // player from the origin.
        Run(30f);
        Hold(KeyCode.D, 0.5f);
        Assert.Equal(Vector3.zero, Player.transform.position);
    }

    [Fact]
    public void SmashSwingsTheWeaponOnceThenTurnsItOff()
    {
        Enter(2);
        Assert.False(Get<MeleeWeaponTrail>("Weapon").Emit);
        Hold(KeyCode.J);
        Assert.True(WeaponOn);
        Assert.Contains("[audio] play WPN_woosh", Printed.ToString());
        // About 0.64 seconds after the key first goes down, a single swing is over.
        Run(0.6f);
        Assert.False(WeaponOn);
        Assert.False(PlayerSmashNAnimations.PlayerIsHitting_bool);
    }

    [Fact]
    public void SmashingDuringASwingKeepsTheWeaponGoing()
    {
        Enter(2);
        Hold(KeyCode.J);
        // The second press comes about 0.34 seconds into the first swing, and the check after it
        // falls about 0.68 seconds after the first press, later than the point where a single
        // swing is already off.
        Run(0.3f);
        Hold(KeyCode.J);
        Run(0.3f);
        Assert.True(WeaponOn);
        Assert.Equal(2, Count("WPN_woosh"));
        Run(0.6f);
        Assert.False(WeaponOn);
    }

    [Fact]
    public void HittingSlowsMovementToThirtyPercent()
    {
        Enter(2);
        Hold(KeyCode.J);
        Input.SetKey(KeyCode.D, true);
        Run(0.2f);
        float hitting = Player.velocity.magnitude;
        Input.SetKey(KeyCode.D, false);
        // Three seconds with no key lets the swing end and the player slow down before the speed
        // without hitting is measured.
        Run(3f);
        Input.SetKey(KeyCode.D, true);
        Run(0.2f);
        // Compared to two decimal places: with hitting speed 0.9 and free speed 3, the ratio is
        // 0.3.
        Assert.Equal(0.3f, hitting / Player.velocity.magnitude, 2);
    }

    [Fact]
    public void TheTornadoSpinsTenSecondsWithTheMusicMuted()
    {
        Enter(2);
        // Sent straight to the player, so no key is needed to start it.
        Find("Player").SendMessage("StartTornado");
        Run(0.1f);
        Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
        Assert.Contains("[audio] play TornadoSound", Printed.ToString());
        Assert.True(WeaponOn);
        Run(10f);
        Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
        Assert.Contains("[audio] stop TornadoSound", Printed.ToString());
    }

    [Fact]
    public void ASwingingHitScoresPushesDamagesAndPopsABubble()
    {
        Enter(2);
        Hold(KeyCode.J);
        // Impact speed 1 by default. The crate starts at HP 2, as the test without a swing shows.
        HitWith("Crate");
        Run(0.02f);
        Assert.Equal(100, GameScore.PlayerScore);
        Assert.Equal("100", Get<ScoreBubble>("ScoreBubble").GetComponentsInChildren<Text>()[0].text);
        Assert.Equal(new Vector3(0, 0.5f, 2), Find("ScoreBubble").transform.position);
        Assert.Equal(1, Get<ParticleSystem>("Sparks").particleCount);
        Assert.True(Get<Rigidbody>("Crate").velocity.z > 1f);
        Assert.Equal(1, Get<HP_DMG_SCORE_Component>("Crate").HP);
        Run(1f);
        Assert.Null(Find("ScoreBubble"));
    }

    [Fact]
    public void AHitIsIgnoredWhileInvincibleAndTheLastOneDestroysWithItsScore()
    {
        Enter(2);
        Hold(KeyCode.J);
        // The second hit comes at once and is ignored, so the score stays at 100.
        HitWith("Crate");
        HitWith("Crate");
        Assert.Equal(100, GameScore.PlayerScore);
        Run(0.5f);
        Hold(KeyCode.J);
        HitWith("Crate");
        Run(0.02f);
        Assert.Null(Find("Crate"));
        // 700 minus the first 100 means the destroying hit scored 600.
        Assert.Equal(700, GameScore.PlayerScore);
        Assert.Equal(30, Get<ParticleSystem>("Debris").particleCount);
        Assert.Contains("[audio] play Destroyed", Printed.ToString());
    }

    [Fact]
    public void NoHitCountsWhenNotSwinging()
    {
        Enter(2);
        HitWith("Crate");
        Run(0.02f);
        Assert.Equal(0, GameScore.PlayerScore);
        Assert.Equal(2, Get<HP_DMG_SCORE_Component>("Crate").HP);
        Assert.DoesNotContain("WeaponHit", Printed.ToString());
    }

    [Fact]
    public void AHumanIsPushedTwiceAsHard()
    {
        Enter(2);
        Hold(KeyCode.J);
        HitWith("Crate");
        // Both hits use the same default speed, so the velocities can be compared directly.
        HitWith("HumanArm");
        Run(0.02f);
        Assert.Equal(2f, Get<Rigidbody>("HumanArm").velocity.magnitude / Get<Rigidbody>("Crate").velocity.magnitude, 2);
    }

    [Fact]
    public void TheRoundEndsIntoItsMenuAndPlayAgainStartsFromZero()
    {
        Enter(2);
        // The round is still running at 29.9 seconds and has ended 0.2 seconds later.
        Run(29.9f);
        Assert.True(PlayerMovement.ControlsAvailable_bool);
        Assert.False(Find("EndMenu").activeSelf);
        // Set just before the end so that the menu has a score to show.
        GameScore.PlayerScore = 300;
        Run(0.2f);
        Assert.False(PlayerMovement.ControlsAvailable_bool);
        Assert.True(Find("EndMenu").activeSelf);
        Click("PlayAgainButton");
        // 1.6 seconds is enough for the button's level change to happen.
        Run(1.6f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(0, GameScore.PlayerScore);
        Run(30f);
        Click("MenuButton");
        Run(1.6f);
        Assert.Equal(1, Application.loadedLevel);
    }

    void EndRoundWithScore(int score)
    {
        Enter(2);
        GameScore.PlayerScore = score;
        Run(30f);
    }

    void SubmitName(string typed)
    {
        Click("SubmitButton");
        Assert.True(Find("NameView").activeSelf);
        Assert.False(Find("EndMenu").activeSelf);
        // Two frames pass before typing, so the name view's scripts have started.
        Run(0.04f);
        Get<InputField>("NameInput").text = typed;
        Click("SendButton");
    }

    [Fact]
    public void TheTypedNameIsSubmittedAndListedInTheMenu()
    {
        EndRoundWithScore(250);
        SubmitName("JOE");
        Assert.Equal("JOE 250", string.Join(",", Table(0).Select(s => s.PlayerName + " " + s.Value)));
        Assert.Contains("[audio] play MatchEndJingle", Printed.ToString());
        Assert.False(Find("NameView").activeSelf);
        Assert.True(Find("EndMenu").activeSelf);
        Click("MenuButton");
        Run(1.6f);
        Click("ScoresButton");
        Run(0.02f);
        Assert.Equal("1. JOE", Find("Row").transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void AnEmptyNameFallsBackToTheShownText()
    {
        EndRoundWithScore(250);
        // An empty typed name still submits, using the field's shown text instead.
        SubmitName("");
        Assert.Equal("PLAYER", Assert.Single(Table(0)).PlayerName);
    }

    [Fact]
    public void AScoreOfZeroSubmitsNothing()
    {
        // With no points, no row is written and the end menu stays up.
        EndRoundWithScore(0);
        SubmitName("JOE");
        Assert.Empty(Table(0));
        Assert.True(Find("EndMenu").activeSelf);
    }

    [Fact]
    public void OnTheWebDeviceTheRouterHidesItsObjectAndSendsASignedInScore()
    {
        Application.platform = RuntimePlatform.WebGLPlayer;
        Manager.Instance.CurrentUser = new User { Name = "ALICE" };
        // No button is clicked; the score reaches table 0 at the end of the round on its own.
        EndRoundWithScore(400);
        Assert.False(Find("OnlineButton").activeSelf);
        Assert.Equal(400, Assert.Single(Table(0)).Value);
    }

    [Fact]
    public void AnOnlineButtonInAWebPlayerSendsAtOnceAndBecomesALeaderboardButton()
    {
        Application.platform = RuntimePlatform.WebGLPlayer;
        Manager.Instance.CurrentUser = new User { Name = "ALICE" };
        Enter(2);
        SceneToScene.WhatDeviceIsThis = 1; // the PC device: the router stays out of the way
        GameScore.PlayerScore = 400;
        Run(30f);
        // This path sends to table 83609 under the signed-in user's name, not to table 0.
        Assert.Equal("ALICE", Assert.Single(Table(83609)).PlayerName);
        Assert.Equal(5, Get<CButtonBehaviour>("OnlineButton").MyButtonAction);
        Assert.Equal("Highscore", Find("OnlineButton").transform.GetChild(1).GetComponent<Text>().text);
    }

    [Fact]
    public void NobodySignedInSendsNothing()
    {
        Application.platform = RuntimePlatform.WebGLPlayer;
        // Web player but no CurrentUser: the round's end leaves table 0 empty.
        EndRoundWithScore(400);
        Assert.Empty(Table(0));
    }
}
