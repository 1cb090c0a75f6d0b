// The scenes that the engine would load from its scene files, built in code on the stand-in engine
// (stubs/): the persistent objects, the menu panel and the session. Each is built under an inactive
// root, wired, then activated, as a scene loads. Program.cs and the tests use them.
using LorreNix.Parameters;
using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static builders whose results stay reachable through the public fields below, so that Program.cs
/// and the tests can read and drive the built objects. BuildSession reads Head, Net and Rig, so
/// BuildPersistent must run before it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// BuildPersistent sets Rig, Head and Net, and they outlive the menu. Shrimp, Mine and Fish are
    /// the inactive templates that BuildSession makes.
    /// </summary>
    public static GameObject Rig, Head, Net, Shrimp, Mine, Fish;
    public static UIManagerMenu Menu;
    public static UIManagerScene Panel;
    public static Spawner Spawner;
    /// <summary>
    /// These are the HUD texts that Program.cs prints each second. Height first holds the menu's
    /// display, and BuildSession replaces it with the session's.
    /// </summary>
    public static Text Caught, Missed, Mistakes, Score, Timer, Height;
    public static TextMesh ScoreText;

    /// <summary>AppManager, and VarsHub with the head camera under its rig and the net as avatar.</summary>
    public static void BuildPersistent()
    {
        // Program.cs destroys only the menu root and never this one, so the camera, net and hub
        // carry on into the session.
        var root = Root("Persistent");
        Node("AppManager", root).AddComponent<AppManager>();
        Rig = Node("CameraRig", root);
        // The rig stays at the origin, unrotated and unscaled, so the head's local (0, 1.7, 0) is
        // also its world position until Program.cs moves it to the player's height.
        Head = Node("Camera", Rig, new Vector3(0f, 1.7f, 0f));
        Head.AddComponent<Camera>();
        Net = Node("Net", root, new Vector3(0f, 1.7f, 1.4f));
        var hub = Node("VarsHub", root).AddComponent<VarsHub>();
        SceneRunner.Set(hub, "camera", Head.transform);
        SceneRunner.Set(hub, "avatar", Net);
        // Activating the root after every component is added and wired wakes them all together.
        // While the root was inactive, AddComponent woke nothing, because nothing under it was
        // active in the hierarchy.
        root.SetActive(true);
    }

    public static GameObject BuildMenu()
    {
        var root = Root("Menu");
        var panel = Node("Panel", root);
        // Adding a RectTransform replaces the panel's plain Transform but keeps its parent. This
        // same RectTransform is registered with RefreshLayouts below.
        var layout = panel.AddComponent<RectTransform>();
        var menu = Menu = panel.AddComponent<UIManagerMenu>();
        // Each setting slider calls its UIManagerMenu handler on every change of value. So
        // SliderBlock.SetValue reaches the menu, while SetSliderValue does not.
        menu.Slider_distanceRight = Block<SliderBlock>(panel, "Slider_distanceRight", 0f, 50f, menu.SetDistanceRight);
        menu.Slider_distanceLeft = Block<SliderBlock>(panel, "Slider_distanceLeft", 0f, 50f, menu.SetDistanceLeft);
        menu.Slider_bowHeight = Block<SliderBlock>(panel, "Slider_bowHeight", -30f, 30f, menu.SetBowHeight);
        menu.Slider_Height = Block<SliderBlock>(panel, "Slider_Height", 0f, 2.5f, menu.SetHeight);
        menu.Slider_speed = Block<SliderBlock>(panel, "Slider_speed", 1f, 8f, menu.SetSpeed);
        menu.Slider_malusProbability = Block<SliderBlock>(panel, "Slider_malusProbability", 0f, 100f, menu.SetMalusProbability);
        menu.Slider_bonusSize = Block<SliderBlock>(panel, "Slider_bonusSize", 0f, 100f, menu.SetShrimpSize);
        menu.Slider_netSize = Block<SliderBlock>(panel, "Slider_netSize", 0f, 100f, menu.SetNetSize);
        // The duration slider's game object doubles as the menu's TimeSlider. The session panel
        // has no duration slider.
        menu.Slider_sessionDuration = Block<SliderBlock>(panel, "Slider_sessionDuration", 10f, 600f, menu.SetDuration);
        menu.Toggle_diagonal = Toggles(panel, "Toggle_diagonal");
        menu.Toggle_horizontal = Toggles(panel, "Toggle_horizontal");
        menu.Toggle_vertical = Toggles(panel, "Toggle_vertical");
        menu.Toggle_timer = Node("Toggle_timer", panel).AddComponent<Toggle>();
        menu.Input_height = Node("Input_height", panel).AddComponent<InputField>();
        menu.Text_disclaimer = Node("Text_disclaimer", panel);
        menu.TimeSlider = menu.Slider_sessionDuration.gameObject;
        // Two orb nodes, one below and one above, make up TogglesUI. The session panel gets its
        // own pair.
        menu.TogglesUI = new[] { Node("Orb_below", panel), Node("Orb_above", panel) };
        Height = Hud<HeightDisplay>(root, "HeightDisplay");
        Node("RefreshLayouts", root).AddComponent<RefreshLayouts>().layouts.Add(layout);
        root.SetActive(true);
        return root;
    }

    /// <summary>The session; the persistent net gets its parts here.</summary>
    public static GameObject BuildSession()
    {
        // Everything under this root waits to wake until the last line of the method. Only parts
        // added to the persistent Head and Net wake as they are added.
        var root = Root("Session");
        var camera = Head.GetComponent<Camera>();
        // Net sits under the already active persistent root, so each component added to it wakes
        // at once. The Renderer and AudioSource are therefore already on the net when Player
        // wakes, and Player's camera, audioFail and biteBits are assigned only after it has woken.
        Net.AddComponent<Renderer>();
        Net.AddComponent<AudioSource>();
        var player = Net.AddComponent<Player>();
        SceneRunner.Set(player, "camera", camera);
        player.audioFail = Node("AudioFail", Net);
        player.audioFail.AddComponent<AudioSource>();
        player.biteBits = Node("BiteBits", Net);

        // The templates go under an inactive holder so that they never wake themselves.
        // Instantiate gives each copy its template's own activeSelf and no parent, so the spawned
        // copies are live.
        var prefabs = Node("Prefabs", root);
        prefabs.SetActive(false);
        Shrimp = Node("Shrimp", prefabs);
        Shrimp.AddComponent<Bonus>();
        var animator = Shrimp.AddComponent<Animator>();
        // Setting a FadeDist trigger on the animator enters this state and runs a FadeAnimation.
        // Each spawned shrimp's animator runs its own copies of the behaviour.
        animator.states["FadeDist"] = new StateMachineBehaviour[] { new FadeAnimation() };
        // The float parameter is copied along with the animator into every spawned shrimp, so each
        // one starts with 0.5.
        animator.SetFloat("timeBeforeDisappear", 0.5f);
        var shrimp = Shrimp.AddComponent<BonusBehaviour>();
        SceneRunner.Set(shrimp, "animator", animator);
        // Instantiate remaps references into the template's hierarchy, such as this Body child, to
        // the copy's own parts.
        SceneRunner.Set(shrimp, "childGameObject", Node("Body", Shrimp).transform);
        Mine = Node("SeaMine", prefabs);
        Mine.AddComponent<Bonus>();
        Mine.AddComponent<Light>();
        Node("Mine", Mine).AddComponent<Renderer>();
        var particles = Node("Explosion", Mine).AddComponent<ParticleSystem>();
        // ShockwaveForce and SeaMine share the explosion's particles. Both references point into
        // the mine's own hierarchy, so the copies in a spawned mine point at that copy's
        // particles, not the template's.
        particles.gameObject.AddComponent<ShockwaveForce>().postShockFX = particles;
        Mine.AddComponent<SeaMine>().particules = new[] { particles };
        Fish = Node("Fish", prefabs);
        Fish.AddComponent<FishMove>();
        Fish.AddComponent<Rigidbody>();
        Fish.AddComponent<Collider>().radius = 0.2f;

        // DistanceSpawn is read when the session is built, after Program.cs has applied the menu
        // commands. It places the spawner that far along z.
        var spawnerNode = Node("Spawner", root, new Vector3(0f, 0f, AppManager.Instance.DistanceSpawn));
        Spawner = spawnerNode.AddComponent<Spawner>();
        SceneRunner.Set(Spawner, "camera", camera);
        // All four spawn points are created at the spawner's own origin.
        Spawner.spawnerTop = Node("SpawnerTop", spawnerNode);
        Spawner.spawnerBottom = Node("SpawnerBottom", spawnerNode);
        Spawner.spawnerRight = Node("SpawnerRight", spawnerNode);
        Spawner.spawnerLeft = Node("SpawnerLeft", spawnerNode);
        Spawner.bonus = Shrimp;
        Spawner.malus = Mine;
        // The AudioSource is added before AudioExplosion, on the same object.
        Node("AudioExplosion", root).AddComponent<AudioSource>().gameObject.AddComponent<AudioExplosion>();

        var panelNode = Node("Panel", root);
        var panel = Panel = panelNode.AddComponent<UIManagerScene>();
        panel.Slider_distanceRight = Block<SliderBlock>(panelNode, "Slider_distanceRight", 0f, 50f, panel.SetDistanceRight);
        panel.Slider_distanceLeft = Block<SliderBlock>(panelNode, "Slider_distanceLeft", 0f, 50f, panel.SetDistanceLeft);
        // The session's bow-height block is an OffsetSliderBlock, so Block gives it two fill
        // rectangles. The menu's bow-height block is a plain SliderBlock.
        panel.Slider_bowHeight = Block<OffsetSliderBlock>(panelNode, "Slider_bowHeight", -30f, 30f, panel.SetBowHeight);
        panel.Slider_speed = Block<SliderBlock>(panelNode, "Slider_speed", 1f, 8f, panel.SetSpeed);
        panel.Slider_malusProbability = Block<SliderBlock>(panelNode, "Slider_malusProbability", 0f, 100f, panel.SetMalusProbability);
        // The accuracy-margin slider drives SetShrimpSize, the same handler that the menu's
        // Slider_bonusSize drives.
        panel.Slider_accuracyMargin = Block<SliderBlock>(panelNode, "Slider_accuracyMargin", 0f, 100f, panel.SetShrimpSize);
        panel.Slider_netSize = Block<SliderBlock>(panelNode, "Slider_netSize", 0f, 100f, panel.SetNetSize);
        panel.Slider_Height = Block<SliderBlock>(panelNode, "Slider_Height", 0f, 2.5f, panel.SetHeight);
        panel.Toggle_diagonal = Toggles(panelNode, "Toggle_diagonal");
        panel.Toggle_horizontal = Toggles(panelNode, "Toggle_horizontal");
        panel.Toggle_vertical = Toggles(panelNode, "Toggle_vertical");
        panel.Input_height = Node("Input_height", panelNode).AddComponent<InputField>();
        panel.quitManager = Node("QuitManager", root).AddComponent<QuitManager>();
        panel.Text_disclaimer = Node("Text_disclaimer", panelNode);
        panel.Button_stop = Node("Button_stop", panelNode);
        panel.Button_stop.SetActive(false);
        panel.TogglesUI = new[] { Node("Orb_below", panelNode), Node("Orb_above", panelNode) };

        Caught = Hud<DisplayCaught>(root, "DisplayCaught");
        Missed = Hud<DisplayMissed>(root, "DisplayMissed");
        Mistakes = Hud<DisplayMistakes>(root, "DisplayMistakes");
        Score = Hud<DisplayScore>(root, "DisplayScore");
        Timer = Hud<DisplayTimer>(root, "DisplayTimer");
        // The session's height display takes over Height. Program.cs has already destroyed the
        // menu root, and the menu's text with it, before this line runs.
        Height = Hud<HeightDisplaySession>(root, "HeightDisplaySession");
        var scoreDisplay = Node("ScoreDisplay", root);
        ScoreText = scoreDisplay.AddComponent<TextMesh>();
        scoreDisplay.AddComponent<ScoreDisplay>();

        var fishSpawner = Node("FishSpawner", root).AddComponent<FishSpawner>();
        fishSpawner.fish = Fish;
        fishSpawner.fishGO = new[] { Node("FishPoint_left", root, new Vector3(-3f, 1.2f, 12f)), Node("FishPoint_right", root, new Vector3(3f, 2.2f, 12f)) };
        // The destroyer is a trigger sphere of radius 1.5 centred at z −2 at head height, so it
        // spans z −3.5 to −0.5. That lies behind the head at z 0 and the net at z 1.4.
        var destroyer = Node("Destroyer", root, new Vector3(0f, 1.7f, -2f)).AddComponent<Collider>();
        destroyer.isTrigger = true;
        destroyer.radius = 1.5f;
        destroyer.gameObject.AddComponent<Destroyer>();
        var resetView = Node("ResetView", root).AddComponent<ResetView>();
        // ResetView gets the persistent head and rig themselves, not copies.
        SceneRunner.Set(resetView, "steamCamera", Head.transform);
        SceneRunner.Set(resetView, "cameraRig", Rig.transform);
        // RenderDepth goes on the persistent head, which is already live, so it wakes here rather
        // than when the session root is activated.
        Head.AddComponent<RenderDepth>();
        Node("Underwater", root).AddComponent<Underwater>();
        Node("FixSteamVRResolutionScale", root).AddComponent<FixSteamVRResolutionScale>();
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// A new GameObject starts out active, so the root is switched off at once. Every node built
    /// under it then stays unwoken until the root is activated.
    /// </summary>
    static GameObject Root(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    static GameObject Node(string name, GameObject parent, Vector3 position = default)
    {
        var node = new GameObject(name);
        // With worldPositionStays false, the position given is local to the parent. Under a root
        // at the origin it is also the world position, as with the fish points at x ±3 and z 12.
        node.transform.SetParent(parent.transform, false);
        node.transform.localPosition = position;
        return node;
    }

    // A slider with a range that holds its setting, its handler as listener, and its block.
    static T Block<T>(GameObject panel, string name, float min, float max, UnityAction<float> handler) where T : SliderBlock
    {
        var node = Node(name, panel);
        var slider = node.AddComponent<Slider>();
        slider.maxValue = max;
        slider.minValue = min;
        // The range is set before the handler is added. From then on, the handler hears every
        // change to the slider's value.
        slider.onValueChanged.AddListener(handler);
        var block = node.AddComponent<T>();
        SceneRunner.Set(block, "slider", slider);
        // Only an OffsetSliderBlock gets the two fill rectangles, each as a child of its slider
        // node. They are in place before the block wakes, because the panel's root is still
        // inactive.
        if (block is OffsetSliderBlock offset)
        {
            offset.leftFill = Node("Fill_left", node).AddComponent<RectTransform>();
            offset.rightFill = Node("Fill_right", node).AddComponent<RectTransform>();
        }
        return block;
    }

    /// <summary>
    /// Each toggle group is made of two toggles, named with the suffixes _1 and _2.
    /// </summary>
    static Toggle[] Toggles(GameObject panel, string name) =>
        new[] { Node(name + "_1", panel).AddComponent<Toggle>(), Node(name + "_2", panel).AddComponent<Toggle>() };

    /// <summary>
    /// Hud returns the Text, which Program.cs reads, and not the display script T. The Text is
    /// added first, so it is already on the node when T is added.
    /// </summary>
    static Text Hud<T>(GameObject root, string name) where T : Component
    {
        var node = Node(name, root);
        var text = node.AddComponent<Text>();
        node.AddComponent<T>();
        return text;
    }
}
