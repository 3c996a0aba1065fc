// The example's part of Unity: builds in code the objects that Unity would load from the scenes
// and the clock_box prefab, which are not written as files. Art and sounds are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

    public static readonly string[] Names = { "free_form", "main", "home" };

    // In FreeFormGameController's documented order: green, blue, orange, purple, red
    static readonly string[] Colours = { "green", "blue", "orange", "purple", "red" };

    // Clears the scene and builds the named one; false for an unknown name
    public static bool Load(string name) {
        // Clear runs before the name is checked, so even an unknown name leaves the scene empty
        // and the asset table and log wiped.
        Host.Clear();
        if (name == "free_form") FreeForm();
        else if (name == "main") Level();
        else if (name == "home") Home();
        // The result is checked against Names, so a name added to Names also needs its own branch
        // above, or Load reports true and builds nothing.
        return Names.Contains(name);
    }

    /// <summary>
    /// The child is parented through its transform, so it moves and turns with its parent, is
    /// destroyed with it, and is taken out of the scene with it by Host.AddAsset.
    /// </summary>
    static GameObject Child(string name, GameObject parent) {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Without a parent the label is a top-level object; the free-form score labels are made this
    /// way, so they stay active while the game-over panel is hidden.
    /// </summary>
    static Text Label(string name, GameObject parent = null) {
        return (parent == null ? new GameObject(name) : Child(name, parent)).AddComponent<Text>();
    }

    /// <summary>
    /// Only a name is set; the name is all that tells one placeholder material from another.
    /// </summary>
    static Material Material(string name) { return new Material { name = name }; }

    /// <summary>
    /// Gives a fresh array in Colours order on each call: index 0 is box_green and 4 is box_red.
    /// MainGameController.Start maps these indexes to ColorCode in the same order.
    /// </summary>
    static Material[] BoxMaterials() {
        return Colours.Select(c => Material("box_" + c)).ToArray();
    }

    // A box with ClockController; its needle turns with NeedleEdge at the tip, its ring turns around it
    public static void ClockBoxPrefab() {
        // The box is built in the scene like any object and then given to Host.AddAsset, which
        // removes the whole tree from the scene, so only clones made by Instantiate run.
        GameObject box = new GameObject("clock_box");
        box.AddComponent<MeshRenderer>();
        box.AddComponent<BoxCollider>();
        ClockController clock = box.AddComponent<ClockController>();
        clock.Needle = Child("Needle", box);
        clock.Needle.AddComponent<ObjectRotation>();
        clock.NeedleEdge = Child("NeedleEdge", clock.Needle);
        // NeedleEdge sits 0.4 up in Needle's local space, so it sweeps a circle of radius 0.4 as
        // Needle rotates.
        clock.NeedleEdge.transform.localPosition = new Vector3(0f, 0.4f, 0f);
        clock.Ring = Child("Ring", box);
        clock.Ring.AddComponent<ObjectRotation>();
        clock.Ring.AddComponent<MeshRenderer>();
        clock.ClockNeedle = Child("ClockNeedle", box);
        clock.ClockNeedle.AddComponent<SpriteRenderer>();
        clock.ActiveRingMaterial = Material("ring_active");
        clock.BlockActiveMaterial = Material("box_active");
        clock.ActiveNeedleSprite = new Sprite { name = "needle_active" };
        clock.InactiveNeedleSprite = new Sprite { name = "needle_inactive" };
        // Registration has to come after all children are attached, because AddAsset walks the
        // tree as it stands and takes each object out of the scene list and the start queue.
        Host.AddAsset("clock_box", box);
        // Registers five ring materials, one per colour, under paths such as
        // Materials/Rings/ring_green.
        foreach (string colour in Colours)
            Host.AddAsset("Materials/Rings/ring_" + colour, Material("ring_" + colour));
    }

    // What both game scenes hold: the controller, sounds, buttons, the hidden popup and four walls
    static GameObject Frame(bool isFreeForm, out GameObject gameOverPanel) {
        // The prefab is rebuilt for each game scene because Load's Clear has already emptied the
        // asset table.
        ClockBoxPrefab();
        GameObject controller = new GameObject("GameController");
        // ProjectileShooter and AdsController go on the object that is returned. The caller adds
        // its game controller to that same object, and MainGameController reaches both with
        // GetComponent.
        controller.AddComponent<ProjectileShooter>();
        controller.AddComponent<AdsController>();

        // The object must be named SoundController, because MainGameController.Start finds it by
        // that name.
        GameObject sound = new GameObject("SoundController");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.ClickSound = new AudioClip { name = "click" };
        soundManager.ActiveSound = new AudioClip { name = "active" };
        soundManager.FailureSound = new AudioClip { name = "failure" };

        // MainGameController.Start finds btnShoot by name to hook up the shot.
        new GameObject("btnShoot").AddComponent<Button>();
        new GameObject("btnHome").AddComponent<Button>();

        gameOverPanel = new GameObject("GameOverPanel");
        GameOverHandler handler = gameOverPanel.AddComponent<GameOverHandler>();
        handler.lblTitle = Label("lblTitle", gameOverPanel);
        handler.lblScore = Label("lblPopupScore", gameOverPanel);
        // The panel is deactivated only after its labels exist. While hidden, its behaviours get
        // no Update and its buttons ignore clicks, until HandleGameOver calls SetActive(true).
        gameOverPanel.SetActive(false);

        // Left, right, top and bottom, around the play area from (-4, -5) to (4, 5)
        float[,] walls = { { -4.5f, 0f, 1f, 12f }, { 4.5f, 0f, 1f, 12f }, { 0f, 5.5f, 10f, 1f }, { 0f, -5.5f, 10f, 1f } };
        // Each row is x, y, width, height. For example, the left wall at x -4.5 is 1 wide, so its
        // inner face is at -4. The top wall at y 5.5 is 1 tall, so its inner face is at 5.
        for (int i = 0; i < 4; i++) {
            GameObject wall = new GameObject("Wall");
            wall.transform.position = new Vector3(walls[i, 0], walls[i, 1], 0f);
            wall.transform.localScale = new Vector3(walls[i, 2], walls[i, 3], 1f);
            wall.AddComponent<BoxCollider>();
            wall.AddComponent<BoundaryCollider>().IsFreeForm = isFreeForm;
        }
        return controller;
    }

    public static void FreeForm() {
        // FreeFormGameController goes on the object Frame returns, next to the shooter and the
        // ads; the hidden panel comes back through the out parameter.
        FreeFormGameController game = Frame(true, out GameObject panel).AddComponent<FreeFormGameController>();
        game.BoxMaterialList = BoxMaterials();
        game.NeedleActiveSprite = new Sprite { name = "needle_active" };
        game.NeedleInactiveSprite = new Sprite { name = "needle_inactive" };
        // This rectangle, from (-3, 4) to (3, -4), lies 1 unit inside each wall face of the (-4,
        // -5) to (4, 5) play area.
        game.LeftTop = new Vector2(-3f, 4f);
        game.RightBottom = new Vector2(3f, -4f);
        game.lblScore = Label("lblScore");
        game.lblBestScore = Label("lblBestScore");
        game.GameOverPanel = panel;
    }

    // A level of three clocks, the lowest one active; the needles turn, the rings stand still
    public static void Level() {
        MainGameController game = Frame(false, out GameObject panel).AddComponent<MainGameController>();
        game.BoxMaterialList = BoxMaterials();
        game.GameOverPanel = panel;
        // The first argument after the position is the clock's own colour and the rest form its
        // ring. This red clock has a ring of green and red.
        ClockController first = LevelClock(0f, -3f, ColorCode.RED, ColorCode.GREEN, ColorCode.RED);
        LevelClock(0f, 2f, ColorCode.GREEN, ColorCode.RED, ColorCode.GREEN);
        LevelClock(3f, -3f, ColorCode.GREEN, ColorCode.GREEN, ColorCode.BLUE, ColorCode.RED, ColorCode.ORANGE);
        // The first clock is marked active only after all three exist. game.ActiveClock has to
        // point at it before the first frame, when MainGameController.Start passes it to
        // ProjectileShooter and uses it for the shoot button.
        first.IsActive = true;
        game.ActiveClock = first.gameObject;
    }

    static ClockController LevelClock(float x, float y, ColorCode colour, params ColorCode[] ring) {
        // This clones the asset that ClockBoxPrefab registered. Frame must have run first, or the
        // dictionary lookup throws KeyNotFoundException.
        GameObject box = Object.Instantiate((GameObject)Host.Assets["clock_box"]);
        box.transform.position = new Vector3(x, y, 0f);
        ClockController clock = box.GetComponent<ClockController>();
        clock.ActivColor = colour;
        clock.ColorsList = ring;
        // ColorCount follows the ring's length, which is 2 or 4 in this level.
        clock.ColorCount = ring.Length;
        clock.SetSpeed(0.05f, 0f);
        // The ring material is named from the ring's colours: GREEN, RED joins to GREEN_RED, which
        // becomes ring_green_red.
        clock.ActiveRingMaterial = Material("ring_" + string.Join("_", ring).ToLower());
        // The box material comes from the clock's own colour, so RED gives box_red, and the clock
        // starts with its inactive needle sprite.
        clock.SetClockBoxMaterials(Material("box_" + colour.ToString().ToLower()), clock.InactiveNeedleSprite, clock.ActiveRingMaterial);
        return clock;
    }

    // The store, the ads and their buttons, wired as the scene's inspector does
    public static void Home() {
        GameObject adFree = new GameObject("btnAdFree");
        adFree.AddComponent<Button>();
        adFree.AddComponent<ButtonAnimation>();
        Button restore = new GameObject("btnRestore").AddComponent<Button>();
        GameObject screen = new GameObject("HomeScreen");
        StoreScript store = screen.AddComponent<StoreScript>();
        screen.AddComponent<MainScreenAds>().btnAdFreeGO = adFree;
        // Only the restore button gets a listener here; the ad-free button reaches MainScreenAds
        // through btnAdFreeGO.
        restore.onClick.AddListener(store.RestoreProduct);
    }
}
