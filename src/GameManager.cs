/*
 * Runs one level: Start reads the selected level's settings and item unlocks from PlayerPrefs,
 * applies the unlocks and shows the target screen, and startGame then starts the clock and
 * schedules the opening customers on timed coroutines. Each customer who leaves, served or timed
 * out, raises customersInOut and may bring in a replacement order while customerCounter stays
 * within the level total. Delayed completion checks end the level once every customer has left or
 * time has run out, with isLevelEnded letting only one check through. The star result is then
 * reported directly or, if the rating dialogue is shown, after one of its buttons is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    [Header("Managers")]
    public StoveManager stoveManager;
    public TableManager tableManager;
    public EggContainer eggContainer;
    public CustomerManager customerManager;
    public Trash trash;
    public UiManager uiManager;
    public GameComplete gameComplete;
    public UnlockingItemManager unlockingItemManager;
    [Header("GameObjects")]
    public GameObject rateDialogue;
    public GameObject[] rateDialoguePositions;
    public Animation adButton;
    public GameObject[] tutrialObjects;
    [Header("Other Variables")]
    public int coffeeAndJuicerTriggerCounter;
    public int bottleAndIcecreamTriggerCounter;
    public int conTriggerCounter;
    public bool isTimeOut;
    public bool isLevelEnded;
    /// <summary>
    /// Raised only by updateUI and compared with targetCustomers and totalCustomersOfLevel to work
    /// out the star result.
    /// </summary>
    public int serveCustomers;
    public int totalCustomersOfLevel;
    /// <summary>
    /// Customers sent so far, counted by both sendCustomers and commonThingsOnCustomerSend; no
    /// further order loads once it passes totalCustomersOfLevel.
    /// </summary>
    public int customerCounter;
    /// <summary>
    /// Customers who have left, whether served or timed out; the completion check ends the level
    /// once this reaches totalCustomersOfLevel.
    /// </summary>
    public int customersInOut;
    public int targetCustomers;
    public int levelNumber;
    /// <summary>
    /// Exclusive upper bound for random indexes into the "Orders List" array.
    /// </summary>
    public int numberForLoadOrder;
    public int totalLevelTime;
    /// <summary>
    /// Start fills this from per-level keys unless the unlock-all flag is set, and startGame passes
    /// it to the unlocking manager.
    /// </summary>
    public int[] unlockItemIdexNumbers;
    public int unlockItemNumberLength;
    void Start()
    {
        SoundManager.instance.changeTrack(SoundManager.instance.gamePlay[UnityEngine.Random.Range(0, SoundManager.instance.gamePlay.Length)]);
        // The stored selection is zero-based, so a stored 0 gives level 1, which sendCustomers
        // treats as the first tutorial level.
        levelNumber = PlayerPrefs.GetInt(GameConstants.selectedLevelNumber, 0) + 1;
        targetCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers);
        totalCustomersOfLevel = PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers);
        numberForLoadOrder = PlayerPrefs.GetInt(GameConstants.numberForGiveDataToGP);
        totalLevelTime = PlayerPrefs.GetInt(GameConstants.selectedLevelTime);
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 1)
        {
            unlockAllItems();
        }
        else
        {
            // The key is built by appending the level number as text; for each index the loop
            // counter is appended after it, so level 4, item 2 reads the key ending in "42".
            unlockItemNumberLength = PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlock + levelNumber);
            unlockItemIdexNumbers = new int[unlockItemNumberLength];
            for (int i = 0; i < unlockItemNumberLength; i++)
            {
                unlockItemIdexNumbers[i] = PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlockIndex + levelNumber + i);
            }
            unlockingItemManager.unlockItemsWhichAreUnlocked();
        }
        // Play does not start here; the clock and the customers wait for startGame.
        uiManager.showTargetScreen();
        StartCoroutine(playAnimationOfAdButton());
    }
    public void startGame()
    {
        uiManager.startClock(totalLevelTime);
        uiManager.setTotalCustomers(totalCustomersOfLevel);
        unlockingItemManager.thingAvailableOfLevel(unlockItemIdexNumbers);
        // Opening customers arrive 3, 10 and 18 seconds in, for slots 0, 1 and 2; the later two
        // are only scheduled when the level has more than one or more than two customers, so a
        // 2-customer level schedules slots 0 and 1.
        StartCoroutine(sendCustomers(3, 0));
        if (totalCustomersOfLevel > 1)
        {
            StartCoroutine(sendCustomers(10, 1));
        }
        if (totalCustomersOfLevel > 2)
        {
            StartCoroutine(sendCustomers(18, 2));
        }
        StartCoroutine(playAnimationOfAdButton());
    }
    /// <summary>
    /// Checks the components in order (juice and coffee, then bottles and ice cream, then cone) and
    /// handles only the first match. That item is offered to the customer manager as a serving
    /// attempt and then returned to its original position.
    /// </summary>
    public void itemDroped(GameObject item)
    {
        if (item.GetComponent<JuiceAndCoffee>() != null)
        {
            coffeeAndJuicerTriggerCounter = 0;
            if (coffeeAndJuicerTriggerCounter == 0)
            {
                customerManager.itemForServeOrderOM(item);
            }
            if (coffeeAndJuicerTriggerCounter == 1)
            {
                trash.checkIfItemOnTrashThenTrashIt(item);
            }
            item.GetComponent<JuiceAndCoffee>().placeItemOnOriginalPosition();
        }
        else if (item.GetComponent<BottlesAndIceCream>() != null)
        {
            bottleAndIcecreamTriggerCounter = 0;
            if (bottleAndIcecreamTriggerCounter == 0)
            {
                customerManager.itemForServeOrderOM(item);
            }
            if (bottleAndIcecreamTriggerCounter == 1)
            {
                trash.checkIfItemOnTrashThenTrashIt(item);
            }
            item.GetComponent<BottlesAndIceCream>().placeOnOriginalPosition();
        }
        else if (item.GetComponent<Cone>() != null)
        {
            conTriggerCounter = 0;
            if (conTriggerCounter == 0)
            {
                customerManager.itemForServeOrderOM(item);
            }
            if (conTriggerCounter == 1)
            {
                trash.checkIfItemOnTrashThenTrashIt(item);
            }
            item.GetComponent<Cone>().placeOnOriginalPosition();
        }
    }
    public int eggBoiledPlaceInContainer()
    {
        return eggContainer.eggBoiledPlaceInContainer();
    }
    public void placeEggInContainer(GameObject egg, int containerPlaceNumber)
    {
        eggContainer.placeEggInContainer(egg, containerPlaceNumber);
    }
    public void boiledEggServed()
    {
        stoveManager.boiledEggServed();
    }
    /// <summary>
    /// Setting isTimeOut lets the delayed check end the level even while customers remain; open
    /// orders are terminated before the check is scheduled.
    /// </summary>
    public void timeOverDoGameComplete()
    {
        isTimeOut = true;
        customerManager.terminateOrdersTimeOutOM();
        StartCoroutine(commonThingsOnGameComplete(GameConstants.timeForUpdateThings));
    }
    public void unlockAllItems()
    {
        unlockingItemManager.unlockAllThings();
    }
    public void addCoins(int customerReward)
    {
        uiManager.addCoins(customerReward);
    }
    public void updateUI()
    {
        // Counts the serve, then schedules a completion check after the shared delay; that check
        // ends the level only if customersInOut has already reached the total.
        serveCustomers++;
        uiManager.addScore();
        StartCoroutine(commonThingsOnGameComplete(GameConstants.timeForUpdateThings));
    }
    public void timesUpSendNextCustomer(int customerNumber)
    {
        commonThingsOnCustomerSend(customerNumber);
        // After a customer times out, completion is checked after 1 second instead of the shared
        // delay.
        StartCoroutine(commonThingsOnGameComplete(1));
    }
    public void customerServedSendNextIfAvailable(int customerNumber)
    {
        // Unlike timesUpSendNextCustomer, this schedules no completion check.
        commonThingsOnCustomerSend(customerNumber);
    }
    public void commonThingsOnCustomerSend(int customerNumber)
    {
        // The departure is counted, and customerCounter then counts the replacement before the
        // limit check, so it loads only while it stays within the level total: with a total of 5,
        // a counter of 4 becomes 5 and an order loads; a counter of 5 becomes 6 and nothing loads.
        customersInOut++;
        customerCounter++;
        Debug.Log("HEllo");
        if (totalCustomersOfLevel >= customerCounter)
        {
            uiManager.updateCustomerCounter();
            // The integer overload of Random.Range excludes its upper bound, so indexes run from 0
            // to numberForLoadOrder - 1.
            int randomOrderIndex = UnityEngine.Random.Range(0, numberForLoadOrder);
            customerManager.loadOrderOM(customerNumber, OrderData.instance.jsonObject["Orders List"][randomOrderIndex]);
        }
    }
    /// <summary>
    /// Delayed completion check; if the rating dialogue is shown, the result is settled later by
    /// the dialogue buttons instead of here. Only the first check that passes ends the level.
    /// </summary>
    System.Collections.IEnumerator commonThingsOnGameComplete(int time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("No");
        // Passes when every customer has left or time has run out, and only if no earlier check
        // has already ended the level.
        if ((totalCustomersOfLevel <= customersInOut || isTimeOut) && !isLevelEnded)
        {
            isLevelEnded = true;
            Debug.Log("Yes");
            // The clock is stopped before the rating dialogue is requested.
            uiManager.stopTime();
            bool calledRateDialogue = gameComplete.callRatingDialogue();
            if (calledRateDialogue == false)
            {
                // Calls the parameterless overload, which computes the stars and reports the
                // outcome.
                commonThingsOnGameComplete();
            }
        }
    }
    /// <summary>
    /// Star result: 0 means below target, 1 means exactly on target but not all served, 2 means
    /// above target but not all served, and 3 means every customer served. Example: total 5 and
    /// target 3 gives 4 served → 2 and 5 served → 3.
    /// </summary>
    public void commonThingsOnGameComplete()
    {
        int result = 0;
        if (serveCustomers < targetCustomers)
        {
            result = 0;
        }
        else if (serveCustomers == targetCustomers && serveCustomers != totalCustomersOfLevel)
        {
            result = 1;
        }
        else if (serveCustomers >= targetCustomers && serveCustomers != totalCustomersOfLevel)
        {
            result = 2;
        }
        else if (serveCustomers >= targetCustomers && serveCustomers == totalCustomersOfLevel)
        {
            result = 3;
        }
        // Success depends only on reaching the target, and result only sets the star count: with a
        // total of 5 and a target of 3, serving 3 calls levelCompleted(1) and serving 2 calls
        // levelFailed.
        if (serveCustomers >= targetCustomers)
        {
            gameComplete.levelCompleted(result);
        }
        else
        {
            gameComplete.levelFailed();
        }
    }
    /// <summary>
    /// Sends the initial customer for one slot after a delay, unless the level's customers have
    /// all come already; levels 1 to 3 use fixed orders 0, 1 and 2 so their tutorials match.
    /// </summary>
    System.Collections.IEnumerator sendCustomers(int time, int customerNumber)
    {
        yield return new WaitForSeconds(time);
        // Skips this slot if earlier slots and replacements have already brought in the level's
        // total.
        if (customerCounter >= totalCustomersOfLevel)
            yield break;
        uiManager.updateCustomerCounter();
        if (levelNumber == 1)
        {
            customerManager.loadOrderOM(customerNumber, OrderData.instance.jsonObject["Orders List"][0]);
            yield return new WaitForSeconds(4);
            // The flag is stored before the hand is shown, so the tutorial appears only once
            // across plays, and only for the first slot to reach this point after its wait.
            if (PlayerPrefs.GetInt(GameConstants.level1Tutorial + 1) == 0 && levelNumber == 1)
            {
                PlayerPrefs.SetInt(GameConstants.level1Tutorial + 1, 1);
                Tutorial.instance.MoveHandOnPositionAndClick(tutrialObjects[0]);
            }
        }
        else if (levelNumber == 2)
        {
            customerManager.loadOrderOM(customerNumber, OrderData.instance.jsonObject["Orders List"][1]);
            yield return new WaitForSeconds(6);
            // Any running tutorial is turned off before the level 2 hand can appear.
            Tutorial.instance.offTutorial();
            if (PlayerPrefs.GetInt(GameConstants.level2Tutorial + 1) == 0 && levelNumber == 2)
            {
                PlayerPrefs.SetInt(GameConstants.level2Tutorial + 1, 1);
                Tutorial.instance.MoveHandOnPositionAndClick(tutrialObjects[4]);
            }
        }
        else if (levelNumber == 3)
        {
            customerManager.loadOrderOM(customerNumber, OrderData.instance.jsonObject["Orders List"][2]);
            yield return new WaitForSeconds(4);
            if (PlayerPrefs.GetInt(GameConstants.level3Tutorial + 1) == 0 && levelNumber == 3)
            {
                PlayerPrefs.SetInt(GameConstants.level3Tutorial + 1, 1);
                Tutorial.instance.MoveHandOnPositionAndClick(tutrialObjects[6]);
            }
        }
        else
        {
            int randomOrderIndex = UnityEngine.Random.Range(0, numberForLoadOrder);
            customerManager.loadOrderOM(customerNumber, OrderData.instance.jsonObject["Orders List"][randomOrderIndex]);
        }
        // Counted only after the order loads and after any tutorial wait, so during those seconds
        // commonThingsOnCustomerSend still sees the lower count.
        customerCounter++;
    }
    System.Collections.IEnumerator playAnimationOfAdButton()
    {
        // The integer Random.Range gives a pause of 30 to 49 seconds, followed by 10 seconds of
        // animation. The coroutine then restarts itself, so the cycle repeats while this object
        // keeps running it.
        int randTime = UnityEngine.Random.Range(30, 50);
        yield return new WaitForSeconds(randTime);
        adButton.Stop();
        adButton.Play();
        yield return new WaitForSeconds(10);
        adButton.Stop();
        StartCoroutine(playAnimationOfAdButton());
    }
    public void clickOnAdButton()
    {
        ConsoliGSSUtills.logScreen("Ad Button Clicked of Gameplay");
        ConsoliGSSUtills.showAd(3);
        SoundManager.instance.buttonSound(1f);
    }
    public void subtractCoins(int coins)
    {
        uiManager.subtractCoins(coins);
    }
    public void callRateDialogue()
    {
        // The dialogue is shown until Like or Don't Like stores 1 under this key; Not Now leaves
        // the key unset, so the dialogue returns at the next level end.
        if (PlayerPrefs.GetInt("callRateDialogue") == 0)
        {
            rateDialogue.transform.parent.gameObject.SetActive(true);
            // The game is paused only after the 0.3-second slide has finished;
            // commonThingsOnRateDialogue sets the time scale back to 1.
            LeanTween.move(rateDialogue, rateDialoguePositions[0].transform.position, 0.3f).setOnComplete(() =>
            {
                Time.timeScale = 0;
            });
        }
        else
        {
            commonThingsOnGameComplete();
        }
    }
    public void clickOnLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue", 1);
        commonThingsOnRateDialogue("Like Button Pressed from Rate Dialogue");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.melrovik.icecreammaker.cookinggame");
    }
    public void clickOnDontLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue", 1);
        commonThingsOnRateDialogue("Don't Like Button Pressed from Rate Dialogue");
        ConsoliGSSUtills.SendEmail(" Ice Cream Slush Maker- Cooking Game v1.0");
    }
    public void clickOnNotNow()
    {
        commonThingsOnRateDialogue("Not Now Button Pressed from Rate Dialogue");
    }
    public void commonThingsOnRateDialogue(string text)
    {
        // Restores the time scale that callRateDialogue set to 0, before the dialogue slides away
        // and the result is reported.
        Time.timeScale = 1;
        ConsoliGSSUtills.logScreen(text);
        SoundManager.instance.buttonSound(1f);
        // Slides the dialogue to the second stored position, then reports the level result.
        LeanTween.move(rateDialogue, rateDialoguePositions[1].transform.position, 0.3f);
        commonThingsOnGameComplete();
    }
    /// <summary>
    /// Follows the same steps as timeOverDoGameComplete.
    /// </summary>
    public void timeUpOfLevel()
    {
        isTimeOut = true;
        customerManager.terminateOrdersTimeOutOM();
        StartCoroutine(commonThingsOnGameComplete(GameConstants.timeForUpdateThings));
    }
}
