/*
 * Drives each kitchen station with typed player lines, then checks the customer, the item and the
 * station. Open reinstalls, unlocks every item, enters level 1 and sends a test customer with a
 * chosen order to place 1, named Customer2 on screen. Game.Order can add a second one in place 2,
 * named Customer3. Drags move items onto customers, grills, the boiler or the bin, and waits let
 * the game's timers run before the asserts. Every test ends by checking that the engine logged no
 * errors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 6 to 14: each station played as the player does, from a new install with every kitchen
/// item open, in level 1 with one customer of its own (place 0) and the test's customers in
/// places 1 and 2; then the rules the stations rest on.
/// </summary>
public class StationTests
{
    /// <summary>
    /// The order number indexes the "Orders List" of the order data, so it picks what the customer
    /// wants; the tests pair it with a station, for example order 2 with the juicer.
    /// </summary>
    static Customer Open(int order)
    {
        Game.Install();
        // Must follow Install, which deletes all PlayerPrefs, and precede Kitchen, whose
        // Player.Begin builds the kitchen from them.
        PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
        Game.Kitchen(1, 1);
        // Place 1 comes back as Customer2, the name the drags aim at, because Order adds one to
        // the place.
        return Game.Order(1, order);
    }

    /// <summary>
    /// A served customer is marked eaten and the named item is gone; tests serving place 2 pass
    /// Customer3Item.
    /// </summary>
    static void Served(Customer customer, string item = "Customer2Item")
    {
        Assert.True(customer.isEaten);
        Assert.False(Game.Shown(item));
    }

    /// <summary>
    /// Unlike Game.Get there is no null check, so an object not on screen ends the test with a null
    /// reference instead of a message.
    /// </summary>
    static Vector3 At(string name)
    {
        return Engine.Find(name).transform.position;
    }

    // Job 6.
    [Fact]
    public void CoffeeFromItsSpoutIsServedAndTheMachineReopens()
    {
        Customer customer = Open(1);
        // The 3.5 s wait lets the coffee finish; a drink dragged while it still fills stays put,
        // as the rules test below shows.
        Game.Do("click CoffeeSpout1", "wait 3.5", "drag CoffeeMachine Customer2", "wait 1");
        Served(customer);
        Assert.True(Game.Shown("CoffeeCup"));
        // The cup back at its spot and spout 2 taking clicks again show that the machine can make
        // the next coffee.
        Assert.Equal(At("CoffeeCupSpot"), At("CoffeeCup"));
        Assert.True(Game.Get<Image>("CoffeeSpout2").raycastTarget);
        Assert.Empty(Engine.errors);
    }

    // Job 7.
    [Fact]
    public void JuiceIsServedAndTheJuicerReopens()
    {
        Customer customer = Open(2);
        // Six seconds are enough for the juice to be ready before the juicer is dragged.
        Game.Do("click JuicerButton", "wait 6", "drag Juicer Customer2", "wait 1");
        Served(customer);
        // An empty fill shows the juicer reset once its glass is served.
        Assert.Equal(0, Game.Get<Image>("JuiceFill").fillAmount);
        Assert.True(Game.Get<Image>("JuicerButton").raycastTarget);
        Assert.Empty(Engine.errors);
    }

    // Job 8: the bottle fills an order, the ice cream the ready part of an order with a cone.
    [Fact]
    public void BottleAndIceCreamAreServedAndStandReadyAgain()
    {
        Customer bottle = Open(7);
        // Order 8 goes to place 2, so the ice cream is dragged to Customer3 and the bottle to
        // Customer2.
        Customer iceCream = Game.Order(2, 8);
        Game.Do("drag Bottle Customer2", "drag IceCream Customer3", "wait 1");
        Served(bottle);
        Served(iceCream, "Customer3Item");
        // The cone stays shown: the ice cream fills only the ready part of order 8.
        Assert.True(Game.Shown("Customer3Cone"));
        Assert.Equal(At("BottleSpot"), At("Bottle"));
        // Alpha back at 1 shows both items ready to be taken again.
        Assert.Equal(1, Game.Get<Image>("Bottle").color.a);
        Assert.Equal(1, Game.Get<Image>("IceCream").color.a);
        Assert.Empty(Engine.errors);
    }

    // Job 9.
    [Fact]
    public void BaconIsGrilledAndServedAndTheGrillIsFree()
    {
        Customer customer = Open(9);
        // The 3.1 s wait is enough for the bacon to cook, which the next assert confirms before
        // serving.
        Game.Do("drag Bacon1 Grill", "wait 3.1");
        Assert.True(Game.Get<Bacon>("Bacon1").isCooked);
        Game.Do("drag Bacon1 Customer2", "wait 1");
        Served(customer);
        // Serving removes the bacon, frees the grill and clears its smoke.
        Assert.False(Game.Shown("Bacon1"));
        Assert.True(Game.Get<Grill>("Grill").isFree);
        Assert.False(Game.Shown("GrillSmoke"));
        Assert.Empty(Engine.errors);
    }

    // Job 10.
    [Fact]
    public void TomatoIsGrilledAndServedAndTheSmallGrillIsFree()
    {
        Customer customer = Open(11);
        // Same steps as the bacon, on the small grill.
        Game.Do("drag Tomato1 SmallGrill", "wait 3.1");
        Assert.True(Game.Get<Tomato>("Tomato1").isCooked);
        Game.Do("drag Tomato1 Customer2", "wait 1");
        Served(customer);
        Assert.False(Game.Shown("Tomato1"));
        Assert.True(Game.Get<SmallGrill>("SmallGrill").isFree);
        Assert.Empty(Engine.errors);
    }

    // Job 11.
    [Fact]
    public void EggIsBoiledMovedToTheContainerAndServed()
    {
        Customer customer = Open(4);
        // The egg must be in the boiler before the click; an egg added later is not boiled with
        // it, as the last test shows.
        Game.Do("drag Egg1 EggBoiler", "click EggBoiler", "wait 5");
        // Boiling ends with the egg moved under EggContainer.
        Assert.Equal("EggContainer", Engine.Find("Egg1").transform.parent.gameObject.name);
        Game.Do("drag Egg1 Customer2", "wait 1");
        Served(customer);
        Assert.False(Game.Shown("Egg1"));
        // Serving Egg1 leaves place 0 of the container free again.
        Assert.True(Game.Get<EggContainer>("EggContainer").isPoistionFree[0]);
        Assert.Empty(Engine.errors);
    }

    // Job 12.
    [Fact]
    public void CakeSliceIsServedAndTheCakeIsOneSliceShort()
    {
        Customer customer = Open(5);
        Game.Do("drag CakeSlice Customer2", "wait 1");
        Served(customer);
        // The cone stays because order 5 also wants a cone; the cake refill test below makes cones
        // to finish such customers.
        Assert.True(Game.Shown("Customer2Cone"));
        // One slice taken turns the plate from cake1 to cake2.
        Assert.Equal("cake2", Game.Get<Image>("CakePlate").sprite.name);
        Assert.Empty(Engine.errors);
    }

    // Job 13.
    [Fact]
    public void ServedCupCakeIsGone()
    {
        Customer customer = Open(6);
        Game.Do("drag CupCake1 Customer2", "wait 1");
        Served(customer);
        Assert.False(Game.Shown("CupCake1"));
        // Only the served cupcake leaves; the others stay on the tray.
        Assert.True(Game.Shown("CupCake2"));
        Assert.Empty(Engine.errors);
    }

    // Job 14.
    [Fact]
    public void PanCakeAndRedBeansPortionsAreServed()
    {
        Customer panCake = Open(14);
        Customer redBeans = Game.Order(2, 15);
        Game.Do("drag PanCake Customer2", "drag RedBeans Customer3", "wait 1");
        Served(panCake);
        Served(redBeans, "Customer3Item");
        // Each dispenser is back at its spot after its portion is served.
        Assert.Equal(At("PanCakeSpot"), At("PanCake"));
        Assert.Equal(At("RedBeansSpot"), At("RedBeans"));
        Assert.Empty(Engine.errors);
    }

    // Rules.

    // Juice ordered: the glass still filling stays put, a coffee is the wrong drink and comes
    // back full (the spouts stay shut) until the bin empties it.
    [Fact]
    public void DrinkStillFillingOrOfTheWrongKindIsNotServedAndTheBinEmptiesIt()
    {
        Customer customer = Open(2);
        // Both machines start at once; the juicer is dragged before its glass fills, so the
        // customer is not served and the glass stays at its spot.
        Game.Do("click JuicerButton", "click CoffeeSpout1", "drag Juicer Customer2", "wait 1");
        Assert.False(customer.isEaten);
        Assert.Equal(At("JuiceGlassSpot"), At("JuiceGlass"));

        // The coffee is ready after 3 s, but order 2 wants juice: the customer stays unserved, the
        // full cup returns to its spot and spout 2 stays shut.
        Game.Do("wait 3", "drag CoffeeMachine Customer2", "wait 1");
        Assert.False(customer.isEaten);
        Assert.True(Game.Shown("Customer2Item"));
        Assert.Equal(At("CoffeeCupSpot"), At("CoffeeCup"));
        Assert.False(Game.Get<Image>("CoffeeSpout2").raycastTarget);

        // The bin empties the cup and opens the spout again; by the next drag, 1 + 3 + 1 + 1 = 6 s
        // have passed since the juicer started, the same wait the juice test uses, and the juice
        // is served.
        Game.Do("drag CoffeeMachine Bin", "wait 1");
        Assert.True(Game.Get<Image>("CoffeeSpout2").raycastTarget);
        Game.Do("drag Juicer Customer2", "wait 1");
        Served(customer);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void WrongReadyItemReturnsToItsPlace()
    {
        // Order 7 wants the bottle, so the ice cream returns to its spot under Shelf.
        Customer customer = Open(7);
        Game.Do("drag IceCream Customer2", "wait 1");
        Assert.False(customer.isEaten);
        Assert.Equal(At("IceCreamSpot"), At("IceCream"));
        Assert.Equal("Shelf", Engine.Find("IceCream").transform.parent.gameObject.name);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void RawItemDroppedOnABusyGrillGoesBack()
    {
        Open(9);
        // The bacon takes the grill first, so the sausage dropped there keeps no stove and returns
        // to its spot on GrillTray, while the grill stays held by the bacon.
        Game.Do("drag Bacon1 Grill", "drag Sausage1 Grill", "wait 1");
        Sausages sausage = Game.Get<Sausages>("Sausage1");
        Assert.Null(sausage.stoveOccupied);
        Assert.Equal("GrillTray", sausage.transform.parent.gameObject.name);
        Assert.Equal(At("Sausage1Spot"), sausage.transform.position);
        Assert.Equal(Game.Get<Grill>("Grill").gameObject, Game.Get<Bacon>("Bacon1").stoveOccupied);
        Assert.Empty(Engine.errors);
    }

    // Burning is made quicker here: the level's own customer runs out of patience at about 45 s,
    // which ends the level, and the fail screen stops time before 50 s of burning are over.
    [Fact]
    public void BurntGrillItemIsNotServedAndTheBinFreesTheGrill()
    {
        // burntTime is static and shared with the game, so it is saved here and restored in
        // finally; tests run one at a time, so no other test sees the shorter time.
        float burntTime = GameConstants.burntTime;
        GameConstants.burntTime = 5;
        try
        {
            Open(9);
            // With burntTime at 5, twelve seconds on the grill leave the bacon burnt.
            Game.Do("drag Bacon1 Grill", "wait 12");
            Customer customer = Game.Order(2, 9);
            Bacon bacon = Game.Get<Bacon>("Bacon1");
            Assert.True(bacon.isBurnt);
            Game.Do("drag Bacon1 Customer3", "wait 1");
            Assert.False(customer.isEaten);
            // The burnt bacon is refused and stays on the grill.
            Assert.Equal("Grill", bacon.transform.parent.gameObject.name);
            Game.Do("drag Bacon1 Bin", "wait 1");
            Assert.False(Game.Shown("Bacon1"));
            Assert.True(Game.Get<Grill>("Grill").isFree);
            // A second bacon on the freed grill is then served to the same customer.
            Game.Do("drag Bacon2 Grill", "wait 7", "drag Bacon2 Customer3", "wait 1");
            Served(customer, "Customer3Item");
        }
        finally
        {
            GameConstants.burntTime = burntTime;
        }
        Assert.Empty(Engine.errors);
    }

    // A slice taken and dropped on nothing gives its bite back; three served slices empty the
    // cake. Customers 2 and 3 get their cones so that place 1 is free for the third.
    [Fact]
    public void UnservedCakeSliceReturnsItsBiteAndAnEmptyCakeRefills()
    {
        Open(5);
        Game.Order(2, 5);
        // The slice dropped on the bin serves no one, and bitesRemaining reads 0, as after the
        // refill below.
        Game.Do("drag CakeSlice Bin", "wait 1");
        Assert.Equal(0, Game.Get<Cake>("CakeSlice").bitesRemaining);
        Game.Do("drag CakeSlice Customer2", "wait 1", "drag CakeSlice Customer3", "wait 1");
        // Each cone is built by clicking a flavour and a topping; the 4 s wait lets place 1 empty
        // before the third customer is sent there.
        Game.Do("click Vanilla", "click Marshmallow", "drag Cone Customer2", "wait 1");
        Game.Do("click Vanilla", "click Marshmallow", "drag Cone Customer3", "wait 4");
        Customer third = Game.Order(1, 5);
        // The third slice served empties the cake: the clock shows and the slice is disabled.
        Game.Do("drag CakeSlice Customer2", "wait 1");
        Assert.True(third.isEaten);
        Assert.True(Game.Shown("CakeClock"));
        Assert.False(Game.Get<Image>("CakeSlice").enabled);
        // After 11 s the clock is gone and the cake is whole again, with sprite cake1.
        Game.Do("wait 11");
        Assert.False(Game.Shown("CakeClock"));
        Assert.True(Game.Get<Image>("CakeSlice").enabled);
        Assert.Equal(0, Game.Get<Cake>("CakeSlice").bitesRemaining);
        Assert.Equal("cake1", Game.Get<Image>("CakePlate").sprite.name);
        Assert.Empty(Engine.errors);
    }

    // Three customers take the three cupcakes.
    [Fact]
    public void AllCupCakesUsedRefillTheTrayAfterItsClock()
    {
        Open(6);
        Game.Order(2, 6);
        // Two customers take cupcakes 1 and 2; after 3 s place 1 is free for a third, who takes
        // cupcake 3 and empties the tray.
        Game.Do("drag CupCake1 Customer2", "drag CupCake2 Customer3", "wait 3");
        Game.Order(1, 6);
        Game.Do("drag CupCake3 Customer2", "wait 1");
        Assert.True(Game.Shown("CupCakeClock"));
        Assert.False(Game.Shown("CupCake3"));
        // Eleven seconds outlast the clock; all three cupcakes return, the third at its spot.
        Game.Do("wait 11");
        Assert.False(Game.Shown("CupCakeClock"));
        Assert.True(Game.Shown("CupCake1") && Game.Shown("CupCake2") && Game.Shown("CupCake3"));
        Assert.Equal(At("CupCake3Spot"), At("CupCake3"));
        Assert.Empty(Engine.errors);
    }

    // As for the cupcakes; the refilled eggs must be raw ones in the tray.
    // The container has two places: the third boiled egg waits in the boiler for a free one.
    [Fact]
    public void ABoiledEggWaitsInTheBoilerUntilAServedEggFreesAPlace()
    {
        Customer customer = Open(4);
        // Three eggs boil together but the container has two places, so one stays behind.
        Game.Do("drag Egg1 EggBoiler", "drag Egg2 EggBoiler", "drag Egg3 EggBoiler", "click EggBoiler", "wait 5");
        // Egg1 is the one that waits: under BoilerEggs, not movable, and only the first boiler
        // place is still taken.
        Egg waiting = Game.Get<Egg>("Egg1");
        Assert.Equal("BoilerEggs", waiting.transform.parent.gameObject.name);
        Assert.False(waiting.isMovalbe);
        Assert.Equal(new[] { false, true, true }, Game.Get<EggBoiler>("EggBoiler").isPositionsFreeInBoiler);
        // Serving Egg3 frees a container place, and the waiting Egg1 moves into it and becomes
        // movable.
        Game.Do("drag Egg3 Customer2", "wait 1");
        Served(customer);
        Assert.Equal("EggContainer", waiting.transform.parent.gameObject.name);
        Assert.True(waiting.isMovalbe);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AllEggsUsedRefillAfterTheirClockReadyToServeAgain()
    {
        Open(4);
        Game.Order(2, 4);
        Game.Do("drag Egg1 EggBoiler", "drag Egg2 EggBoiler", "drag Egg3 EggBoiler", "click EggBoiler", "wait 5");
        // Egg3 and Egg2 go to two customers, then Egg1, already in the container, goes to a third
        // in place 1, so no egg is left.
        Game.Do("drag Egg3 Customer2", "wait 1", "drag Egg2 Customer3", "wait 3");
        Game.Order(1, 4);
        Game.Do("drag Egg1 Customer2", "wait 1");
        Assert.True(Game.Shown("EggClock"));
        Assert.False(Game.Shown("Egg1"));
        // After the 11 s clock, a new customer in place 1 takes Egg1 and is served, and Egg2 is on
        // screen again.
        Game.Do("wait 11");
        Customer customer = Game.Order(1, 4);
        Game.Do("drag Egg1 Customer2", "wait 1");
        Served(customer);
        Assert.True(Game.Shown("Egg2"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void EggPutInWhileTheBoilerIsOnIsNotBoiledWithTheOthers()
    {
        Open(4);
        // Egg2 goes in 2.5 s into the boil; at 5.5 s after the click Egg1 is boiled while Egg2 is
        // still raw and not in the container.
        Game.Do("drag Egg1 EggBoiler", "click EggBoiler", "wait 2.5", "drag Egg2 EggBoiler", "wait 3");
        Assert.True(Game.Get<Egg>("Egg1").isBoiledEgg);
        Egg late = Game.Get<Egg>("Egg2");
        Assert.False(late.isBoiledEgg);
        Assert.NotEqual("EggContainer", late.transform.parent.gameObject.name);
        Assert.Empty(Engine.errors);
    }
}
