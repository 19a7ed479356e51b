// The game's levels as its scenes would hold them: only the objects, components, tags, layers and
// inspector values the scripts use. 0 intro, 1 menu, 2 game, 3 the loader scene.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
    /// <summary>
    /// Length in seconds of every simulated frame, used by Run here and by the hold and load steps
    /// in Program; one second of play is 50 frames.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// The highlight and idle colours handed to every CButtonManager below, and to the letter's
    /// hover and off colours.
    /// </summary>
    static readonly Color On = new Color(1f, 0.8f, 0f), Off = new Color(0.4f, 0.4f, 0.4f);

    /// <summary>
    /// Maps each scene index to the method that builds it, so it has to run before the first
    /// Host.Load, as Program.Main does. Scene 3 holds just a Loader object with LoadNextScene.
    /// </summary>
    public static void Register()
    {
        Host.Register(0, Intro);
        Host.Register(1, Menu);
        Host.Register(2, Game);
        Host.Register(3, () => Add<LoadNextScene>(Obj("Loader")));
    }

    /// <summary>Runs frames at the fixed step for about `seconds`.</summary>
    public static void Run(float seconds)
    {
        // The frame count is seconds divided by Step, rounded, with at least one frame. 0.5 s runs
        // 25 frames, while 0.005 s or any negative time still runs one, so the time played can
        // differ from the request by up to half a step.
        for (int i = System.Math.Max(1, (int)System.Math.Round(seconds / Step)); i > 0; i--) Host.Frame(Step);
    }

    /// <summary>
    /// Makes an object that is active, untagged and at the root unless told otherwise. The position
    /// is local, so for a child it is measured from the parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", Vector3 position = default, bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before the position so that the position given is taken relative to
        // the new parent.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = position;
        g.SetActive(active);
        return g;
    }

    // Adds a component with its inspector values, public or serialized private fields.
    static T Add<T>(GameObject g, params (string field, object value)[] inspector) where T : Component, new()
    {
        // The inspector values are written after the component is added, one by one in the order
        // given, through Set.
        var c = g.AddComponent<T>();
        foreach (var (field, value) in inspector) Set(c, field, value);
        return c;
    }

    static Text Label(string name, GameObject parent, string text) { var t = Add<Text>(Obj(name, parent)); t.text = text; return t; }

    /// <summary>
    /// Every body gets drag 1 and a plain Collider, so it also counts for raycasts. Callers may
    /// change the drag afterwards, as the player does.
    /// </summary>
    static Rigidbody Body(GameObject g) { var b = Add<Rigidbody>(g); b.drag = 1f; Add<Collider>(g); return b; }

    static CButtonBehaviour Button(string name, GameObject parent, CButtonManager manager, int action)
    {
        var b = Obj(name, parent);
        // The button gets a BG child with an Image and a Label child whose text is the button's
        // own name. Both are wired into its fields along with its manager and action number.
        return Add<CButtonBehaviour>(b, ("MyButtonAction", action), ("Manager_script", manager), ("ButtonBG_image", Add<Image>(Obj("BG", b))),
            ("ButtonText", Label("Label", b, name)));
    }

    static void Intro()
    {
        // The root carries the SceneToScene tag, which GameRules searches for when it changes
        // scene, and MakeHighScore sits on the same object.
        var root = Obj("SceneToScene", tag: "SceneToScene");
        var fader = Obj("Fader", root);
        // One opaque black material serves both as the fader's Renderer material and as
        // FaderMaterial, so a colour change through either is seen by both. ColorOff is the same
        // black, fully transparent.
        var material = new Material { color = new Color(0, 0, 0, 1) };
        Add<Renderer>(fader).material = material;
        Add<SceneToScene>(root, ("OneViewCamera_OBJ", Obj("OneViewCamera", root)), ("OculusRig_OBJ", Obj("OculusRig", root)),
            ("FaderOBJ", fader), ("FaderMaterial", material), ("ColorOff", new Color(0, 0, 0, 0)));
        Add<MakeHighScore>(root);
        Add<Intro_Logic>(Obj("Intro"));
        Add<DontDestroyOnLoad>(Obj("AudioController"));
    }

    static void Menu()
    {
        var menu = Obj("MainMenu");
        var manager = Add<CButtonManager>(menu, ("ColorOn", On), ("ColorOff", Off));
        // The high-score panel and the credits panel start hidden. The single Row is both a child
        // of the score panel and the object given as ScorePreobject.
        var scores = Obj("HighscorePanel", active: false);
        var row = Obj("Row", scores);
        Add<CustomScoreElement>(row, ("PlayerName", Label("Name", row, "")), ("PlayerScore", Label("Score", row, "")));
        Add<CustomGamejoltHighscore>(scores, ("ScorePreobject", row));
        var credits = Obj("CreditsPanel", active: false);
        Label("Thanks", credits, "MADE BY THE SMASH TEAM");
        // The play button is a 3D one.
        var play = Button("PlayButton", menu, manager, 4);
        var sparkles = Add<ParticleSystem>(Obj("Sparkles", play.gameObject));
        sparkles.emissionRate = 10f;
        play.DDD_bool = true;
        Set(play, "DDD_ParticleSystem", sparkles);
        Set(play, "DDDRoot_obj", Obj("Model3D", play.gameObject));
        // The play button (action 4) is first in ButtonScriptsArray, and the others follow with
        // actions 6, 7 and 5.
        var buttons = new[] { play, Button("ScoresButton", menu, manager, 6), Button("CreditsButton", menu, manager, 7), Button("LeaderboardButton", menu, manager, 5) };
        foreach (var b in buttons)
        {
            // Each menu button gets both panels, whatever its action.
            b.MainMenu_HighScoreOBJ = scores;
            b.MainMenu_CreditsOBJ = credits;
        }
        Set(manager, "ButtonScriptsArray", buttons);
        Add<Menu_TwitterFollowMe>(Obj("TwitterButton"));
    }

    static void Game()
    {
        // The round's end: its menu, and the name view it opens.
        var end = Obj("EndMenu", active: false);
        var endManager = Add<CButtonManager>(end, ("ColorOn", On), ("ColorOff", Off));
        // The name view starts hidden. Its Send button (action 11) carries the end menu to open
        // and the name view to hide, and the end menu's manager points back to the name view
        // through Game_GiveYourNameROOT.
        var names = Obj("NameView", active: false);
        var nameManager = Add<CButtonManager>(names, ("ColorOn", On), ("ColorOff", Off));
        var input = Add<InputField>(Obj("NameInput", names));
        input.textComponent = Label("Shown", input.gameObject, "PLAYER");
        var send = Button("SendButton", names, nameManager, 11);
        send.OpenThisView_OBJ = end;
        send.HideThisObject_OBJ = names;
        Set(nameManager, "ButtonScriptsArray", new[] { send });
        Set(nameManager, "PlayerNameInputField", input);
        var online = Button("OnlineButton", end, endManager, 1);
        // End-menu actions in array order: Submit 10, PlayAgain 2, Menu 3, Online 1.
        Set(endManager, "ButtonScriptsArray", new[] { Button("SubmitButton", end, endManager, 10), Button("PlayAgainButton", end, endManager, 2),
            Button("MenuButton", end, endManager, 3), online });
        Set(endManager, "Game_GiveYourNameROOT", names);
        // HighScoreRouter on the end menu is given the Online button's object as the one it may
        // hide.
        Add<HighScoreRouter>(end).HideThisIfNeeded = online.gameObject;

        // The round lasts 30 s, about 1500 frames at Step, after which GameRules shows the end
        // menu. The object carries the GameLogic tag.
        Add<GameRules>(Obj("GameLogic", tag: "GameLogic"), ("RoundTime", 30f), ("EndOfRoundMenu_OBJ", end));
        var bubble = Obj("ScoreBubble");
        var label = Label("BubbleLabel", bubble, "");
        label.fontSize = 60;
        Add<ScoreBubble>(bubble, ("ScoreColor", new Color(1f, 0.9f, 0.2f)), ("Score_Label", label));
        // The bubble built here is handed to Host.Prefab, and its ScoreBubble is the template
        // GameScore.IGotScore instantiates at each scored position.
        Host.Prefab(bubble);
        Add<GameScore>(Obj("GameScore"), ("ScoreBubble_Prefab", bubble.GetComponent<ScoreBubble>()));
        var particles = Obj("Particles");
        // Three particle systems, children of Particles, go into ParticleSystems_holder in the
        // order Sparks, Debris, Dust.
        Add<ParticleManager>(particles, ("ParticleSystems_holder", new[] { "Sparks", "Debris", "Dust" }.Select(n => Add<ParticleSystem>(Obj(n, particles))).ToArray()));

        // The player; the camera rides on PlayerFollower.
        var player = Obj("Player");
        var body = Body(player);
        // These override the drag of 1 that Body set, giving the player drag 5 and angular drag
        // 10.
        body.drag = 5f;
        body.angularDrag = 10f;
        Add<CharacterController>(player);
        var animator = Add<Animator>(player);
        // The PlayerHit bool starts a 0.5 s state whose enter and exit calls go to
        // PlayerSmashAnimBehaviour.
        animator.AddState("PlayerHit", 0.5f, new PlayerSmashAnimBehaviour());
        // The weapon sits one unit up and one forward of the player and is tagged Weapon. Its
        // force amount is 300 and its damage 1.
        var weapon = Obj("Weapon", player, "Weapon", new Vector3(0, 1, 1));
        Add<WeaponHitsSomething>(weapon, ("WeaponForceAmount", 300f), ("WeaponDamageAmount", 1));
        var dust = Add<ParticleSystem>(Obj("RunDust", player));
        dust.emissionRate = 20f;
        // The trail is left for the script to find on the weapon, and emits until the script turns it off.
        Add<MeleeWeaponTrail>(weapon, ("Emit", true));
        var smash = Add<PlayerSmashNAnimations>(player, ("PlayerRigidbody", body), ("PlayerAnimator", animator), ("RunParticles", dust),
            ("WeaponOBJ", weapon), ("WeaponCollieder", Add<CapsuleCollider>(weapon)));
        // The follower rides 2 up and 5 behind the player, and PlayerMovement gets it along with
        // the smash script and the body.
        var follower = Obj("PlayerFollower", player, "PlayerFollower", new Vector3(0, 2, -5));
        Add<PlayerMovement>(player, ("SmashScript", smash), ("PlayerRigidBody", body), ("PlayerFollower_OBJ", follower));
        // Two child colliders of radius 5 and 20, told apart by their tags tzClose and tzInlarge.
        Add<Collider>(Obj("CloseZone", player, "tzClose")).radius = 5f;
        Add<Collider>(Obj("LargeZone", player, "tzInlarge")).radius = 20f;
        // The head, 1.5 up, is given a mask holding layer 8 only (1 << 8 = 256), the layer
        // Letter_A gets below.
        Add<HeadRaycaster>(Obj("Head", player, position: new Vector3(0, 1.5f, 0)), ("IncludeThisLayer", (LayerMask)(1 << 8)));

        // The world.
        var crate = Obj("Crate", position: new Vector3(0, 0, 3));
        Body(crate);
        // The crate has 2 HP and is worth 500.
        Add<HP_DMG_SCORE_Component>(crate, ("HP", 2), ("MyScoreValue", 500));
        var human = Obj("Human", position: new Vector3(5, 0, 0));
        Add<Animator>(human);
        var ragdoll = Add<RagdollScript>(human);
        Add<HumanScript>(human, ("HumanModels", new[] { Obj("ModelA", human), Obj("ModelB", human) }));
        // Arm and leg are Human-tagged children with their own bodies, each pointing back to the
        // human's RagdollScript.
        foreach (var part in new[] { "HumanArm", "HumanLeg" })
        {
            var p = Obj(part, human, "Human");
            Body(p);
            Add<RagdollPartScript>(p).mainScript = ragdoll;
        }
        var rock = Obj("Rock", position: new Vector3(3, 0, -3));
        // The rock's scale is bounded by 0.5 and 2, and it is also turned at random.
        Add<RandomSizer_Custom>(rock, ("RandomRotate", true), ("MinScale", 0.5f), ("MaxScale", 2f));
        Body(rock);
        Add<RandomSizer_flower>(Obj("Flower", position: new Vector3(-3, 0, -3)));
        var bush = Obj("Bush", position: new Vector3(-3, 0, 3));
        Add<TreeRandomSizer>(bush);
        Body(bush);
        var face = Obj("SmileFace", position: new Vector3(-5, 1, 0));
        var eyes = new[] { Obj("EyeL", face), Obj("EyeR", face) };
        // Both eyes start at half scale.
        foreach (var e in eyes) e.transform.localScale = Vector3.one * 0.5f;
        Add<SmileFace>(face, ("Eyes", eyes), ("Mouth", Obj("Mouth", face)));
        Add<Collider>(face);
        var house = Obj("House", position: new Vector3(0, 0, 30));
        var optimizer = Obj("HouseOptimizer", house);
        Add<Optimizer>(optimizer);
        // The optimizer's collider reaches 10 units around the house, which stands 30 along z.
        Add<Collider>(optimizer).radius = 10f;
        var letter = Obj("Letter_A", position: new Vector3(0, 1.5f, 10));
        // Layer 8 is the one in the head's mask. At a height of 1.5, level with the head, and 10
        // along z, the letter has a collider radius of 1.
        letter.layer = 8;
        Add<Collider>(letter).radius = 1f;
        Add<RaycastLetter>(letter, ("MyLetter", "A"), ("Letter_text", Label("Glyph", letter, "A")), ("MyBackground_image", Add<Image>(Obj("Back", letter))),
            ("Color_blink", Color.white), ("Color_hover", On), ("Color_Off", Off));

        // The screen: touch stick and floating text.
        Add<Camera_TouchControl>(Obj("TouchControl"));
        var stick = Obj("Stick");
        // Centre and knob both start at screen point (100, 100), and the maximum distance is 100.
        Add<Joystick_TouchControl>(stick, ("JoystickCenter_OBJ", Obj("StickCenter", stick, position: new Vector3(100, 100, 0))),
            ("JoystickDrag_OBJ", Obj("StickKnob", stick, position: new Vector3(100, 100, 0))), ("JoystickMaxDistance", 100f));
        var text = Obj("FloatingText", position: new Vector3(0, 3, 0));
        Add<TextMesh>(text).text = "SMASH!";
        // The floating text's fade time is 3 s.
        Add<ScoreTextScript>(text, ("fadeTime", 3f));
    }

    /// <summary>
    /// Looks up an instance field of the component's own type, public or not, and writes the value.
    /// A name that isn't found gives a null FieldInfo and so a NullReferenceException, and a value
    /// of the wrong type makes SetValue throw ArgumentException. Private fields declared on a base
    /// class are not found.
    /// </summary>
    static void Set(object c, string field, object value) =>
        c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
}
