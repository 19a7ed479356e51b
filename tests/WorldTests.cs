/*
 * Tests the level 2 world: the ragdoll, random props, the animated face, the zone-driven
 * optimizer, the head raycast, letter buttons, the touch stick and floating text. Triggers are
 * simulated with Host.Trigger and touches with Input.SetTouch, and each check reads component
 * state on named objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The world.
public class WorldTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so each test starts freshly in level 2.
    /// </summary>
    public WorldTests() => Enter(2);

    /// <summary>
    /// A kinematic Rigidbody is not moved by physics, so true means the part has not yet been
    /// handed to the ragdoll.
    /// </summary>
    static bool Kinematic(string part) => Get<Rigidbody>(part).isKinematic;

    [Fact]
    public void SpaceHandsTheRagdollToPhysics()
    {
        Assert.True(Kinematic("HumanArm") && Kinematic("HumanLeg"));
        Assert.True(Get<Animator>("Human").enabled);
        // Space clears isKinematic on both arm and leg and turns the Animator off.
        Hold(KeyCode.Space);
        Assert.False(Kinematic("HumanArm") || Kinematic("HumanLeg"));
        Assert.False(Get<Animator>("Human").enabled);
    }

    [Fact]
    public void OnlyASwingingWeaponHittingAPartReleasesTheRagdoll()
    {
        // The same hit is made twice. Before J it leaves the leg kinematic. After J it releases
        // the whole ragdoll and prints a score of 400.
        HitWith("HumanArm", 3.6f);
        Assert.True(Kinematic("HumanLeg"));
        Hold(KeyCode.J);
        HitWith("HumanArm", 3.6f);
        Assert.False(Kinematic("HumanLeg"));
        Assert.False(Get<Animator>("Human").enabled);
        Assert.Contains("HumanArm collided with Weapon, giving score 400", Printed.ToString());
    }

    [Fact]
    public void PropsAreTurnedAndSizedAtRandomAndOneHumanModelShows()
    {
        var rock = Find("Rock").transform;
        Assert.InRange(rock.localScale.x, 0.5f, 2f);
        Assert.NotEqual(0f, rock.eulerAngles.z);
        Assert.True(Get<Rigidbody>("Rock").IsSleeping());
        Assert.InRange(Find("Flower").transform.localScale.x, 1f, 2f);
        Assert.InRange(Find("Bush").transform.localScale.x, 1f, 1.5f);
        Assert.True(Get<Rigidbody>("Bush").IsSleeping());
        // XOR: exactly one of the two human models is active.
        Assert.True(Find("ModelA").activeSelf ^ Find("ModelB").activeSelf);
    }

    [Fact]
    public void TheFaceBlinksFrownsAndGaspsOnceWhenTheZoneComesClose()
    {
        // Samples the eye's y scale every 0.02 s for 200 steps (4 s) and keeps the minimum, which
        // a blink should bring into 0.19 to 0.3.
        float lowest = 1f;
        for (int i = 0; i < 200; i++)
        {
            Run(0.02f);
            lowest = System.Math.Min(lowest, Find("EyeL").transform.localScale.y);
        }
        Assert.InRange(lowest, 0.19f, 0.3f);
        // Entering CloseZone flips the mouth to -1 within 1 s, and leaving brings it back to 1
        // within 0.6 s. A second entry does not replay the gasp, so it is counted once.
        Host.Trigger(Find("SmileFace"), Find("CloseZone"), true);
        Run(1f);
        Assert.Equal(-1f, Find("Mouth").transform.localScale.y, 2);
        Host.Trigger(Find("SmileFace"), Find("CloseZone"), false);
        Run(0.6f);
        Assert.Equal(1f, Find("Mouth").transform.localScale.y, 2);
        Host.Trigger(Find("SmileFace"), Find("CloseZone"), true);
        Assert.Equal(1, Count("smile_gasp"));
    }

    [Fact]
    public void TheOptimizerShowsItsObjectOnlyWhileTheLargeZoneIsInside()
    {
        Assert.False(Find("House").activeSelf);
        // CloseZone alone does not show the House; only LargeZone shows it, and leaving LargeZone
        // hides it again.
        Host.Trigger(Find("HouseOptimizer"), Find("CloseZone"), true);
        Assert.False(Find("House").activeSelf);
        Host.Trigger(Find("HouseOptimizer"), Find("LargeZone"), true);
        Assert.True(Find("House").activeSelf);
        Host.Trigger(Find("HouseOptimizer"), Find("LargeZone"), false);
        Assert.False(Find("House").activeSelf);
    }

    [Fact]
    public void TheHeadReportsWhatItLooksAtOrNothing()
    {
        Assert.Same(Find("Letter_A"), Get<HeadRaycaster>("Head").IAmWatching_ThisOBJ);
        // Disabling the watched letter clears IAmWatching_ThisOBJ after one 0.02 s step.
        Find("Letter_A").SetActive(false);
        Run(0.02f);
        Assert.Null(Get<HeadRaycaster>("Head").IAmWatching_ThisOBJ);
    }

    [Fact]
    public void ALetterShowsHoverColoursAndPunchesOnlyWhenNotPunching()
    {
        var letter = Find("Letter_A");
        letter.SendMessage("Raycast_HoverON");
        Assert.Equal(new Color(1f, 0.8f, 0f), Get<Image>("Back").color);
        letter.SendMessage("Raycast_HoverOFF");
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), Get<Image>("Back").color);
        // The first Activate starts a punch that changes the scale. The second, sent mid-punch,
        // should be ignored, so by 0.12 s no tween remains and the scale is back to 1.
        letter.SendMessage("Raycast_Activate");
        Run(0.04f);
        Assert.NotEqual(1f, letter.transform.localScale.x);
        letter.SendMessage("Raycast_Activate");
        Run(0.08f);
        Assert.False(LeanTween.isTweening(letter));
        Assert.Equal(1f, letter.transform.localScale.x, 3);
    }

    [Fact]
    public void TheStickFollowsItsOwnFingerWithinTheRadius()
    {
        var stick = Get<Joystick_TouchControl>("Stick");
        // The knob rests at (100, 100) with a 100 px radius. A touch at (160, 100) gives 60 / 100
        // = 0.6. A touch at (400, 100) clamps the knob to (200, 100), giving 1. Finger 1's press
        // and release do not disturb finger 0.
        Input.SetTouch(0, new Vector2(160, 100));
        stick.OnPress_IE(0);
        Run(0.04f);
        Assert.Equal(0.6f, stick.value_horizontal, 3);
        Input.SetTouch(1, new Vector2(100, 300));
        stick.OnPress_IE(1);
        stick.OnRelease_IE(1);
        Input.SetTouch(0, new Vector2(400, 100));
        Run(0.04f);
        Assert.Equal(1f, stick.value_horizontal, 3);
        Assert.Equal(0f, stick.value_vertical, 3);
        Assert.Equal(new Vector3(200, 100, 0), Find("StickKnob").transform.position);
        stick.OnRelease_IE(0);
        Assert.Equal(new Vector3(100, 100, 0), Find("StickKnob").transform.position);
        Assert.Equal(0f, stick.value_horizontal);
    }

    [Fact]
    public void FloatingTextRisesFadesAndGoes()
    {
        // After 1.5 s the text has risen above y 4 at about half alpha, and by 3.1 s it has been
        // destroyed.
        Run(1.5f);
        Assert.True(Find("FloatingText").transform.position.y > 4f);
        Assert.Equal(0.5f, Get<TextMesh>("FloatingText").color.a, 1);
        Run(1.6f);
        Assert.Null(Find("FloatingText"));
    }
}
