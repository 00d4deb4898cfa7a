/*
 * Builds the map and kitchen as trees of GameObjects and wires their components to one another.
 * Small helpers stack on each other: Make places an object, Picture adds an Image whose sprite is
 * loaded by the object's name, Press adds a Button, and Item adds a square BoxCollider2D and the
 * wanted component. Two statics are shared between builders: Sound sets camera, and Kitchen sets
 * dragLayer before Food, Raw and the items read it. Each scene therefore calls Sound first, and
 * the kitchen must create its drag layer before any draggable item.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes from the game's classes, as the scene files would: scene 0 is the level
/// map, scene 1 the kitchen. The art is blank named sprites and clips. Objects that the player
/// touches have unique names; items and the places they are dragged to carry boxes placed so that a
/// drag onto a place touches it and nothing else.
/// </summary>
public static class Scenes
{
    // The order that each of AllDataFF's orders needs unlocked, as an index of the kitchen's locks
    // (coffee, juicer, eggs, cake, cupcakes, shelf, grill, small grill, pancake, red beans).
    static readonly int[] lockOfOrder = { -1, 0, 1, 0, 2, 3, 4, 5, 5, 6, 6, 7, 7, 7, 8, 9 };

    /// <summary>
    /// Set by Sound and read by the kitchen's draggable items; each scene build overwrites it with
    /// that scene's camera.
    /// </summary>
    static Camera camera;
    /// <summary>
    /// Set in Kitchen and read by Food, which also creates each return spot under this layer's
    /// parent.
    /// </summary>
    static GameObject dragLayer;

    /// <summary>
    /// With a null parent the object is a root. The position is set after parenting and is a world
    /// position, so the given x and y hold whatever the parent's place.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The sprite is looked up in Resources by the object's own name, so a picture and its art
    /// share one name.
    /// </summary>
    static Image Picture(string name, GameObject parent, float x, float y, bool active = true)
    {
        Image image = Make(name, parent, x, y, active).AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    static Text Label(string name, GameObject parent, float x, float y, string text = "")
    {
        Text label = Make(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Press(string name, GameObject parent, float x, float y, UnityAction onClick)
    {
        Button button = Picture(name, parent, x, y).gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The collider is square, 60 by 60 unless a size is given. T is added last, so the Image and
    /// the collider are already on the object when T is attached.
    /// </summary>
    static T Item<T>(string name, GameObject parent, float x, float y, float size = 60) where T : Component, new()
    {
        Image image = Picture(name, parent, x, y);
        image.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return image.gameObject.AddComponent<T>();
    }

    static Sprite Art(string name)
    {
        return Resources.Load<Sprite>(name);
    }

    /// <summary>
    /// Names are numbered from 1, so Arts("bin", 2) loads "bin1" and "bin2".
    /// </summary>
    static Sprite[] Arts(string name, int count)
    {
        return Enumerable.Range(1, count).Select(i => Art(name + i)).ToArray();
    }

    /// <summary>
    /// The numbers are read as x, y pairs, and the spots are numbered from 1: Spots("S", p, 10, 20,
    /// 30, 40) makes S1 at (10, 20) and S2 at (30, 40). An odd trailing number is dropped by the
    /// integer division.
    /// </summary>
    static GameObject[] Spots(string name, GameObject parent, params float[] xy)
    {
        return Enumerable.Range(0, xy.Length / 2).Select(i => Make(name + (i + 1), parent, xy[2 * i], xy[2 * i + 1])).ToArray();
    }

    static T[] Repeat<T>(T value, int count)
    {
        return Enumerable.Repeat(value, count).ToArray();
    }

    /// <summary>
    /// Sets alpha to zero, which hides the picture while its object stays active with its
    /// components.
    /// </summary>
    static void Clear(Component item)
    {
        item.GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }

    static void Sound(GameObject parent)
    {
        // Every scene gets its own sound object, which holds a music source and a sound source.
        GameObject go = Make("SoundManager", parent, 0, 0);
        SoundManager sound = go.AddComponent<SoundManager>();
        sound.musicSource = go.AddComponent<AudioSource>();
        sound.soundSource = go.AddComponent<AudioSource>();
        // Fills each public AudioClip field with a clip named after that field, so a new clip
        // field is covered without changing this code.
        foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(sound, new AudioClip { name = field.Name });
        }
        sound.gamePlay = new[] { new AudioClip { name = "gamePlay1", length = 60 }, new AudioClip { name = "gamePlay2", length = 60 } };
        // The camera sits at the canvas centre, (640, 360). Every builder that hands out camera
        // runs after this line.
        camera = Make("MainCamera", parent, 640, 360).AddComponent<Camera>();
    }

    static ParticleSystem Sparkles(string name, GameObject parent, float x, float y)
    {
        // Created inactive, so nothing shows until the owning component turns it on.
        return Make(name, parent, x, y, false).AddComponent<ParticleSystem>();
    }

    // The refill clock that the cake, the cupcakes and the eggs show once they are used up.
    static void Clock(dynamic refill, string name, GameObject canvas, float x, float y)
    {
        // The cake, the cupcake manager and the egg manager have no shared type here; dynamic
        // binding sets their fields clock, greenBarOfClock and particles by name, and a missing
        // field throws only at run time. The clock starts inactive, its bar is a child of it, and
        // the sparkles sit on the canvas beside it.
        GameObject clock = Picture(name + "Clock", canvas, x, y, false).gameObject;
        refill.clock = clock;
        refill.greenBarOfClock = Picture(name + "ClockBar", clock, x, y);
        refill.particles = Sparkles(name + "Sparkles", canvas, x, y);
    }

    static Shop ShopPanel(GameObject parent, GameManager gameManager, LevelManager levelManager)
    {
        // Map and kitchen each build their own shop: the map passes a null game manager, the
        // kitchen a null level manager.
        Shop shop = Make("Shop", parent, 1200, 600).AddComponent<Shop>();
        shop.gameManager = gameManager;
        shop.levelManager = levelManager;
        shop.coinsText = Label("ShopCoins", shop.gameObject, 1200, 480);
        // Each listener is bound to this shop instance when it is created.
        shop.unlockEverythingButton = Press("UnlockEverything", shop.gameObject, 1200, 700, shop.clickonUnlockAllButton).gameObject;
        shop.removeAdsButton = Press("RemoveAds", shop.gameObject, 1200, 660, shop.clickOnRemoveAdsButton).gameObject;
        shop.unlockAllLevelsButton = Press("UnlockAllLevels", shop.gameObject, 1200, 620, shop.clickonUnlockAllLevelButton).gameObject;
        Press("Restore", shop.gameObject, 1200, 580, shop.clickOnRestore);
        Press("FreeCoins", shop.gameObject, 1200, 540, shop.clickOnGetFreeCoins);
        return shop;
    }

    /// <summary>
    /// Scene 0: thirty level buttons, the loading screen, the shop and the bird.
    /// </summary>
    public static void Map()
    {
        // Sound runs first so that camera belongs to this scene.
        GameObject canvas = Make("Map", null, 640, 360);
        Sound(canvas);
        LevelManager levelManager = Make("LevelMap", canvas, 640, 360).AddComponent<LevelManager>();
        levelManager.loadingScreen = Picture("Loading", canvas, 640, 360, false).gameObject;
        levelManager.loadingBar = Make("LoadingBar", levelManager.loadingScreen, 640, 200);
        // Five parts 40 apart, from x 560 to 720, all hidden at the start.
        Spots("LoadingBarPart", levelManager.loadingBar, 560, 200, 600, 200, 640, 200, 680, 200, 720, 200).ToList().ForEach(part => part.SetActive(false));
        levelManager.level = new Level[30];
        for (int i = 0; i < 30; i++)
        {
            int number = i + 1;
            // Six columns 160 apart and five rows 130 apart: i = 7 gives x = 280, y = 510, the
            // second button of the second row.
            float x = 120 + i % 6 * 160, y = 640 - i / 6 * 130;
            Level level = Picture("Level" + number, levelManager.gameObject, x, y).gameObject.AddComponent<Level>();
            // The button is added disabled; each level starts untappable.
            level.gameObject.AddComponent<Button>().enabled = false;
            level.gameObject.AddComponent<Animation>();
            level.levelManager = levelManager;
            level.text = Label("Level" + number + "Number", level.gameObject, x, y).gameObject;
            Picture("Level" + number + "Sign", level.gameObject, x, y + 30);
            level.starParent = Picture("Level" + number + "Stars", level.gameObject, x, y - 40).gameObject;
            level.starsImage = Picture("Level" + number + "StarFill", level.starParent, x, y - 40);
            level.unmbrellaImage = Picture("Level" + number + "Current", level.gameObject, x + 40, y, false);
            level.starFishImage = Picture("Level" + number + "Locked", level.gameObject, x - 40, y);
            level.completeLevelSprite = Art("levelComplete");
            level.unlockLevelSprite = Art("levelUnlocked");
            level.levelNumber = number;
            // Three levels share each count: levels 1 to 3 get 3 customers and level 30 gets 12.
            // The target is one fewer, and the time is 60 seconds plus 15 per customer, so level 1
            // has 105 s and level 30 has 240 s.
            level.totalCustomers = 3 + i / 3;
            level.targetCustomers = level.totalCustomers - 1;
            level.levelTime = 60 + level.totalCustomers * 15;
            // Caps the count at the table's 16 entries, so levels 16 to 30 all read the whole
            // table.
            level.numberForGiveData = System.Math.Min(number, lockOfOrder.Length);
            // Takes the level's first entries, drops the -1 and keeps each lock once: level 1 gets
            // none, level 3 gets {0, 1} and level 16 gets all ten locks 0 to 9.
            level.indexesOfUnlockingItem = lockOfOrder.Take(level.numberForGiveData).Where(l => l >= 0).Distinct().ToArray();
            level.numberOfItemsToUnlockByThisLevel = level.indexesOfUnlockingItem.Length;
            levelManager.level[i] = level;
        }
        ShopPanel(canvas, null, levelManager);
        BirdFlyAnimation bird = Make("BirdFlight", canvas, 0, 0).AddComponent<BirdFlyAnimation>();
        bird.bird = Picture("Bird", canvas, -100, 690).gameObject;
        // The end spot comes first in the array and the start spot second, both at y 690, off
        // screen at either side.
        bird.pos = new[] { Make("BirdEnd", canvas, 1400, 690).transform, Make("BirdStart", canvas, -100, 690).transform };
    }

    /// <summary>
    /// Scene 1: the kitchen of one level, with its customers, stations, locks and result screens.
    /// </summary>
    public static void Kitchen()
    {
        // Sound comes first so that camera is this scene's camera before any item stores it.
        GameObject canvas = Make("Kitchen", null, 640, 360);
        Sound(canvas);
        Make("OrderData", canvas, 0, 0).AddComponent<OrderData>();
        GameManager gameManager = Make("GameManager", canvas, 0, 0).AddComponent<GameManager>();
        TableManager table = Make("TableManager", canvas, 0, 0).AddComponent<TableManager>();
        StoveManager stoveManager = Make("StoveManager", canvas, 0, 0).AddComponent<StoveManager>();
        CustomerManager customerManager = Make("CustomerManager", canvas, 0, 0).AddComponent<CustomerManager>();
        UnlockingItemManager unlocking = Make("UnlockingItemManager", canvas, 0, 0).AddComponent<UnlockingItemManager>();
        CoinsAnimationManager coinsManager = Make("CoinsAnimationManager", canvas, 0, 0).AddComponent<CoinsAnimationManager>();
        gameManager.tableManager = table;
        gameManager.stoveManager = stoveManager;
        gameManager.customerManager = customerManager;
        gameManager.unlockingItemManager = unlocking;
        // One chained assignment gives the table, stove, customer, unlocking and coins managers
        // the same game manager.
        table.gameManager = stoveManager.gameManager = customerManager.gameManager = unlocking.gameManager = coinsManager.gameManager = gameManager;
        // Must exist before the first Food or Raw call, which stores it and creates spots under
        // its parent, the canvas.
        dragLayer = Make("DragLayer", canvas, 0, 0);

        // The HUD and the target screen.
        UiManager ui = Make("HUD", canvas, 0, 0).AddComponent<UiManager>();
        // The HUD labels sit along y 690; the target screen starts hidden and its Play button is
        // bound to this UI manager.
        ui.gameManager = gameManager;
        ui.timeText = Label("Time", ui.gameObject, 100, 690);
        ui.customersText = Label("Customers", ui.gameObject, 300, 690);
        ui.coinsText = Label("Coins", ui.gameObject, 500, 690);
        ui.scoreText = Label("Score", ui.gameObject, 700, 690);
        ui.targetScreen = Picture("TargetScreen", canvas, 640, 360, false).gameObject;
        ui.levelText = Label("TargetLevel", ui.targetScreen, 640, 420);
        ui.targetText = Label("TargetCustomers", ui.targetScreen, 640, 360);
        Press("Play", ui.targetScreen, 640, 280, ui.clickOnPlay);
        gameManager.uiManager = ui;
        gameManager.adButton = Press("AdButton", canvas, 900, 690, gameManager.clickOnAdButton).gameObject.AddComponent<Animation>();

        // Three customers at the counter, each with its order box, patience bar and coins.
        customerManager.orders = new GameObject[3];
        // Both arrays hold one entry per customer, indexed by customer number.
        coinsManager.coinsAnimation = new CoinsAnimation[3];
        for (int i = 0; i < 3; i++)
        {
            string name = "Customer" + (i + 1);
            // Counter places at x 250, 600 and 950.
            float x = 250 + i * 350, y = 560;
            // Created inactive, so the whole customer with its children is hidden until it is
            // turned on.
            Customer customer = Make(name, canvas, x, y, false).AddComponent<Customer>();
            customer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(240, 200);
            customer.orderManagerFF = customerManager;
            customer.customerNumber = i;
            customer.timeEnter = customer.timeLeave = 1;
            customer.reward = 5;
            // Three spots: the counter place, one off the right edge at 1500 and one off the left
            // at -200, where the person picture starts.
            customer.customersPositions = Spots(name + "Spot", customer.gameObject, x, y, 1500, y, -200, y);
            customer.character = Picture(name + "Person", customer.gameObject, -200, y, false);
            customer.patiencBar = Picture(name + "Patience", customer.gameObject, x, y - 80, false);
            Picture(name + "PatienceFill", customer.patiencBar.gameObject, x, y - 80);
            customer.emojiPositions = Spots(name + "MoodSpot", customer.gameObject, x + 80, y + 80, x + 80, y + 20);
            customer.emoji = Picture(name + "Mood", customer.gameObject, x + 80, y + 80).gameObject;
            customer.bigOrderBox = Picture(name + "Order", customer.gameObject, x - 80, y + 80, false).gameObject;
            customer.rtsItem = Picture(name + "Item", customer.bigOrderBox, x - 100, y + 80, false).gameObject;
            customer.rtsItem.AddComponent<OrderDataFF>();
            customer.coneItem = Picture(name + "Cone", customer.bigOrderBox, x - 60, y + 80, false).gameObject;
            // Six scoop pictures stacked 10 apart upward from y + 60, all hidden inside the hidden
            // cone.
            for (int j = 0; j < 6; j++)
            {
                Picture(name + "Cone" + (j + 1), customer.coneItem, x - 60, y + 60 + j * 10, false).gameObject.AddComponent<OrderDataFF>();
            }
            customer.expressionOfcharacter1 = Arts("girlMood", 3);
            customer.expressionOfcharacter2 = Arts("womanMood", 3);
            customer.expressionOfcharacter3 = Arts("ladyMood", 3);
            customer.expressionOfcharacter4 = Arts("boyMood", 3);
            customer.expressionOfcharacter5 = Arts("manMood", 3);
            customer.expressionOfcharacter6 = Arts("grandpaMood", 3);
            // The reward lives on the canvas, not under the customer, so hiding the customer
            // doesn't hide its coins.
            CoinsAnimation coins = Make(name + "Reward", canvas, x, y).AddComponent<CoinsAnimation>();
            coins.coinsAnimationManager = coinsManager;
            coins.customerNumber = i;
            coins.coins = Picture(name + "Coins", canvas, x, y, false).gameObject;
            coins.startPosition = customer.gameObject;
            coins.coinsCounter = ui.coinsText.gameObject;
            // The customer and the coins manager point at the same animation, one per customer
            // number.
            customer.coinsAnimation = coinsManager.coinsAnimation[i] = coins;
            customerManager.orders[i] = customer.gameObject;
        }

        // The bin.
        Trash trash = Item<Trash>("Bin", canvas, 1220, 400, 120);
        // A 120 by 120 collider makes the bin a larger drop target than the 60 by 60 items.
        trash.gameManager = gameManager;
        trash.binImages = Arts("bin", 2);
        trash.subtractCoinsText = Label("BinPenalty", trash.gameObject, 1220, 400, "-10");
        trash.subtractCoinsText.gameObject.SetActive(false);
        // The end spot, 80 above the bin, comes first and the start spot second.
        trash.positions = new[] { Make("BinPenaltyEnd", trash.gameObject, 1220, 480).transform, Make("BinPenaltyStart", trash.gameObject, 1220, 400).transform };
        gameManager.trash = trash;

        // The cone, its scoops and its toppings.
        GameObject coneStand = Picture("ConeStand", canvas, 80, 380).gameObject;
        // The cone sits on its stand and moves onto dragLayer while held; oldParent records the
        // stand.
        Cone cone = Item<Cone>("Cone", coneStand, 80, 380);
        Picture("ConeWrap", cone.gameObject, 80, 370);
        cone.tableManager = table;
        cone.isMovable = cone.isFree = true;
        // Setting a component's name renames its GameObject, so the cone's object is called "cone"
        // from here on.
        cone.name = "cone";
        cone.isItemPlaced = new bool[4];
        cone.itemPlaced = new GameObject[6];
        cone.coneInformations = Repeat("Garbage", 6);
        // Five spots above the cone, from y 410 up to 450.
        cone.positionObjects = Spots("ConeTopSpot", coneStand, 80, 410, 70, 430, 90, 430, 80, 440, 80, 450);
        cone.basePosition = Make("ConeSpot", coneStand, 80, 380);
        cone.parent = dragLayer;
        cone.oldParent = coneStand;
        cone.mainCamera = camera;
        table.cones = new[] { cone };
        string[] toppingNames = { "Vanilla", "Chocolate", "ChocoChips", "Marshmallow", "Sauce", "Berries" };
        string[] toppingCodes = { "V", "CO", "CC", "MM", "S", "B" };
        Topping[] toppings = new Topping[6];
        for (int i = 0; i < 6; i++)
        {
            // Vanilla and Chocolate sit on the upper row at y 300 and the other four at y 240, 60
            // apart from x 40.
            toppings[i] = Picture(toppingNames[i], canvas, 40 + i * 60, i < 2 ? 300 : 240).gameObject.AddComponent<Topping>();
            toppings[i].name = toppingCodes[i];
            toppings[i].canTapOnItem = true;
            toppings[i].tableManager = table;
            toppings[i].cloneFoodImage = Art(toppingCodes[i]);
            // Only the first two toppings, the ice creams, carry the "IC" tag.
            toppings[i].tag = i < 2 ? "IC" : "Untagged";
        }

        // The coffee machine with two spouts, and the juicer.
        Coffee coffee = Picture("CoffeeMachine", canvas, 330, 380).gameObject.AddComponent<Coffee>();
        // The cup is the draggable part; its collider takes its default size since no size is
        // given here.
        coffee.objectToDrag = Picture("CoffeeCup", coffee.gameObject, 330, 330).gameObject;
        coffee.objectToDrag.AddComponent<BoxCollider2D>();
        coffee.fillingOfDrink = Picture("CoffeeFill", coffee.objectToDrag, 330, 330);
        coffee.fillDrink2 = Picture("CoffeeFill2", coffee.objectToDrag, 330, 330);
        coffee.pouring = Picture("CoffeePour", coffee.gameObject, 330, 360);
        coffee.handle = new[] { Picture("CoffeeHandle1", coffee.gameObject, 300, 440), Picture("CoffeeHandle2", coffee.gameObject, 360, 440) };
        // Each spout's lambda passes its index, 0 or 1, to the same fill method.
        coffee.buttons = new[] { Press("CoffeeSpout1", coffee.gameObject, 300, 420, () => coffee.startFillingDrinks(0)).gameObject, Press("CoffeeSpout2", coffee.gameObject, 360, 420, () => coffee.startFillingDrinks(1)).gameObject };
        coffee.pouringImages = Arts("coffeePour", 2);
        coffee.pouringImages2 = Arts("creamCoffeePour", 2);
        coffee.handleStages = Arts("coffeeHandle", 2);
        coffee.handleStages2 = Arts("creamCoffeeHandle", 2);
        coffee.basePosition = Make("CoffeeCupSpot", canvas, 330, 330);
        Juicer juicer = Picture("Juicer", canvas, 500, 380).gameObject.AddComponent<Juicer>();
        juicer.objectToDrag = Picture("JuiceGlass", juicer.gameObject, 500, 330).gameObject;
        juicer.objectToDrag.AddComponent<BoxCollider2D>();
        juicer.buttons = new[] { Press("JuicerButton", juicer.gameObject, 560, 420, juicer.startFillingDrinks).gameObject };
        juicer.fillingOfDrink = Picture("JuiceFill", juicer.objectToDrag, 500, 330);
        juicer.pouring = Picture("JuicePour", juicer.gameObject, 500, 360);
        juicer.animationImage = Picture("JuicerAnimation", juicer.gameObject, 500, 400);
        juicer.pouringImages = Arts("juicePour", 3);
        juicer.animationSprites = Arts("juicer", 3);
        juicer.basePosition = Make("JuiceGlassSpot", canvas, 500, 330);
        juicer.name = "JU";
        // Both machines share their base class, so one loop sets the drag setup and the start
        // state of each.
        foreach (JuiceAndCoffee machine in new JuiceAndCoffee[] { coffee, juicer })
        {
            machine.tableManager = table;
            machine.oldParent = machine.gameObject;
            machine.parent = dragLayer;
            machine.mainCamera = camera;
            // With raycastTarget off, the machine's body picture no longer catches UI pointer
            // hits.
            machine.GetComponent<Image>().raycastTarget = false;
            // The cup or glass starts gray and its pour picture starts disabled.
            machine.objectToDrag.GetComponent<Image>().color = Color.gray;
            machine.pouring.enabled = false;
        }
        juicer.buttons[0].GetComponent<Image>().raycastTarget = false;

        // The shelf with a bottle and an ice cream, the cake, the cupcakes.
        GameObject shelf = Picture("Shelf", canvas, 700, 330, false).gameObject;
        // The shelf starts hidden, which hides both of its items.
        BottlesAndIceCream bottle = Item<BottlesAndIceCream>("Bottle", shelf, 660, 330);
        BottlesAndIceCream iceCream = Item<BottlesAndIceCream>("IceCream", shelf, 740, 330);
        bottle.name = "BO";
        iceCream.name = "ICB";
        foreach (BottlesAndIceCream ready in new[] { bottle, iceCream })
        {
            ready.tableManager = table;
            ready.newParent = dragLayer;
            ready.oldParent = shelf;
            // The return spot sits under the canvas at the item's own x and y 330, not under the
            // shelf.
            ready.originalPosition = Make(ready.gameObject.name + "Spot", canvas, ready.transform.position.x, 330);
            // Matches each item's child index on the shelf: the bottle is created first, the ice
            // cream second.
            ready.siblingNumber = ready == bottle ? 0 : 1;
            ready.camera = camera;
        }
        GameObject cakePlate = Picture("CakePlate", canvas, 860, 330, false).gameObject;
        // Item must parent the slice to the plate before Food runs, since Food reads that parent
        // as oldParent.
        Cake cake = Food(Item<Cake>("CakeSlice", cakePlate, 860, 330), table);
        Clear(cake);
        cake.parent = cakePlate;
        cake.name = "CK";
        cake.biteImages = Arts("cake", 4);
        Clock(cake, "Cake", canvas, 860, 400);
        GameObject cupCakeTray = Picture("CupCakeTray", canvas, 1000, 330, false).gameObject;
        CupCakeManager cupCakeManager = Make("CupCakeManager", canvas, 0, 0).AddComponent<CupCakeManager>();
        cupCakeManager.gameManager = gameManager;
        Clock(cupCakeManager, "CupCake", canvas, 1000, 400);
        cupCakeManager.cupCakes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three cupcakes at x 960, 1000 and 1040 with 40 by 40 colliders; siblingNumber i
            // matches each one's child index in the otherwise empty tray.
            CupCake cupCake = Food(Item<CupCake>("CupCake" + (i + 1), cupCakeTray, 960 + i * 40, 330, 40), table);
            cupCake.cupCakeManager = cupCakeManager;
            cupCake.name = "CP";
            cupCake.siblingNumber = i;
            cupCake.dragImage = Art("cupCakeHeld");
            cupCake.dragEndImage = Art("cupCake");
            cupCakeManager.cupCakes[i] = cupCake.gameObject;
        }

        // The eggs: tray, boiler and container.
        GameObject eggTray = Picture("EggTray", canvas, 80, 150, false).gameObject;
        EggManager eggManager = Make("EggManager", canvas, 0, 0).AddComponent<EggManager>();
        eggManager.gameManager = gameManager;
        Clock(eggManager, "Egg", canvas, 80, 220);
        eggManager.eggs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Eggs at x 40, 80 and 120, each with a 40 by 40 collider.
            Egg egg = Food(Item<Egg>("Egg" + (i + 1), eggTray, 40 + i * 40, 150, 40), table);
            egg.eggManager = eggManager;
            egg.siblingNumber = i;
            egg.dragImage = Art("eggHeld");
            egg.dragEndImage = Art("boiledEgg");
            eggManager.eggs[i] = egg.gameObject;
        }
        EggBoiler boiler = Item<EggBoiler>("EggBoiler", canvas, 250, 150, 100);
        boiler.gameObject.AddComponent<Animation>();
        boiler.stoveManager = stoveManager;
        boiler.parentForEggs = Make("BoilerEggs", boiler.gameObject, 250, 150).transform;
        // Three slots 20 apart; the free flags below have one entry per slot and must stay the
        // same length.
        boiler.positionsinBoiler = Spots("BoilerSpot", boiler.gameObject, 230, 150, 250, 150, 270, 150).Select(s => s.transform).ToArray();
        boiler.isPositionsFreeInBoiler = Repeat(true, 3);
        boiler.boilerLid = Arts("boilerLid", 2);
        boiler.boilerLidImage = Picture("BoilerLid", boiler.gameObject, 250, 190);
        boiler.eggInTray = Art("eggInBoiler");
        // The stove manager and the table share the same boiler.
        stoveManager.eggBoiler = table.eggBoiler = boiler;
        EggContainer container = Picture("EggContainer", canvas, 380, 150).gameObject.AddComponent<EggContainer>();
        container.gameManager = gameManager;
        container.positionsInContainer = Spots("ContainerSpot", container.gameObject, 360, 150, 400, 150).Select(s => s.transform).ToArray();
        // Two flags for the container's two spots.
        container.isPoistionFree = Repeat(true, 2);
        gameManager.eggContainer = container;

        // The grill with bacon and sausages, the small grill with tomato, onion and broccoli.
        Grill grill = Stove<Grill>("Grill", canvas, 560, stoveManager);
        // Stove places each stove at y 150 with a 120 by 120 collider.
        grill.baconCook = Art("baconCooked");
        grill.baconBurnt = Art("baconBurnt");
        grill.sausagesCook = Art("sausageCooked");
        grill.sausagesBurnt = Art("sausageBurnt");
        table.grill = grill;
        GameObject grillTray = Picture("GrillTray", canvas, 700, 150, false).gameObject;
        // Each Raw item becomes the next child of its tray, so Bacon1 gets siblingNumber 0 and
        // Bacon2 gets 1.
        Raw<Bacon>("Bacon1", grillTray, 670, 180, table);
        Raw<Bacon>("Bacon2", grillTray, 670, 120, table);
        Raw<Sausages>("Sausage1", grillTray, 730, 180, table);
        Raw<Sausages>("Sausage2", grillTray, 730, 120, table);
        SmallGrill smallGrill = Stove<SmallGrill>("SmallGrill", canvas, 860, stoveManager);
        smallGrill.tomatoCook = Art("tomatoCooked");
        smallGrill.tomatoBurnt = Art("tomatoBurnt");
        smallGrill.onionCook = Art("onionCooked");
        smallGrill.onionBurnt = Art("onionBurnt");
        smallGrill.brocolyCook = Art("broccoliCooked");
        smallGrill.brocolyBurnt = Art("broccoliBurnt");
        table.smallGrill = smallGrill;
        GameObject smallGrillTray = Picture("SmallGrillTray", canvas, 1020, 150, false).gameObject;
        Raw<Tomato>("Tomato1", smallGrillTray, 960, 180, table);
        Raw<Tomato>("Tomato2", smallGrillTray, 960, 120, table);
        Raw<Onion>("Onion1", smallGrillTray, 1020, 180, table);
        Raw<Onion>("Onion2", smallGrillTray, 1020, 120, table);
        Raw<Brocoly>("Broccoli1", smallGrillTray, 1080, 180, table);
        Raw<Brocoly>("Broccoli2", smallGrillTray, 1080, 120, table);

        // The pancake and the red beans.
        GameObject panCakePlate = Picture("PanCakePlate", canvas, 1200, 220, false).gameObject;
        // Raw loads the drag art by name; "PanCake" has no trailing digit, so it stays as it is.
        PanCake panCake = Raw<PanCake>("PanCake", panCakePlate, 1200, 220, table);
        panCake.name = "PC";
        panCake.dragEndImage = Art("panCake");
        panCake.parentDragImage = Art("panCakePlateHeld");
        panCake.parentDragEndImage = Art("panCakePlate");
        GameObject redBeansPot = Picture("RedBeansPot", canvas, 1200, 100, false).gameObject;
        RedBeans redBeans = Raw<RedBeans>("RedBeans", redBeansPot, 1200, 100, table);
        redBeans.name = "RB";
        redBeans.dragEndImage = Art("redBeansPortion");
        // The locks, in the order that a level's indexesOfUnlockingItem refers to, and their dialogue.
        unlocking.unlockingItems = new[]
        {
            Lock("CoffeeLock", canvas, 330, 460, coffee.gameObject, coffee.gameObject, 30, unlocking),
            Lock("JuicerLock", canvas, 500, 460, juicer.gameObject, juicer.gameObject, 40, unlocking),
            Lock("EggsLock", canvas, 80, 100, eggTray, null, 50, unlocking),
            Lock("CakeLock", canvas, 860, 280, cakePlate, null, 60, unlocking),
            Lock("CupCakesLock", canvas, 1000, 280, cupCakeTray, null, 70, unlocking),
            Lock("ShelfLock", canvas, 700, 280, shelf, null, 80, unlocking),
            Lock("GrillLock", canvas, 700, 80, grillTray, null, 90, unlocking),
            Lock("SmallGrillLock", canvas, 1020, 80, smallGrillTray, null, 100, unlocking),
            Lock("PanCakeLock", canvas, 1140, 220, panCakePlate, null, 110, unlocking),
            Lock("RedBeansLock", canvas, 1140, 100, redBeansPot, null, 120, unlocking),
        };
        // The ten locks above follow the indices in lockOfOrder; only the coffee machine and the
        // juicer pass a machine, which is the same object as the one unlocked. Prices rise by 10,
        // from 30 to 120.
        unlocking.unlockDialogue = Picture("UnlockDialogue", canvas, 640, 360, false).gameObject;
        unlocking.priceText = Label("UnlockPrice", unlocking.unlockDialogue, 640, 400);
        Press("Buy", unlocking.unlockDialogue, 600, 320, unlocking.clickOnBuy);
        Press("Close", unlocking.unlockDialogue, 680, 320, unlocking.clickOnClose);

        // The tutorial hand and what it points at.
        Tutorial tutorial = Make("Tutorial", canvas, 0, 0).AddComponent<Tutorial>();
        // The hand starts hidden; HandTimer is a bare object with no components added.
        tutorial.hand = Picture("Hand", canvas, 640, 360, false).gameObject;
        tutorial.dummy = Make("HandTimer", canvas, 0, 0);
        tutorial.handsImages = Arts("hand", 2);
        // Eight tutorial targets: the first topping, the cone, the first customer, the third
        // topping, then coffee spout 1 and its cup, the juicer button and its glass.
        gameManager.tutrialObjects = new[] { toppings[0].gameObject, cone.gameObject, customerManager.orders[0], toppings[2].gameObject, coffee.buttons[0], coffee.objectToDrag, juicer.buttons[0], juicer.objectToDrag };

        // The result screens, the rate dialogue and the shop.
        GameComplete results = Make("Results", canvas, 0, 0).AddComponent<GameComplete>();
        results.gameManager = gameManager;
        results.newPosition = Make("ResultSpot", canvas, 640, 360);
        // Both dialogues start at y -300, below the screen, inside hidden panels at the centre;
        // newPosition is the central spot.
        results.levelCompleteDialogue = Picture("LevelComplete", Make("CompletePanel", canvas, 640, 360, false), 640, -300).gameObject;
        results.levelFailDialogue = Picture("LevelFailed", Make("FailPanel", canvas, 640, 360, false), 640, -300).gameObject;
        results.levelCompleteAnim = results.levelCompleteDialogue.AddComponent<Animation>();
        GameObject complete = results.levelCompleteDialogue, fail = results.levelFailDialogue;
        results.starsImages = new[] { Picture("Star1", complete, 580, -240, false), Picture("Star2", complete, 640, -230, false), Picture("Star3", complete, 700, -240, false) };
        foreach (Image star in results.starsImages)
        {
            star.gameObject.AddComponent<Animation>();
        }
        results.starsParticles = Sparkles("StarsSparkles", complete, 640, -240);
        // Index 0 of each pair is on the complete dialogue and index 1 on the fail dialogue.
        results.customersText = new[] { Label("CompleteCustomers", complete, 640, -290), Label("FailCustomers", fail, 640, -290) };
        results.totalCoinsText = new[] { Label("CompleteCoins", complete, 640, -320), Label("FailCoins", fail, 640, -320) };
        Press("Next", complete, 720, -380, results.clickOnNext);
        Press("Replay", complete, 640, -380, results.clickOnReplay);
        Press("Home", complete, 560, -380, results.clickOnHome);
        Press("WatchVideo", complete, 640, -420, results.clickOnWatch);
        // Retry on the fail dialogue calls the same replay method as Replay on the complete
        // dialogue.
        Press("Retry", fail, 680, -380, results.clickOnReplay);
        Press("FailHome", fail, 600, -380, results.clickOnHome);
        results.WatchVedioButton = Press("SkipLevel", fail, 640, -420, results.calickOnSkipLevelWatchVedio).gameObject;
        gameManager.gameComplete = results;
        gameManager.rateDialogue = Picture("RateDialogue", Make("RatePanel", canvas, 640, 360, false), 640, -300).gameObject;
        // The on-screen spot comes first and the off-screen spot second.
        gameManager.rateDialoguePositions = new[] { Make("RateOnScreen", canvas, 640, 360), Make("RateOffScreen", canvas, 640, -300) };
        Press("Like", gameManager.rateDialogue, 560, -340, gameManager.clickOnLikeButton);
        Press("DontLike", gameManager.rateDialogue, 640, -340, gameManager.clickOnDontLikeButton);
        Press("NotNow", gameManager.rateDialogue, 720, -340, gameManager.clickOnNotNow);
        ShopPanel(canvas, gameManager, null);
    }

    static T Stove<T>(string name, GameObject canvas, float x, StoveManager stoveManager) where T : Stove, new()
    {
        // Every stove sits at y 150; only x varies.
        T stove = Item<T>(name, canvas, x, 150, 120);
        stove.stoveManager = stoveManager;
        stove.isFree = true;
        stove.fadeImage = Picture(name + "Cooking", stove.gameObject, x, 150);
        // The cooking picture starts fully transparent.
        Clear(stove.fadeImage);
        stove.parentOfSmoke = Make(name + "SmokeHolder", stove.gameObject, x, 150);
        // The smoke starts inactive, 20 above the stove, under its own holder.
        stove.smoke = Sparkles(name + "Smoke", stove.parentOfSmoke, x, 170);
        return stove;
    }

    // Sets the fields that the kitchen's item classes all have under the same names; the item
    // rests in its holder and goes back to a spot of its own.
    static T Food<T>(T item, TableManager table) where T : Component
    {
        // Relies on dynamic binding, so a type without any of these fields fails only at run time.
        // The item must already have a parent, since that parent becomes oldParent.
        dynamic food = item;
        food.tableManager = table;
        food.newParent = dragLayer;
        food.oldParent = item.transform.parent.gameObject;
        // The return spot is made at the item's current world position under the canvas, so it
        // doesn't add a child to the item's holder.
        food.originalPosition = Make(item.gameObject.name + "Spot", dragLayer.transform.parent.gameObject, item.transform.position.x, item.transform.position.y);
        food.isMovalbe = true;
        food.camera = camera;
        return item;
    }

    static T Raw<T>(string name, GameObject holder, float x, float y, TableManager table) where T : Component, new()
    {
        T item = Food(Item<T>(name, holder, x, y), table);
        dynamic food = item;
        // Item has just made this the holder's last child and Food adds nothing to the holder, so
        // this is the item's own child index.
        food.siblingNumber = holder.transform.childCount - 1;
        // TrimEnd strips every trailing 1 and 2, so "Bacon2" loads "Bacon" and all copies of an
        // item share one drag sprite.
        food.dragImage = Art(name.TrimEnd('1', '2'));
        item.gameObject.AddComponent<Animation>();
        // The raw item stays active but starts invisible.
        Clear(item);
        return item;
    }

    static UnlokingItem Lock(string name, GameObject canvas, float x, float y, GameObject item, GameObject machine, int price, UnlockingItemManager unlocking)
    {
        // Each lock is a picture on the canvas beside the thing it unlocks, with a button added so
        // it can be tapped.
        UnlokingItem itemLock = Picture(name, canvas, x, y).gameObject.AddComponent<UnlokingItem>();
        itemLock.gameObject.AddComponent<Button>();
        itemLock.unlockingItemManager = unlocking;
        itemLock.objectToUnlock = item;
        itemLock.objectNecessaryForRunScript = machine;
        // Here the sparkles are a bare inactive object, not a ParticleSystem.
        itemLock.particles = Make(name + "Sparkles", canvas, x, y, false);
        itemLock.itemOfPrice = price;
        return itemLock;
    }
}
