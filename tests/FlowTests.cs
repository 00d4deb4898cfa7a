using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests
{
    // Level 1 with its clock cut short, so the time runs out with nobody served.
    static void RunOutOfTime(int level = 1)
    {
        PlayerPrefs.SetInt(GameConstants.levelNumber + level, 1);
        Player.Begin();
        Game.Do("click Level" + level);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTime, 5);
        Game.Do("wait 1", "click Play", "wait 9");
    }

    static bool OnScreen(string name)
    {
        return Game.Shown(name) && Game.Get<Transform>(name).position.y > 0;
    }

    static void ServeVanillaCone(string customer)
    {
        Game.Do("click Vanilla", "drag Cone " + customer, "wait 0.5");
    }

    [Fact]
    public void ChoosingALevelStoresItsDataAndOpensTheKitchen()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.levelNumber + 5, 1);
        Player.Begin();
        Game.Do("click Level5");
        Assert.True(Game.Shown("Loading"));
        Assert.Equal(4, PlayerPrefs.GetInt(GameConstants.selectedLevelNumber));
        Assert.Equal(120, PlayerPrefs.GetInt(GameConstants.selectedLevelTime));
        Assert.Equal(4, PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers));
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers));
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.numberForGiveDataToGP));
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlock + 5));
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlockIndex + 5 + 2));
        Game.Do("wait 1");
        Assert.False(Game.Shown("Level5"));
        Assert.Equal(5, Game.Get<GameManager>("GameManager").levelNumber);
        Assert.Equal(new[] { 0, 1, 2 }, Game.Get<GameManager>("GameManager").unlockItemIdexNumbers);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void PlayStartsTheClockUnlocksTheLevelsItemsAndSendsTheFirstOrder()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.levelNumber + 2, 1);
        Player.Begin();
        Game.Do("click Level2", "wait 1");
        Assert.Equal("Level 2", Game.Get<Text>("TargetLevel").text);
        Assert.Contains("2 of 3", Game.Get<Text>("TargetCustomers").text);
        Assert.True(Game.Shown("CoffeeLock"));
        Game.Do("click Play");
        Assert.False(Game.Shown("TargetScreen"));
        Assert.False(Game.Shown("CoffeeLock"));
        Assert.Equal("1:45", Game.Get<Text>("Time").text);
        Game.Do("wait 5");
        Assert.Equal("1:40", Game.Get<Text>("Time").text);
        Assert.Equal("1/3", Game.Get<Text>("Customers").text);
        Assert.Equal("YC", Game.Get<Customer>("Customer1").RTS);
        Assert.Equal("YC", Game.Get<OrderDataFF>("Customer1Item").itemName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AnImpatientCustomerLosesRewardLeavesAngryAndTheNextOneComes()
    {
        Game.Install();
        Game.Kitchen(4);
        Game.Do("wait 30");
        Customer customer = Game.Get<Customer>("Customer1");
        Assert.Equal(4, customer.reward);
        Assert.Equal(customer.expresrrions[1], customer.character.sprite);
        Assert.True(Game.Get<Image>("Customer1PatienceFill").fillAmount < 0.5f);
        Game.Do("wait 8");
        Assert.Equal(3, customer.reward);
        Game.Do("wait 20");
        Assert.True(Game.Get<GameManager>("GameManager").customersInOut >= 1);
        Assert.Equal("4/4", Game.Get<Text>("Customers").text);
        Assert.Equal(5, customer.reward);
        Assert.Equal(0, Game.Coins());
        Assert.Empty(Engine.errors);
    }

    // The customer in place 3 runs out of patience with three flavours; the next one there orders
    // two and shows no third.
    [Fact]
    public void TheNextCustomerInAPlaceShowsOnlyItsOwnOrder()
    {
        Game.Install();
        Game.Kitchen(1, 5);
        JsonData order = JsonMapper.ToObject("{\"Timer\": 2, \"Order Array\": [{\"Type\": \"cone\", \"1\": \"C\", \"2\": \"CO\", \"3\": \"CC\"}]}");
        Game.Get<CustomerManager>("CustomerManager").loadOrderOM(2, order);
        Game.Do("wait 2");
        Assert.True(Game.Shown("Customer3Cone3"));
        Game.Do("wait 9");
        Assert.Equal("V", Game.Get<OrderDataFF>("Customer3Cone2").itemName);
        Assert.False(Game.Shown("Customer3Cone3"));
        Assert.Empty(Engine.errors);
    }

    // The last item served in the last second of patience: the customer leaves happy, once.
    [Fact]
    public void AnOrderCompletedAsPatienceRunsOutIsPaidOnce()
    {
        Game.Install();
        Game.Kitchen();
        Game.Do("wait 5");
        Image patience = Game.Get<Image>("Customer1PatienceFill");
        while (patience.fillAmount > 0.03f)
        {
            Game.Do("wait 0.1");
        }
        ServeVanillaCone("Customer1");
        Game.Do("wait 5");
        Assert.False(Game.Get<Customer>("Customer1").isTimeOut);
        Assert.Equal(3, Game.Coins());
        Assert.Equal(1, Game.Get<GameManager>("GameManager").serveCustomers);
        Assert.Empty(Engine.errors);
    }

    // A customer served just before time is up is paid once and the level ends once; one whose
    // order box is opening and one still walking in then turn back without an order.
    [Fact]
    public void TimeUpJustAfterAServeEndsTheLevelOnceAndSendsOffTheCustomersComingIn()
    {
        Game.Install();
        Player.Begin();
        Game.Do("click Level1");
        PlayerPrefs.SetInt(GameConstants.selectedLevelTime, 6);
        Game.Do("wait 1", "click Play", "wait 4.75");
        CustomerManager customerManager = Game.Get<CustomerManager>("CustomerManager");
        customerManager.loadOrderOM(1, OrderData.instance.jsonObject["Orders List"][0]);
        ServeVanillaCone("Customer1");
        Game.Do("wait 0.15");
        customerManager.loadOrderOM(2, OrderData.instance.jsonObject["Orders List"][0]);
        Game.Do("wait 3");
        foreach (string customer in new[] { "Customer2", "Customer3" })
        {
            Assert.False(Game.Shown(customer + "Person") || Game.Shown(customer + "Patience") || Game.Shown(customer + "Order"));
        }
        Game.Do("wait 7");
        Assert.Equal(5, Game.Coins());
        Assert.Equal("1/3", Game.Get<Text>("FailCustomers").text);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.dialogueCounter));
        Assert.False(Game.Shown("SkipLevel"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AConeMadeToOrderIsServedAndTheConeIsEmptiedForTheNext()
    {
        Game.Install();
        Game.Kitchen();
        Game.Do("wait 5", "click Vanilla");
        Cone cone = Game.Get<Cone>("Cone");
        Assert.Equal(new[] { "C", "V" }, cone.coneInformations[..2]);
        Assert.True(Game.Shown("Vanilla(Clone)"));
        Game.Do("drag Cone Customer1", "wait 0.5");
        Assert.True(Game.Get<Customer>("Customer1").isEaten);
        Assert.False(Game.Shown("Customer1Cone"));
        Assert.False(Game.Shown("Vanilla(Clone)"));
        Assert.True(cone.isFree);
        Assert.Equal(new Vector3(80, 380), cone.transform.position);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AConeTakesAScoopFirstAndServesOnlyAnExactMatch()
    {
        Game.Install();
        Game.Kitchen(1, 1);
        Cone cone = Game.Get<Cone>("Cone");
        Customer customer = Game.Order(1, 3);
        Game.Do("click ChocoChips", "wait 0.1");
        Assert.Equal("Garbage", cone.coneInformations[2]);
        Game.Do("click Chocolate", "drag Cone Customer2", "wait 0.5");
        Assert.Equal(3, customer.coneDataInfo.Count);
        Assert.Equal("CO", cone.coneInformations[1]);
        Assert.Equal("wrongMoveClip", SoundManager.instance.soundSource.clip.name);
        Game.Do("click ChocoChips", "click ChocoChips", "wait 0.1");
        int chips = 0;
        for (int i = 0; i < cone.transform.childCount; i++)
        {
            chips += cone.transform.GetChild(i).name == "ChocoChips(Clone)" ? 1 : 0;
        }
        Assert.Equal(1, chips);
        Game.Do("drag Cone Customer2", "wait 0.5");
        Assert.Empty(customer.coneDataInfo);
        Assert.True(Game.Shown("Customer2Item"));
        Game.Do("wait 3", "click Vanilla", "click ChocoChips", "drag Cone Customer1", "wait 0.5");
        Assert.False(Game.Get<Customer>("Customer1").isEaten);
        Assert.Equal(0, Game.Coins());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AWrongConeThrownInTheBinCostsTenCoins()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.totalCoins, 30);
        Game.Kitchen();
        Game.Do("wait 5", "click Chocolate", "drag Cone Bin", "wait 1.2");
        Cone cone = Game.Get<Cone>("Cone");
        Assert.Equal(20, Game.Coins());
        Assert.Equal("20", Game.Get<Text>("Coins").text);
        Assert.True(cone.isFree);
        Assert.Equal("Garbage", cone.coneInformations[1]);
        Assert.False(Game.Get<Customer>("Customer1").isEaten);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AServedCustomerPaysCoinsRaisesTheScoreAndTheNextCustomerComes()
    {
        Game.Install();
        Game.Kitchen();
        Game.Do("wait 5");
        ServeVanillaCone("Customer1");
        Game.Do("wait 1.5");
        Assert.True(Game.Shown("Customer1Coins"));
        Assert.Equal(0, Game.Coins());
        Game.Do("wait 1.5");
        Assert.Equal(5, Game.Coins());
        Assert.Equal("5", Game.Get<Text>("Coins").text);
        Assert.Equal("1", Game.Get<Text>("Score").text);
        Assert.Equal(1, Game.Get<GameManager>("GameManager").serveCustomers);
        Assert.Equal("2/3", Game.Get<Text>("Customers").text);
        Assert.True(Game.Shown("Customer1Person"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ServingEveryCustomerGivesThreeStarsAndNextOpensTheNextLevel()
    {
        Game.Install();
        Game.Kitchen();
        Game.Do("wait 5");
        ServeVanillaCone("Customer1");
        Game.Do("wait 7");
        ServeVanillaCone("Customer1");
        ServeVanillaCone("Customer2");
        Game.Do("wait 8");
        Assert.False(Game.Shown("Customer3Person"));
        Assert.True(OnScreen("LevelComplete"));
        Assert.Equal("3/3", Game.Get<Text>("CompleteCustomers").text);
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.levelStar + 1));
        Assert.True(Game.Shown("Star3"));
        Assert.Equal(Game.Coins().ToString(), Game.Get<Text>("CompleteCoins").text);
        Game.Do("click Next", "wait 0.1");
        Assert.True(Game.Shown("Level2Current"));
        Assert.Equal(1f, Game.Get<Image>("Level1StarFill").fillAmount);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TimeUpFailsTheLevelAndASecondFailOffersTheSkipVideo()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.levelStar + 1, 2);
        RunOutOfTime();
        Assert.True(OnScreen("LevelFailed"));
        Assert.Equal("0/3", Game.Get<Text>("FailCustomers").text);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.levelStar + 1));
        Assert.False(Game.Shown("SkipLevel"));
        Assert.False(Game.Shown("Customer1Person"));
        Game.Do("wait 8");
        Assert.Equal(0, Time.timeScale);
        Game.Do("click Retry", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.Shown("Level1"));
        RunOutOfTime();
        Assert.True(Game.Shown("SkipLevel"));
        Game.Do("click SkipLevel");
        Assert.True(Game.Shown("LevelFailed"));
        Game.Do("wait 1.1");
        Assert.True(Game.Shown("Level2Current"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void StarsFollowHowManyOfTheLevelsCustomersWereServed()
    {
        Game.Install();
        Game.Kitchen();
        GameManager gameManager = Game.Get<GameManager>("GameManager");
        gameManager.totalCustomersOfLevel = 5;
        gameManager.targetCustomers = 3;
        int[] stars = new int[6];
        for (int served = 2; served <= 5; served++)
        {
            gameManager.serveCustomers = served;
            gameManager.commonThingsOnGameComplete();
            stars[served] = PlayerPrefs.GetInt(GameConstants.levelStar + 1);
        }
        Assert.Equal(new[] { 0, 0, 0, 1, 2, 3 }, stars);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheRateDialogueStopsTimeAndLikeOpensTheStoreThenTheResult()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.dialogueCounter, 2);
        RunOutOfTime();
        Assert.True(OnScreen("RateDialogue"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.Shown("LevelFailed"));
        string printed = Game.Do("click Like", "wait 1");
        Assert.Contains("open: https://play.google.com/store/apps/details?id=", printed);
        Assert.Equal(1, Time.timeScale);
        Assert.False(OnScreen("RateDialogue"));
        Assert.True(OnScreen("LevelFailed"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.dialogueCounter));
        Assert.Empty(Engine.errors);
    }

    // Not now leaves the dialogue for its next turn, three results on; Don't like sends an e-mail
    // and the dialogue is not asked again.
    [Fact]
    public void NotNowAsksAgainOnTheNextTurnAndAnAnswerEndsTheDialogue()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.dialogueCounter, 2);
        RunOutOfTime();
        Game.Do("click NotNow", "wait 1");
        Assert.True(OnScreen("LevelFailed"));
        RunOutOfTime();
        Assert.False(OnScreen("RateDialogue"));
        RunOutOfTime();
        Assert.True(OnScreen("RateDialogue"));
        Assert.Contains("e-mail: ", Game.Do("click DontLike", "wait 1"));
        Assert.True(OnScreen("LevelFailed"));
        for (int result = 0; result < 3; result++)
        {
            RunOutOfTime();
            Assert.False(OnScreen("RateDialogue"));
            Assert.True(OnScreen("LevelFailed"));
        }
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AdsShowOnEverySecondResultOnHomeAndOnTheAdButton()
    {
        Game.Install();
        RunOutOfTime();
        Assert.DoesNotContain("ad: interstitial", Game.output.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.adsCounter));
        Assert.Contains("ad: interstitial 1", Game.Do("click FailHome", "wait 0.1"));
        RunOutOfTime();
        Assert.Contains("ad: interstitial 2", Game.output.ToString());
        Game.Kitchen();
        Assert.Contains("ad: interstitial 3", Game.Do("click AdButton"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ARewardedVideoOnTheResultGivesTwentyCoins()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.totalCoins, 7);
        Player.Begin();
        Game.Do("click Level1");
        PlayerPrefs.SetInt(GameConstants.selectedLevelTime, 5);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTargetCustomers, 0);
        Game.Do("wait 1", "click Play", "wait 9", "click WatchVideo");
        Assert.Equal(7, Game.Coins());
        Game.Do("wait 1.1");
        Assert.Equal(27, Game.Coins());
        Assert.Equal("27", Game.Get<Text>("CompleteCoins").text);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.levelStar + 1));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ALockBoughtWithEnoughCoinsStaysOpenAndTooFewCoinsOpenNothing()
    {
        Game.Install();
        PlayerPrefs.SetInt(GameConstants.totalCoins, 100);
        Game.Kitchen();
        Game.Do("click GrillLock");
        Assert.Equal("90", Game.Get<Text>("UnlockPrice").text);
        Game.Do("click Buy");
        Assert.Equal(10, Game.Coins());
        Assert.False(Game.Shown("UnlockDialogue"));
        Assert.False(Game.Shown("GrillLock"));
        Assert.True(Game.Shown("Bacon1"));
        Game.Do("click SmallGrillLock", "click Buy");
        Assert.Equal(10, Game.Coins());
        Assert.True(Game.Shown("SmallGrillLock"));
        Assert.False(Game.Shown("Tomato1"));
        Game.Kitchen();
        Assert.False(Game.Shown("GrillLock"));
        Assert.True(Game.Shown("SmallGrillLock"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void UnlockEverythingOpensEveryLockOnlyWhenPaid()
    {
        Game.Install();
        Game.Kitchen();
        Game.Do("click UnlockEverything");
        Assert.True(Game.Shown("RedBeansLock"));
        PELDERIXInAppPurchases.paidByTest.Add(GameConstants.unlockEverythingKey);
        Game.Do("click UnlockEverything");
        foreach (UnlokingItem itemLock in Game.Get<UnlockingItemManager>("UnlockingItemManager").unlockingItems)
        {
            Assert.False(itemLock.gameObject.activeSelf);
        }
        Assert.True(Game.Get<Image>("CoffeeMachine").raycastTarget);
        Assert.False(Game.Get<Button>("UnlockEverything").enabled);
        Game.Kitchen(1);
        Assert.False(Game.Shown("PanCakeLock"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheShopSellsOnlyWhenPaidRestoresAndGivesFreeCoinsForAVideo()
    {
        Game.Install();
        Game.Do("click UnlockAllLevels", "click RemoveAds", "click Restore");
        Assert.True(Game.Shown("Level30Locked"));
        Assert.True(Game.Get<Button>("RemoveAds").enabled);
        PELDERIXInAppPurchases.paidByTest.Add(GameConstants.unlockAllLevel);
        Game.Do("click Restore");
        Assert.True(Game.Get<Button>("Level30").enabled);
        Assert.False(Game.Shown("Level30Locked"));
        Assert.False(Game.Get<Button>("UnlockAllLevels").enabled);
        Game.Do("click FreeCoins");
        Assert.Equal(0, Game.Coins());
        Game.Do("wait 1.1");
        Assert.Equal(20, Game.Coins());
        Assert.Equal("20", Game.Get<Text>("ShopCoins").text);
        PELDERIXInAppPurchases.paidByTest.Add(GameConstants.removeAdsKey);
        Game.Do("click RemoveAds");
        Assert.False(Game.Get<Button>("RemoveAds").enabled);
        Game.Kitchen();
        Assert.DoesNotContain("ad: interstitial", Game.Do("click AdButton"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheTutorialHandShowsEachStepOfLevelOneOnce()
    {
        Game.Install();
        Game.Kitchen();
        Game.Do("wait 7.5");
        Assert.True(Game.Shown("Hand"));
        Assert.Equal(Game.Get<Transform>("Vanilla").position, Game.Get<Transform>("Hand").position);
        Game.Do("click Vanilla");
        Assert.True(Game.Shown("Hand"));
        Assert.Equal("Cone", Game.Get<Tutorial>("Tutorial").fromObject.name);
        Game.Do("drag Cone Customer1");
        Assert.False(Game.Shown("Hand"));
        Game.Kitchen();
        Game.Do("wait 8", "click Vanilla", "wait 1");
        Assert.False(Game.Shown("Hand"));
        Assert.Empty(Engine.errors);
    }

    // Level 2 points at a coffee spout and level 3 at the juicer, then at the drink to drag.
    [Fact]
    public void TheHandShowsTheCoffeeStepsInLevelTwoAndTheJuiceStepsInLevelThree()
    {
        Game.Install();
        string[] buttons = { "CoffeeSpout1", "JuicerButton" };
        string[] drinks = { "CoffeeCup", "JuiceGlass" };
        string[] machines = { "CoffeeMachine", "Juicer" };
        for (int step = 0; step < 2; step++)
        {
            Game.Kitchen(step + 2);
            Game.Do("wait 9.5");
            Assert.Equal(Game.Get<Transform>(buttons[step]).position, Game.Get<Transform>("Hand").position);
            Game.Do("click " + buttons[step], "wait 6");
            Assert.Equal(drinks[step], Game.Get<Tutorial>("Tutorial").fromObject.name);
            Game.Do("drag " + machines[step] + " Customer1", "wait 0.5");
            Assert.False(Game.Shown("Hand"));
            Assert.True(Game.Get<Customer>("Customer1").isEaten);
        }
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheKitchenPlaysAGameplayTrackAndTheEffectsGoThroughTheSoundManager()
    {
        Game.Install();
        Assert.False(SoundManager.instance.musicSource.isPlaying);
        Game.Kitchen();
        Assert.True(SoundManager.instance.musicSource.isPlaying);
        Assert.StartsWith("gamePlay", SoundManager.instance.musicSource.clip.name);
        Game.Do("wait 3.1");
        Assert.Equal("customerInClip", SoundManager.instance.soundSource.clip.name);
        Game.Do("click Vanilla");
        Assert.Equal("itemPlacementClip", SoundManager.instance.soundSource.clip.name);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheBirdCrossesTheMapAgainAndAgainAndTheAdButtonAnimatesNowAndThen()
    {
        Game.Install();
        Transform bird = Game.Get<Transform>("Bird");
        Game.Do("wait 4.5");
        Assert.InRange(bird.position.x, 500, 800);
        Game.Do("wait 4.6");
        Assert.InRange(bird.position.x, -100, 50);
        Game.Do("wait 4.5");
        Assert.InRange(bird.position.x, 500, 800);
        Game.Kitchen();
        Animation adButton = Game.Get<Animation>("AdButton");
        bool animated = false;
        for (int second = 0; second < 60 && !animated; second++)
        {
            Game.Do("wait 1");
            animated = adButton.isPlaying;
        }
        Assert.True(animated);
        Assert.Empty(Engine.errors);
    }
}
