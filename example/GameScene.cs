// The game's one scene, built in code: what the Unity editor's scene would hold (shared/scene.md).
// It makes the objects, puts the scripts on them, binds their fields and buttons, loads it as Unity
// would and runs the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Every object Make creates is kept here under its own name. Bind resolves fields through this
    /// map, and the indexer and Get read from it. An unknown name throws KeyNotFoundException, and
    /// a second object made under the same name replaces the first in the map.
    /// </summary>
    readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Keyed by type name plus object name, so a Sprite and an AudioClip with the same name stay
    /// apart, while repeated requests for one sprite name share one instance: the four newBall
    /// objects all get the same "newBall" sprite.
    /// </summary>
    readonly Dictionary<string, UnityEngine.Object> placeholders = new Dictionary<string, UnityEngine.Object>();

    // Where a script's field names another object than its own name says.
    static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
    {
        ["purpleBall"] = "orangeBall", ["settings"] = "settingsButton", ["settingsButtonButton"] = "settingsButton",
        ["ballExplosionSource"] = "explosionSource", ["FirstGameText"] = "firstGameText", ["bodyObject"] = "body",
        ["topLeftSprite"] = "newBallTopLeft", ["topRightSprite"] = "newBallTopRight",
        ["bottomLeftSprite"] = "newBallBottomLeft", ["bottomRightSprite"] = "newBallBottomRight",
        ["replay"] = "everyplayButtonText", ["everplayText"] = "everyplayButtonText",
        ["FaqText.powerUpSprite"] = "faqPowerUpSprite", ["FaqText.okButton"] = "faqOkButton", ["FaqAnim.okButton"] = "faqOkButton",
        ["EasyLevelText.score"] = "easyScore", ["MidLevelText.score"] = "midScore", ["HardLevelText.score"] = "hardScore",
    };

    /// <summary>
    /// The order sets each store button's x, which is -2 + i * 0.5, so greenBall sits at -2 and
    /// goldBall at 2. Wire also goes through this list to hook up each colour button.
    /// </summary>
    static readonly string[] colours = { "greenBall", "orangeBall", "blueBall", "pinkBall", "rainbowBall", "redBall", "blackBall", "silverBall", "goldBall" };

    /// <summary>
    /// Wire pairs these with its list of Languages handlers by index, so the two lists must keep
    /// the same length and order.
    /// </summary>
    static readonly string[] languageButtons = { "english", "spanish", "french", "korean", "japanese", "arabic" };

    /// <summary>Builds the scene and loads it: Awake and OnEnable have run, no frame yet.</summary>
    public static GameScene Load()
    {
        // The engine's object list, coroutines, contacts, time and input are emptied first, so the
        // objects Build makes are the only ones that Load and later frames see.
        Engine.Reset();
        var scene = new GameScene();
        scene.Build();
        // Load runs after Build has bound every field and wired every button, so each script's
        // Awake and OnEnable already find their references filled.
        Engine.Load();
        return scene;
    }

    public GameObject this[string name] => named[name];

    /// <summary>
    /// Returns null when the object exists but lacks that component; throws KeyNotFoundException
    /// when no object has that name.
    /// </summary>
    public T Get<T>(string name) => named[name].GetComponent<T>();

    /// <summary>
    /// The shared base of Drawn, Label, Press and Body: it creates the object, places it, sets its
    /// active flag and registers it by name.
    /// </summary>
    GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.SetParent(parent.transform, new Vector3(x, y, 0));
        else gameObject.transform.position = new Vector2(x, y);
        // The flag is set after parenting, so an object under an inactive parent is inactive in
        // the hierarchy even if it is active itself.
        gameObject.SetActive(active);
        named[name] = gameObject;
        return gameObject;
    }

    GameObject Drawn(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true, string sprite = null)
    {
        var gameObject = Make(name, x, y, parent, active);
        // The sprite is named after the sprite argument when one is given, and after the object
        // otherwise. For example, Drawn("faqPowerUpSprite", ..., "powerUp") shows the sprite
        // "powerUp".
        gameObject.AddComponent<SpriteRenderer>().sprite = Placeholder<Sprite>(sprite ?? name);
        return gameObject;
    }

    GameObject Label(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = Make(name, 0, 0, parent, active);
        gameObject.AddComponent<Text>();
        return gameObject;
    }

    GameObject Press(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var gameObject = Make(name, x, y, parent, active);
        gameObject.AddComponent<Button>();
        // A button's image sprite always takes the button's own name.
        gameObject.AddComponent<Image>().sprite = Placeholder<Sprite>(name);
        return gameObject;
    }

    /// <summary>
    /// The engine's taps and trigger contacts look only at enabled circle colliders, so this is
    /// what makes an object hittable. A tap hits when it lies within the given radius of the
    /// object, and two bodies touch when their distance is below the sum of their radii.
    /// </summary>
    GameObject Body(string name, float x, float y, float radius, GameObject parent = null, bool active = true)
    {
        var gameObject = Make(name, x, y, parent, active);
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.AddComponent<CircleCollider2D>().radius = radius;
        return gameObject;
    }

    static void Scripts(GameObject gameObject, params Type[] types)
    {
        // Components are added in the order given, and the engine sends Awake, OnEnable and Start
        // in object-creation order and then component order. This order therefore decides which
        // script initialises first. AddComponent is invoked with no arguments, as the generic
        // parameterless form.
        foreach (var type in types) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(gameObject, null);
    }

    T Placeholder<T>(string name) where T : UnityEngine.Object
    {
        if (!placeholders.TryGetValue(typeof(T).Name + name, out var found))
        {
            // T must have a constructor taking a single string, as Sprite and AudioClip do here. A
            // type without one makes CreateInstance throw.
            found = (UnityEngine.Object)Activator.CreateInstance(typeof(T), name);
            placeholders[typeof(T).Name + name] = found;
        }
        return (T)found;
    }

    void Build()
    {
        // The camera and the field's markers around the centre, origin.
        var camera = Make("mainCamera", 0, -2);
        // The tag is what Camera.main searches for, so scripts that use Camera.main find this
        // camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        camera.AddComponent<SettingsViewToggle>();
        Make("origin", 0, -2);
        // Each marker is given in world coordinates around the centre (0, -2). For example, "top"
        // at (0, -0.8) lies 1.2 above the centre and "left" at (-1.2, -2) lies 1.2 to its left.
        var markers = new (string, float, float)[]
        {
            ("middleRight", 1, -2), ("middleLeft", -1, -2), ("top", 0, -0.8f), ("bottom", 0, -3.2f), ("left", -1.2f, -2),
            ("right", 1.2f, -2), ("upperLeft", -0.85f, -1.15f), ("upperRight", 0.85f, -1.15f), ("lowerLeft", -0.85f, -2.85f),
            ("lowerRight", 0.85f, -2.85f), ("middleBottom", 0, -2.6f), ("middleBottomRight", 0.5f, -2.5f), ("middleTop", 0, -1.4f),
            ("middleTopLeft", -0.5f, -1.5f),
            // The power-up spots lie halfway between neighbouring players of level 1, on the passes' lines.
            ("mTR", 1.625f, -0.375f), ("mTL", -1.625f, -0.375f), ("mBR", 1.625f, -3.625f), ("mBL", -1.625f, -3.625f),
            ("mL", -2.3f, -2), ("mR", 2.3f, -2),
        };
        foreach (var (name, x, y) in markers) Make(name, x, y);

        // The eight spots; the body under each is what a tap hits and where the ball flies.
        float[,] level1 = { { .95f, .3f }, { 2.3f, -1.05f }, { 2.3f, -2.95f }, { .95f, -4.3f }, { -.95f, -4.3f }, { -2.3f, -2.95f }, { -.95f, .3f }, { -2.3f, -1.05f } };
        for (int i = 0; i < 8; i++)
        {
            // The spots are named position1 to position8 in the order of the rows of level1, so
            // position1 is at (0.95, 0.3).
            var spot = Make("position" + (i + 1), level1[i, 0], level1[i, 1]);
            var look = spot.AddComponent<PositionLookAtOrigin>();
            // The marker sits behind the spot: the script turns it away from the centre, so the spot faces it.
            look.lookAtBall = Make(spot.name + "LookAtBall", -0.3f, 0, spot).transform;
            // A tap within 0.45 of this body hits it. The tag is how scripts can tell a spot apart
            // from the power-up and other bodies.
            Body(spot.name + "Body", 0, 0, 0.45f, spot).tag = "OffensePosition";
        }
        // This starts inactive as a child of position1, so it moves and shows with that spot once
        // a script turns it on.
        Drawn("firstGameYellowTarget", 0, 0, named["position1"], false);

        // The ten players wait below the field; child 0 is each one's front.
        for (int i = 1; i <= 10; i++)
        {
            // The players are spread 0.6 apart around x = 0: friend1 is at (-2.7, -8) and friend10
            // at (2.7, -8).
            var friend = Body("friend" + i, (i - 5.5f) * 0.6f, -8, 0.3f);
            // With the collider disabled, the player is left out of both tap hits and trigger
            // contacts until a script enables it.
            friend.GetComponent<CircleCollider2D>().enabled = false;
            friend.AddComponent<SpriteRenderer>().sprite = Placeholder<Sprite>("player");
            Make(friend.name + "Front", 0.3f, 0, friend).AddComponent<Animator>();
        }

        // The scripts that run the game; FriendStartingWithBall comes before the ball.
        var game = Make("game");
        // These scripts share one object, so their fields are bound and their messages sent in the
        // order listed.
        Scripts(game, typeof(FriendStartingWithBall), typeof(Levels), typeof(LoadGameScene), typeof(GameTransition), typeof(Languages),
            typeof(LoadFriendPosition), typeof(Defender1), typeof(Defender2), typeof(PlayerInput), typeof(ScoreBoard), typeof(Awards),
            typeof(AudioToggle), typeof(PreGameMessage));
        foreach (var source in new[] { "themeSongSource", "kickSource", "splitSource", "powerUpSource", "powerDownSource", "explosionSource",
            "buttonPressSource", "celebrationSource", "newBallBounceSource" })
        {
            // Each sound gets its own object. Scripts reach it through a field of the same name,
            // or through an alias such as ballExplosionSource for explosionSource.
            Make(source).AddComponent<AudioSource>();
        }

        // The ball, before the colour buttons and the store.
        var ball = Body("ball", 0, -2, 0.2f);
        // The renderer starts with no sprite, and Show lists only renderers that have one, so the
        // ball prints nothing of its own until a script gives it a sprite.
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<BallMovement>();
        ball.AddComponent<BallTransition>();
        ball.AddComponent<LoadBallPosition>();
        Drawn("whiteBallChildObject", 0, 0, ball, sprite: "whiteBall");
        foreach (var trail in new[] { "greenTrail", "orangeTrail", "pinkTrail", "blueTrail", "rainbowTrail", "silverTrail", "goldTrail", "redTrail" })
        {
            Make(trail, 0, 0, ball).AddComponent<TrailRenderer>();
        }
        Drawn("explosion", 0, 0, ball, false);
        var powerUp = Drawn("powerUpSprite", 0, 0, null, false);
        // The tag lets scripts recognise the power-up when the ball's trigger contact reports it.
        powerUp.tag = "PowerUp";
        powerUp.AddComponent<CircleCollider2D>().radius = 0.3f;
        powerUp.AddComponent<Rigidbody2D>();
        powerUp.AddComponent<PowerUpColors>();
        Make("bonusPoints", 0, -2, null, false).AddComponent<SpriteRenderer>();
        // The four new-ball sprites sit at the corners beyond the field, two above at y 2 and two
        // below at y -6. Scripts reach them through the topLeftSprite-style aliases.
        Drawn("newBallTopLeft", -3, 2, null, false, "newBall");
        Drawn("newBallTopRight", 3, 2, null, false, "newBall");
        Drawn("newBallBottomLeft", -3, -6, null, false, "newBall");
        Drawn("newBallBottomRight", 3, -6, null, false, "newBall");
        Drawn("level2YellowHighlight", 0, 0, null, false);
        Drawn("level3YellowHighlight", 0, 0, null, false);

        // The scoreboard, its digits from left to right; the awards row and its flare.
        foreach (var (digit, x) in new[] { ("thousands1000", -.75f), ("hundreds100", -.5f), ("tens10Thousands100", -.25f), ("ones1Hundreds10", 0f),
            ("tens1Thousands10", .25f), ("hundreds1", .5f), ("thousands1", .75f) })
        {
            // The digits run 0.25 apart from x -0.75 to 0.75, in the order given, which is not the
            // order of their place values.
            Make(digit, x, 1.5f).AddComponent<SpriteRenderer>();
        }
        var awards = Make("awards", 0, -0.35f);
        awards.AddComponent<AwardPositions>();
        var slots = new[] { "P100", "A200", "S300", "S400", "P500", "L600", "A700", "Y1000" };
        // The slots are 0.5 apart from -1.75 to 1.75 relative to the awards row: P100 is first and
        // Y1000 last.
        for (int i = 0; i < 8; i++) Make(slots[i], -1.75f + i * .5f, 0, awards).AddComponent<SpriteRenderer>();
        Make("highScoreAward", 0, 0, awards).AddComponent<SpriteRenderer>();
        Label("highScoreAwardText", named["highScoreAward"]);
        // It starts hidden. The settings button, the level buttons and the play button call the
        // Awards handlers that concern it.
        var challenge = Make("awardChallenge", 0, 0.7f, null, false);
        Make("awardChallengeImage", 0.5f, 0, challenge).AddComponent<SpriteRenderer>();
        Label("AwardChallengeText", challenge);
        // Active at the start, unlike scene.md says: AnimSize turns it off 0.5 s after its first start, which
        // would otherwise cut the first ceremony's flare short before it glides to its slot.
        var flare = Make("awardsAnim", 0, -2);
        flare.AddComponent<SpriteRenderer>();
        flare.AddComponent<Animator>();
        flare.AddComponent<AnimSize>();

        // Buttons and texts of the game view and the settings view.
        Press("playButton", 0, -3.4f, null, false);
        var settings = Press("settingsButton", 0, -5);
        settings.AddComponent<Animator>();
        settings.AddComponent<settingsAnim>();
        Press("level1Button", -1.5f, 9).AddComponent<EasyLevelText>();
        Press("level2", 0, 9).AddComponent<MidLevelText>();
        Press("level3", 1.5f, 9).AddComponent<HardLevelText>();
        // Only level 1 can be clicked at first. A click on level2 or level3 is refused until a
        // script makes the button interactable.
        Get<Button>("level2").interactable = false;
        Get<Button>("level3").interactable = false;
        // Each text and score label is a child of its level button. The level scripts find their
        // score label through the aliases such as EasyLevelText.score.
        foreach (var (text, parent) in new[] { ("easy", "level1Button"), ("easyScore", "level1Button"), ("mid", "level2"), ("midScore", "level2"),
            ("hard", "level3"), ("hardScore", "level3") })
        {
            Label(text, named[parent]);
        }
        Press("ballColorToggleButton", 2, 7);
        var replay = Press("everyplayButton", 1.75f, 13.07f);
        replay.AddComponent<ReplayText>();
        replay.AddComponent<EveryplayButtonText>();
        Label("everyplayButtonText", replay, false);
        Label("firstGameText", null, false);
        Label("thumbsMessage", null);
        // Both audio buttons share one spot. Each is wired to the opposite setting, so a script is
        // expected to show only one of them at a time.
        Press("audioOnButton", -2, 7);
        Press("audioOffButton", -2, 7);
        Press("faqButton", 0, 7);

        // The store, with the colour buttons, the offers and the message in its container.
        var store = Make("store", 0, 8);
        // The container starts inactive, so every colour button, offer and message inside it
        // cannot be clicked until it is shown.
        var container = Make("ballColorContainer", 0, 0, store, false);
        for (int i = 0; i < colours.Length; i++)
        {
            Press(colours[i], -2 + i * .5f, 0, container).AddComponent<BallColorPicker>();
        }
        Make("yellowOutline", 0, 0, container).AddComponent<Image>().sprite = Placeholder<Sprite>("yellowOutline");
        Drawn("middleBall", 0, 1, container).AddComponent<BallColor>();
        // The position is set after Make, so these two labels sit at their world points rather
        // than at the container's origin.
        Label("countText", container).transform.position = new Vector2(-.5f, 9.5f);
        Label("powerUpText", container).transform.position = new Vector2(.5f, 9.5f);
        foreach (var offer in new[] { "freePowerUp", "iap200", "iap500", "iap1000", "noPowerUps" })
        {
            Drawn(offer + "Highlight", 0, 0, container, false);
            Press(offer + "Button", 0, 0, container, false);
        }
        Label("freeText", named["freePowerUpButton"]);
        Label("freePowerUps", named["freePowerUpButton"]);
        Label("noPowerUps", named["noPowerUpsButton"]);
        Label("message", container, false);
        Press("okButton", 0, -1, container, false);
        // All five store scripts share the store object, which is what Wire reads PowerUpCount and
        // PowerupContainer from.
        Scripts(store, typeof(PowerupContainer), typeof(PowerUpCount), typeof(RainbowButton), typeof(FreePowerUps), typeof(NoPowerUpsButton));

        // The help panel, and the first game's help and hint.
        var faq = Make("faq", 0, 0, null, false);
        faq.AddComponent<Animator>();
        faq.AddComponent<FaqAnim>();
        faq.AddComponent<FaqText>();
        foreach (var language in languageButtons)
        {
            Press(language, 0, 0, faq);
            Drawn(language + "Highlight", 0, 0, faq);
        }
        Label("title", faq);
        Label("body", faq);
        foreach (var nav in new[] { "faqOkButton", "navBackwards", "navForwards", "nav1", "nav2", "nav3", "nav4" }) Press(nav, 0, 0, faq);
        // The OK button is made active with the other buttons and then turned off, so it starts
        // hidden while the navigation buttons show.
        named["faqOkButton"].SetActive(false);
        // trophy1 to trophy8 are placed 0.5 apart from -1.75 to 1.75, the same spacing as the
        // award slots.
        for (int i = 1; i <= 8; i++) Drawn("trophy" + i, -1.75f + (i - 1) * .5f, 0, faq, false);
        Drawn("faqPowerUpSprite", 0, 0, faq, false, "powerUp");
        var firstHelp = Drawn("faqFirstGame");
        firstHelp.AddComponent<Animator>();
        firstHelp.AddComponent<FaqFirstGameAnim>();
        firstHelp.AddComponent<FAQSetActive>();
        Press("faqFirstGameOk", 0, -1, firstHelp);
        Drawn("firstGameHint").AddComponent<FaqActiveSelf>();

        // Binding waits until every object exists, so a field can name an object made later in
        // Build.
        foreach (var gameObject in named.Values)
        {
            foreach (var script in gameObject.GetComponents<MonoBehaviour>()) Bind(script);
        }
        // Handlers are wired only after binding, so the script instances they point to already
        // have their fields filled.
        Wire();
    }

    /// <summary>Fills each field the editor would have filled: public or [SerializeField], of an engine type.</summary>
    void Bind(MonoBehaviour script)
    {
        // Only instance fields count, and only those that are public or marked SerializeField and
        // hold an engine object.
        var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));
        foreach (var field in fields)
        {
            // Fields that are already set are left alone, such as lookAtBall, which Build fills
            // before binding.
            if (field.GetValue(script) != null) continue;
            if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(AudioClip))
            {
                // Sprites and sounds get a blank placeholder named after the field, so they never
                // fail to bind.
                field.SetValue(script, field.FieldType == typeof(Sprite) ? Placeholder<Sprite>(field.Name) : Placeholder<AudioClip>(field.Name));
                continue;
            }
            // A script-specific alias wins over a plain one, and a plain one over the field's own
            // name. For example, FaqText.okButton resolves to faqOkButton, while any other
            // script's okButton resolves to okButton.
            string name = aliases.GetValueOrDefault(script.GetType().Name + "." + field.Name) ?? aliases.GetValueOrDefault(field.Name) ?? field.Name;
            // Any field that names no object stops the whole build with this error.
            if (!named.TryGetValue(name, out var target)) throw new InvalidOperationException($"scene: no object {name} for {script.GetType().Name}.{field.Name}");
            // A GameObject field gets the object itself. A Rigidbody2D field gets the first body
            // on the object or one of its direct children: a field named position1 gets
            // position1Body. Any other type gets the object's first component of that type.
            object value = field.FieldType == typeof(GameObject) ? target
                : field.FieldType == typeof(Rigidbody2D) ? Below(target).Select(t => t.GetComponent<Rigidbody2D>()).First(b => b != null)
                : target.GetComponents<Component>().FirstOrDefault(c => field.FieldType.IsInstanceOfType(c));
            // A missing component is an error here. A missing child body has already thrown from
            // First above.
            field.SetValue(script, value ?? throw new InvalidOperationException($"scene: {name} has no {field.FieldType.Name}"));
        }
    }

    static IEnumerable<Transform> Below(GameObject gameObject)
    {
        // Only the object and its direct children are yielded, not deeper descendants.
        yield return gameObject.transform;
        for (int i = 0; i < gameObject.transform.childCount; i++) yield return gameObject.transform.GetChild(i);
    }

    void On(string button, params Action[] handlers)
    {
        // Handlers are added in the order given. The click event calls them in that order, and an
        // exception in one is printed while the rest still run.
        foreach (var handler in handlers) Get<Button>(button).onClick.AddListener(handler);
    }

    /// <summary>The buttons' handlers, in the order the scene lists them.</summary>
    void Wire()
    {
        var game = named["game"];
        var ball = Get<BallMovement>("ball");
        var transition = game.GetComponent<GameTransition>();
        var awards = game.GetComponent<Awards>();
        var settings = Get<settingsAnim>("settingsButton");
        var view = Get<SettingsViewToggle>("mainCamera");
        var levels = game.GetComponent<Levels>();
        var store = named["store"];
        var count = store.GetComponent<PowerUpCount>();
        var container = store.GetComponent<PowerupContainer>();
        var faqAnim = Get<FaqAnim>("faq");
        var faqText = Get<FaqText>("faq");
        var languages = game.GetComponent<Languages>();

        // The settings button's handlers run in this order on every click.
        On("settingsButton", settings.InSettingsView, view.CameraMove, game.GetComponent<Defender1>().SettingsButton,
            game.GetComponent<Defender2>().SettingsButton, Get<BallTransition>("ball").HideBall, awards.ShowAwardChallengeDelay);
        var starts = new Action[] { levels.StartLevel1, levels.StartLevel2, levels.StartLevel3 };
        var levelButtons = new[] { "level1Button", "level2", "level3" };
        // Each level button starts its own level and then runs the same shared handlers, in the
        // same order, as the other two.
        for (int i = 0; i < 3; i++)
        {
            On(levelButtons[i], starts[i], ball.NewPassCount, game.GetComponent<LoadGameScene>().ChangeButton, transition.PlayButtonClear,
                awards.EmptySprites, awards.ShowAwardChallenge, settings.InSettingsView, view.CameraMoveCondition);
        }
        On("playButton", transition.PlayButtonOff, ball.IdentifyBallAndDefenders, awards.HideAwardChallenge);
        On("ballColorToggleButton", container.ActiveButtons, transition.BallColorContainerOpen);
        foreach (var colour in colours)
        {
            On(colour, Get<BallColorPicker>(colour).YellowPicker, Get<BallColor>("middleBall").RenderBallColor, transition.BallColorToggleWait);
        }
        On("freePowerUpButton", count.GetFreePowerUps);
        // As Store.Purchase is written, it prints the pack and calls the fail handler, so
        // OnPurchaseFail runs and the complete handlers are not reached.
        On("iap200Button", () => Store.Purchase(200, count.OnPurchaseComplete200, count.OnPurchaseFail));
        On("iap500Button", () => Store.Purchase(500, count.OnPurchaseComplete500, count.OnPurchaseFail));
        On("iap1000Button", () => Store.Purchase(1000, count.OnPurchaseComplete1000, count.OnPurchaseFail));
        On("noPowerUpsButton", transition.PlayButtonOn);
        On("okButton", container.OkButtonOff, container.ActiveButtons);
        On("everyplayButton", ball.PlayEveryplay);
        On("audioOnButton", game.GetComponent<AudioToggle>().TurnAudioOff);
        On("audioOffButton", game.GetComponent<AudioToggle>().TurnAudioOn);
        On("faqButton", transition.FaqToggle, faqAnim.OpenContainer);
        var choices = new Action[] { languages.English, languages.Spanish, languages.French, languages.Korean, languages.Japanese, languages.Chinese };
        // Every language button also closes the language buttons and opens the help at its first
        // page.
        for (int i = 0; i < 6; i++) On(languageButtons[i], choices[i], faqAnim.CloseButtons, faqText.Nav1);
        On("navBackwards", faqText.NavBackwards);
        On("navForwards", faqText.NavForwards);
        On("faqOkButton", faqAnim.CloseFAQ, faqText.DeactivateTrophiesDelay);
        On("faqFirstGameOk", Get<FaqFirstGameAnim>("faqFirstGame").CloseFAQ);
    }

    /// <summary>Runs one typed command: click NAME, tap X Y, wait SECONDS or show.</summary>
    public void Run(string line)
    {
        // Extra spaces are ignored, so "  wait   2" is read as wait 2, and a blank line does
        // nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            // The when guards send a wrong word count or a non-number to the default case, which
            // prints the command list.
            case "click" when words.Length == 2:
                // An unknown name, and a name whose object has no Button, give the same message.
                if (!named.TryGetValue(words[1], out var target) || target.GetComponent<Button>() == null)
                {
                    Console.WriteLine("no button " + words[1]);
                    break;
                }
                // A click is handled inside a frame, after the Starts due then.
                Engine.Frame();
                // Click is refused while the button is inactive in the hierarchy or not
                // interactable.
                if (!target.GetComponent<Button>().Click()) Console.WriteLine(words[1] + " can't be clicked now");
                break;
            case "tap" when words.Length == 3 && IsNumber(words[1]) && IsNumber(words[2]):
                // The tap is only pending until the frame begins. During that one frame
                // GetMouseButtonDown(0) is true and the tap is a world point.
                Input.Tap(Number(words[1]), Number(words[2]));
                Engine.Frame();
                break;
            case "wait" when words.Length == 2 && IsNumber(words[1]):
                // Frames of 1/60 s run until the time has passed: wait 1 runs 60 frames, while
                // wait 0 or a negative number runs none.
                Engine.Wait(Number(words[1]));
                break;
            case "show":
                Engine.Show(Console.Out);
                break;
            default:
                Console.WriteLine("commands: click NAME, tap X Y, wait SECONDS, show");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same on any machine. Exponents such as "1e2" are
    /// accepted too.
    /// </summary>
    static bool IsNumber(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _);

    /// <summary>
    /// Called only after IsNumber has accepted the word, so Parse does not throw here.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
