// The host: builds the game's scenes "Game" and "MainMenu" in code, as Unity would load them from
// its scene files, and plays typed commands on the stand-in engine (stubs/UnityEngine). Art is a
// blank placeholder: a sprite is a size and a colour, a clip a name.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // Builders must be registered first: LoadScene looks the name up in SceneManager.scenes,
        // and an unknown name throws here, outside Run's catch, ending the program.
        Register();
        SceneManager.LoadScene("MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Register()
    {
        // Only builder methods are stored, so each load runs the builder again and makes fresh
        // objects in the scene Engine.Load has just cleared.
        SceneManager.scenes["Game"] = BuildGame;
        SceneManager.scenes["MainMenu"] = BuildMainMenu;
    }

    /// <summary>Carries out one command; one it can't carry out prints an error line.</summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line, or one whose first word starts with #, does nothing; tabs are not
        // separators and stay inside words.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        // A missing word (IndexOutOfRangeException), a bad number (FormatException) or any other
        // exception reaching here is printed below, so one bad line never stops the loop.
        try
        {
            switch (w[0])
            {
                // Engine.Load does not reset Input.next or Time, so a touch queued before a load
                // arrives in the new scene's first frame.
                case "load": SceneManager.LoadScene(w[1]); break;
                case "screen": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); break;
                case "touch":
                    // The touch is only queued: Engine.Frame moves Input.next into Input.touches
                    // and empties it, so touch Began 0 -70 then frames 2 gives touchCount 1 in the
                    // first frame and 0 in the second.
                    Input.next = new[] { new Touch { phase = Enum.Parse<TouchPhase>(w[1]), position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) } };
                    break;
                // Each frame adds timeScale / 60 to Time.time, so with timeScale 0 Update still
                // runs but timers, waits and delayed destroys stand still.
                case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
                case "click": Click(Find(w[1]), w[2]); break;
                case "collide":
                    // Both names are resolved before any message is sent, so a bad second name
                    // sends nothing.
                    GameObject a = Find(w[1]), b = Find(w[2]);
                    a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
                    b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
                    break;
                case "show": Show(); break;
                default: throw new ArgumentException("unknown command " + w[0]);
            }
        }
        catch (Exception e)
        {
            // Click invokes by reflection, which wraps the method's exception in a
            // TargetInvocationException, so the inner message is printed; other exceptions fall
            // through ?? to their own message.
            Console.WriteLine($"error: {line}: {(e as TargetInvocationException)?.InnerException.Message ?? e.Message}");
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

    /// <summary>A UI button's press: the public method, with no arguments, of the component that has it.</summary>
    static void Click(GameObject obj, string method)
    {
        // The first component, in GetComponents order, with a public method of that name and no
        // parameters is called once; a method that needs arguments counts as missing.
        foreach (MonoBehaviour b in obj.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = b.GetType().GetMethod(method, Type.EmptyTypes);
            if (m != null)
            {
                m.Invoke(b, null);
                return;
            }
        }
        throw new ArgumentException($"{obj.name} has no method {method}");
    }

    /// <summary>The scene as a screen would show it; of the game's scripts, their public numbers, texts and flags.</summary>
    static void Show()
    {
        Console.WriteLine($"timeScale={Time.timeScale}");
        foreach (GameObject o in Engine.scene)
        {
            Console.WriteLine($"{o.name} active={o.activeSelf} position={o.transform.position}");
            foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
                Console.WriteLine($"  {c.GetType().Name} {(c is MonoBehaviour ? Fields(c) : c.ToString())}");
        }
    }

    /// <summary>
    /// Only public members declared on the component's own class; methods and constructors give
    /// null and are dropped, as are null strings and non-primitive values, so GameManager shows
    /// Rigo, Score, CountPalle and Monete but not Kick or Endgame.
    /// </summary>
    static string Fields(Component c) => string.Join(" ", c.GetType()
        .GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
        .Select(m => (m.Name, value: m is FieldInfo f ? f.GetValue(c) : (m as PropertyInfo)?.GetValue(c)))
        .Where(m => m.value is string || m.value != null && m.value.GetType().IsPrimitive)
        .Select(m => $"{m.Name}={m.value}"));

    /// <summary>
    /// Parent is set before localPosition so the offset is taken from the parent; with no parent x
    /// and y are world coordinates.
    /// </summary>
    static GameObject New(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// The box is centred with full width and height: WallLeft at x -50, width 10, spans -55 to
    /// -45, and WallRight 45 to 55, giving the field's edges.
    /// </summary>
    static void Box(GameObject o, float width, float height) => o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

    static Canvas NewCanvas(string name, float x) => New(name, x).AddComponent<Canvas>();

    static GameObject BallPrefab(string name, Color32 color)
    {
        // Taken out of the scene at once, the prefab gets no Awake from Engine.Load and no frames.
        GameObject o = Engine.Prefab(New(name));
        o.tag = "Palla";
        o.AddComponent<Palla>();
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<SpriteRenderer>().color = color;
        return o;
    }

    /// <summary>The play field runs from x = -45 to 45, the pad near the bottom at y = -70.</summary>
    static void BuildGame()
    {
        GameObject camera = New("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<StartGame>();
        Box(New("WallLeft", -50, 0), 10, 200);
        Box(New("WallRight", 50, 0), 10, 200);
        // WallTop spans y 80 to 90 and x -55 to 55, over both side walls; nothing closes the
        // bottom.
        Box(New("WallTop", 0, 85), 110, 10);

        GameObject gmObject = New("GameManager");
        GameManager gm = gmObject.AddComponent<GameManager>();
        gmObject.AddComponent<AudioSource>();
        gm.Kick = new AudioClip { name = "Kick" };

        GameObject pallaTraiettoria = New("PallaTraiettoria");
        pallaTraiettoria.AddComponent<SpriteRenderer>().size = new Vector2(4, 4);
        GameObject player = New("Player", 0, -70);
        Box(player, 20, 4);
        GameObject visuale = New("PlayerVisuale", 0, 0, player);
        GameObject dir = New("Dir", 0, 10, visuale);
        GameObject laser = New("Laser");
        laser.AddComponent<LineRenderer>();
        Traiettoria traiettoria = laser.AddComponent<Traiettoria>();
        traiettoria.player = player;
        traiettoria.dir = dir;
        traiettoria.PallaTraiettoria = pallaTraiettoria;

        // The close button is UI (layer 5), out of the trajectory's cast.
        GameObject close = New("CloseButton", 125, -50);
        // A CircleCast sees layer 5 only if bit 32 (1 << 5) is set in its mask; the touch Raycast
        // passes ~0 and still hits the button.
        close.layer = 5;
        // Touches reach an object only through a BoxCollider2D, so this box lets Engine.Frame send
        // the button OnMouseOver and OnMouseExit.
        Box(close, 10, 10);
        close.AddComponent<Animator>();
        AnnullaTiro annulla = close.AddComponent<AnnullaTiro>();
        annulla.Laser = laser;
        annulla.PallaTraiettoria = pallaTraiettoria;

        Text numeroPalle = New("TextNumeroPalle", 0, -80).AddComponent<Text>();
        Controller controller = player.AddComponent<Controller>();
        controller.CloseButton = close;
        controller.GameManager = gmObject;
        controller.PallaTraiettoria = pallaTraiettoria;
        controller.PlayerVsiuale = visuale;
        controller.AnnullaTiro = close;
        controller.Laser = laser;
        controller.Gamemanager = gm;
        controller.TextNumeroPalle = numeroPalle;
        // Color32 (0, 86, 255, 255) converts to Color (0, 0.337, 1, 1), each byte divided by 255.
        controller.PrePallaWhite = BallPrefab("PrePallaWhite", new Color32(255, 255, 255, 255));
        controller.PrePallaRed = BallPrefab("PrePallaRed", new Color32(255, 0, 0, 255));
        controller.PrePallaBlack = BallPrefab("PrePallaBlack", new Color32(0, 0, 0, 255));
        controller.PrePallaYellow = BallPrefab("PrePallaYellow", new Color32(255, 255, 0, 255));
        controller.PrePallaBlu = BallPrefab("PrePallaBlu", new Color32(0, 86, 255, 255));
        controller.Ball_Active = "Ball_White";

        ParticleSystem effect = Engine.Prefab(New("Esplosione")).AddComponent<ParticleSystem>();
        int[] hits = { 1, 3, 45 };
        for (int i = 0; i < hits.Length; i++)
        {
            // Blocks sit at x = -20 + 20i, that is -20, 0 and 20, at y 40, with 10-unit gaps
            // between their boxes; Blocco1 to Blocco3 get hit 1, 3 and 45.
            GameObject o = New("Blocco" + (i + 1), -20 + 20 * i, 40);
            Box(o, 10, 10);
            BloccoQuadrato blocco = o.AddComponent<BloccoQuadrato>();
            blocco.hit = hits[i];
            blocco.posizioneO = i + 2;
            blocco.posizioneV = 1;
            blocco.Blocco = o.AddComponent<SpriteRenderer>();
            blocco.Blocco.size = new Vector2(10, 10);
            blocco.HitText = o.AddComponent<Text>();
            blocco.dieEffectsPrefab = effect;
        }

        DoubleBall doubleBall = New("DoubleBall", 30, -80).AddComponent<DoubleBall>();
        doubleBall.TextNumeroPalle = numeroPalle;
        doubleBall.CanvasWait = NewCanvas("CanvasWait", 115);
        doubleBall.TextWait = New("TextWait", 0, 0, doubleBall.CanvasWait.gameObject).AddComponent<Text>();

        GameObject audio = New("AudioManager");
        audio.AddComponent<AudioSource>();
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.Traccia1 = new AudioClip { name = "Traccia1" };
        AdManager ad = New("AdManager").AddComponent<AdManager>();
        ad.Gamemanager = gm;
        EndGame end = New("EndGame").AddComponent<EndGame>();
        end.CanvasContinue = NewCanvas("CanvasContinue", -279);
        end.CanvasFinish = NewCanvas("CanvasFinish", 279);
        end.CanvasLastChance = NewCanvas("CanvasLastChance", -279);
        end.TestoScoreFinish = New("TestoScoreFinish", 0, 0, end.CanvasFinish.gameObject).AddComponent<Text>();
        end.Gamemanager = gm;
        end.Admanager = ad;
        end.Audiomanager = audioManager;
        // OkVideo and FailedVideo go through gm.Endgame, so without this link both throw a
        // NullReferenceException.
        gm.Endgame = end;

        GameObject soldiUp = New("SoldiUp", 0, 60);
        soldiUp.AddComponent<SoldiUpFadeAway>().TextUp = soldiUp.AddComponent<Text>();
    }

    static void BuildMainMenu()
    {
        // MainManuManager reads playerShop.dat in its Awake, which Engine.Load sends once this
        // builder returns.
        New("MainManuManager").AddComponent<MainManuManager>();
        ShopButton shop = New("Shop").AddComponent<ShopButton>();
        shop.CanvasShop = NewCanvas("CanvasShop", 0);
        shop.CanvasShop.gameObject.AddComponent<GraphicRaycaster>();
        shop.CanvasInfoPalla = NewCanvas("CanvasInfoPalla", -629);
        shop.PriceBall = New("PriceBall", 0, 0, shop.CanvasInfoPalla.gameObject).AddComponent<Text>();
        shop.ImageBall = New("ImageBall", 0, 20, shop.CanvasInfoPalla.gameObject).AddComponent<RawImage>();
    }
}
