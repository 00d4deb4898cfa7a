/*
 * Runs one customer visit at a counter seat. assignOrder resets the per-visit state from a JSON
 * order that holds a "Timer" and an "Order Array", then walks the character in. When the walk-in
 * ends, the order box fills open and showOrder shows the cone flavours and the RTS item and starts
 * the patience countdown. Serving items, the countdown reaching zero, or
 * sendAllCustomersBackTimesUp leads to disAppearCustomer, which closes the box. sendCustomerBack
 * then pays coins if anything was eaten and walks the character out. The flags isLeaving,
 * isTimeOut and isEaten are shared by these steps, and assignOrder clears them for each new
 * customer.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Customer : MonoBehaviour
{
    //Manager
    public CustomerManager orderManagerFF;

    //For Load data at runtime
    public JsonData dataForLoad;

    //Other Variables
    public int customerNumber;
    /// <summary>
    /// Index 0 to 5 picks the sprite set in updateCustomerExpression; values below 3 pick the
    /// female voice lines and higher values pick the male ones.
    /// </summary>
    public int chNumber;
    public int orderLength;
    /// <summary>
    /// Coins paid on leaving when something was eaten: 5 at arrival, 4 once the timer is below
    /// half, 3 once it is below a quarter.
    /// </summary>
    public int reward;
    /// <summary>
    /// Seconds read from the order's "Timer"; runCustomerTime counts it down by one each second.
    /// </summary>
    public int timeOfOrder;
    /// <summary>
    /// Flavour names of the current cone order; entry k matches child k of coneItem.
    /// </summary>
    public List<string> coneDataInfo = new List<string>();
    public bool isPlateOrder;
    public int totalAmount;
    public string RTS;
    /// <summary>
    /// Set only when the countdown reaches zero; it chooses the angry exit and the timeout report
    /// to the manager.
    /// </summary>
    public bool isTimeOut;
    /// <summary>
    /// Handle of the running countdown, kept so that order completion and disAppearCustomer can
    /// stop it.
    /// </summary>
    public Coroutine orderCoroutines;
    public bool isTriggerWithOtherObject;
    public bool isLeaving;

    //emoji
    public GameObject emoji;
    /// <summary>
    /// Index 0 is where the emoji starts; index 1 gives the height it drifts to over the whole
    /// timer.
    /// </summary>
    public GameObject[] emojiPositions;

    //PatiencBar
    public Image patiencBar;
    public Image character;

    //transforms
    public GameObject[] customersPositions;
    public GameObject bigOrderBox;
    public GameObject rtsItem;
    public GameObject coneItem;
    public bool isEaten;
    /// <summary>
    /// Index into expresrrions: 0 on arrival, 1 below half the timer, 2 below a quarter.
    /// </summary>
    public int expressionState;
    

    //Sprites
    public Sprite[] expresrrions;
    public Sprite[] expressionOfcharacter1;
    public Sprite[] expressionOfcharacter2;
    public Sprite[] expressionOfcharacter3;
    public Sprite[] expressionOfcharacter4;
    public Sprite[] expressionOfcharacter5;
    public Sprite[] expressionOfcharacter6;

    /// <summary>
    /// Durations, in seconds, of the walk-in tween and of the first walk-out tween.
    /// </summary>
    public float timeEnter;
    public float timeLeave;

    public CoinsAnimation coinsAnimation;

    private void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherObject = true;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        
        isTriggerWithOtherObject = false;
    }
    /// <summary>
    /// Maps body numbers 0 to 5 onto the six sprite sets; any other number leaves the previous
    /// customer's set in place.
    /// </summary>
    private void updateCustomerExpression(int bodyNumber)
    {
        if (bodyNumber == 0)
        {
            expresrrions = expressionOfcharacter1 ;
        }

        else if (bodyNumber == 1)
        {
            expresrrions =expressionOfcharacter2;
        }

        else if (bodyNumber == 2)
        {
            expresrrions = expressionOfcharacter3;
        }
       
        else if (bodyNumber ==3)
        {
            expresrrions = expressionOfcharacter4;
        }
        
        else if (bodyNumber ==4)
        {
            expresrrions = expressionOfcharacter5;
        }
        
        else if (bodyNumber == 5)
        {
            expresrrions = expressionOfcharacter6;
        }
    }


    /// <summary>
    /// Expects orderArray to hold an integer "Timer" and an "Order Array" list; for example, a
    /// Timer of 30 gives a 30-second countdown.
    /// </summary>
    public void assignOrder(JsonData orderArray, int characterNumber)
    {
        chNumber = characterNumber;
        updateCustomerExpression(chNumber);
        // Resets the per-visit state, because the same Customer object is reused for every
        // customer in this slot; the reward starts full at 5 until the mood lowers it.
        expressionState = 0;
        reward = 5;
        isLeaving = false;
        isTimeOut = false;
        totalAmount = 0;
        isEaten = false;
        character.sprite = expresrrions[0];
        timeOfOrder = (int)orderArray["Timer"];
        orderLength = orderArray["Order Array"].Count;
        dataForLoad = orderArray;
        
        character.gameObject.SetActive(true);
        // The emoji drifted down during the last visit, so it goes back to its start position.
        emoji.transform.position = emojiPositions[0].transform.position;
        SoundManager.instance.customerInSound(1);
        // The patience fill was drained by the last countdown, so it is refilled before the
        // walk-in.
        patiencBar.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
        // The order box opens only when this walk-in completes; disAppearCustomer cancels this
        // tween if the customer is sent off early.
        LeanTween.move(character.gameObject, customersPositions[0].transform.position, timeEnter).setOnComplete(()=> {
            bigOrderBox.SetActive(true);
            StartCoroutine(runOrderBoxOpenAnimation(GameConstants.orderBoxAnimationTime));
        });
    }

    /// <summary>
    /// Fills the box in steps of 0.1 s, with fill = 1 − remaining/total; for a total of 1.0 the
    /// fill goes 0.1, 0.2 and so on up to about 1 over ten steps.
    /// </summary>
    private IEnumerator runOrderBoxOpenAnimation(float animTime)
    {
        float time =animTime;
        float boxAnimRatio = 0;
        while (true)
        {
            animTime -= 0.1f;
            boxAnimRatio = animTime / time;
            float increaseRatio = 1-boxAnimRatio;
            bigOrderBox.GetComponent<Image>().fillAmount = increaseRatio;
            if (animTime <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        
        // A quick pop to 1.2 scale and back, 0.05 s each way, before the order appears.
        LeanTween.scale(bigOrderBox, new Vector3(1.2f, 1.2f, 1.2f), 0.05f).setOnComplete(()=> {
            LeanTween.scale(bigOrderBox, Vector3.one, 0.05f).setOnComplete(() => {
                showOrder();
            });
        });
    }


    public void showOrder()
    {
        // A box that ends its opening after the level sent this customer off shows no order.
        if (isLeaving)
            return;
        for (int i = 0; i < orderLength; i++)
        {
            // Each entry is handled by its "Type" value; entries that are neither "cone" nor "RTS"
            // show nothing.
            if (dataForLoad["Order Array"][i]["Type"].ToString() == "cone")
            {
                coneItem.SetActive(true);
                // j starts at 1 because element 0 of a cone entry is read as its Type and the rest
                // are flavour names. For example, a Type and two flavours give Count 3 and fill
                // children 0 and 1.
                for (int j = 1; j < dataForLoad["Order Array"][i].Count; j++)
                {
                    coneDataInfo.Add((string)dataForLoad["Order Array"][i][j]);
                    // coneDataInfo[j-1] lines up only if the list was empty when this cone began;
                    // the serve, hide and leave paths clear it.
                    coneItem.transform.GetChild(j-1).GetComponent<OrderDataFF>().itemName = coneDataInfo[j-1];
                    coneItem.transform.GetChild(j - 1).gameObject.SetActive(true);
                    // The sprite is loaded from Resources under the flavour name itself.
                    coneItem.transform.GetChild(j - 1).GetComponent<Image>().sprite = Resources.Load<Sprite>(coneDataInfo[j - 1]);
                }
            }
            if (dataForLoad["Order Array"][i]["Type"].ToString() == "RTS")
            {
                RTS = (string)dataForLoad["Order Array"][i]["Image name"];
                rtsItem.SetActive(true);
                rtsItem.GetComponent<OrderDataFF>().itemName = RTS;
                rtsItem.GetComponent<Image>().sprite = Resources.Load<Sprite>(RTS);
            }
        }
        // The patience countdown starts only once the order is visible.
        orderCoroutines =StartCoroutine(runCustomerTime(timeOfOrder));
    }


    /// <summary>
    /// Hides every grandchild and disables its Image, and hides each child that has children; a
    /// child with no children of its own is left as it is.
    /// </summary>
    public void doOffAllThings()
    {
        
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
                transform.GetChild(i).GetChild(j).gameObject.SetActive(false);
                transform.GetChild(i).GetChild(j).GetComponent<Image>().enabled = false;
            }
        }
        coneDataInfo.Clear();
    }

    public void runWaitVoiceExpression()
    {
        // chNumber below 3 picks the female voice; the same split is used in the happy, angry,
        // countdown and leaving code.
        if (chNumber < 3)
        {
            SoundManager.instance.femaleWaitingSound(0.5f);
        }
        else
        {
            SoundManager.instance.maleWaitingSound(0.5f);
        }
    }

    public void runHappyVoiceOvers()
    {
        if (chNumber < 3)
        {
            SoundManager.instance.femaleHappySound(0.5f);
        }
        else
        {
            SoundManager.instance.maleHappySound(0.5f);
        }
    }

    public void runAngryVoiceOvers()
    {
        if (chNumber < 3)
        {
            SoundManager.instance.femaleAngrySound(0.5f);
        }
        else
        {
            SoundManager.instance.maleAngrySound(0.5f);
        }
    }

    public void RTSRecievedRemoveIt()
    {
        // isEaten makes sendCustomerBack pay coins, even if the rest of the order is never served.
        isEaten = true;
        RTS = string.Empty;
        rtsItem.SetActive(false);
        checkIfOrderCompleted();
    }

    public void coneRecievedRemoveit()
    {
        isEaten = true;
        coneDataInfo.Clear();
        coneItem.SetActive(false);
        // The flavour slots are hidden too, so the next cone shows only its own flavours.
        for (int i = 0; i < coneItem.transform.childCount; i++)
        {
            coneItem.transform.GetChild(i).gameObject.SetActive(false);
        }
        checkIfOrderCompleted();
    }

    /// <summary>
    /// Plays the happy voice for every served item, then returns while the RTS item or the cone is
    /// still visible. If bigOrderBox has no children, the loop never runs and the order counts as
    /// complete.
    /// </summary>
    public void checkIfOrderCompleted()
    {
        runHappyVoiceOvers();
        for (int i = 0; i < bigOrderBox.transform.childCount; i++)
        {
            if (rtsItem.activeSelf)
                return;
            if (coneItem.activeSelf)
                return;
        }
        // The order is complete, so the patience timer stops and cannot send the customer off too.
        StopCoroutine(orderCoroutines);
        // After one second the customer leaves.
        StartCoroutine(customerHasEatenAll(1));
    }

    IEnumerator customerHasEatenAll(int time)
    {
        yield return new WaitForSeconds(time);
        disAppearCustomer();
    }

    public void sendAllCustomersBackTimesUp()
    {
        // Only customers whose character is visible are sent off, with no delay; isTimeOut stays
        // false, so no timeout report follows.
        if (character.gameObject.activeSelf)
        {
            
            StartCoroutine(customerHasEatenAll(0));
        }
    }

    /// <summary>
    /// Ticks once per second. For a cTime of 20, halfTime is 10 and quarterTime is 5: ticks 9 to 6
    /// set mood 1 and reward 4, ticks 4 to 0 set mood 2 and reward 3, and 0 ends the visit.
    /// </summary>
    IEnumerator runCustomerTime(float cTime)
    {
        float time =cTime;
        float halfTime = cTime / 2;
        float quarterTime = halfTime / 2;
        float patienceBarRatio;
        isTimeOut = false;
        int voiceCounter = 0;
        patiencBar.gameObject.SetActive(true);
        // The emoji drifts for the full timer, so it reaches position 1 when the patience runs
        // out.
        LeanTween.moveY(emoji.gameObject, emojiPositions[1].transform.position.y, cTime);
        while (true)
        {
            cTime--;
            voiceCounter++;
            patienceBarRatio = cTime / time;
            patiencBar.transform.GetChild(0).GetComponent<Image>().fillAmount = patienceBarRatio;
            // Every 15 ticks a waiting line plays, unless the shared sound source is already
            // playing something.
            if (voiceCounter==15)
            {
                if (!SoundManager.instance.soundSource.isPlaying)
                {
                    if (chNumber < 3)
                    {
                        SoundManager.instance.femaleWaitingSound(0.5f);
                    }
                    else
                    {
                        SoundManager.instance.maleWaitingSound(0.5f);
                    }
                }
                voiceCounter = 0;
            }
            // When cTime equals quarterTime exactly, neither branch matches and the sprite stays
            // unchanged for that tick.
            if (cTime < halfTime&& cTime>quarterTime)
            {
                expressionState = 1;
                reward = 4;
                character.GetComponent<Image>().sprite = expresrrions[expressionState];
            }
            else if (cTime < quarterTime)
            {
                expressionState = 2;
                reward = 3;
                character.GetComponent<Image>().sprite = expresrrions[expressionState];
            }
            // At zero the loop exits at once, without the one-second wait.
            if (cTime <= 0)
            {
                isTimeOut = true; 
                
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        // isTimeOut is true here, so disAppearCustomer does not stop this coroutine, which is the
        // one running it.
        disAppearCustomer();
    }

    public void disAppearCustomer()
    {
        
        // A customer who is already leaving is not sent off a second time, which would pay again.
        if (isLeaving)
            return;
        isLeaving = true;
        // Stops a walk-in still under way, so its end does not open the order after the customer left.
        LeanTween.cancel(character.gameObject);
       // When the level sends the customer off, the running timer has to be stopped; otherwise it
       // would later call disAppearCustomer a second time.
       if(!isTimeOut)
        {
          StopCoroutine(orderCoroutines);
            isTimeOut = false;
        }
        // Hides the patience bar and clears the order data, so nothing from this order carries
        // into the next one.
        patiencBar.gameObject.SetActive(false);
        coneDataInfo.Clear();
        RTS = "Gb";
        for (int i = 0; i < bigOrderBox.transform.childCount; i++)
        {
            bigOrderBox.transform.GetChild(i).gameObject.SetActive(false);
        }
        // The flavour slots go off too, so a shorter next order shows none of this one's flavours.
        for (int i = 0; i < coneItem.transform.childCount; i++)
        {
            coneItem.transform.GetChild(i).gameObject.SetActive(false);
        }
        
        // Stops the emoji's drift, because the countdown no longer runs.
        LeanTween.cancel(emoji);       
        LeanTween.scale(bigOrderBox, new Vector3(1.2f, 1.2f, 1.2f), 0.05f).setOnComplete(() => {
            LeanTween.scale(bigOrderBox, Vector3.one, 0.05f).setOnComplete(() => {
                StartCoroutine(runOrderBoxCloseAnimation(GameConstants.orderBoxAnimationTime));
            });
        });
    }

    /// <summary>
    /// Drains the box fill from 1 to 0 with the same 0.1 s steps used for opening, then hides the
    /// box and sends the customer back.
    /// </summary>
    private IEnumerator runOrderBoxCloseAnimation(float animTime)
    {
        float time = animTime;
        float boxAnimRatio = 0;
        while (true)
        {
            animTime -= 0.1f;
            boxAnimRatio = animTime / time;
            bigOrderBox.GetComponent<Image>().fillAmount = boxAnimRatio;
            if (animTime <= 0)
            {
                
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        bigOrderBox.SetActive(false);
        sendCustomerBack();
    }

    public void sendCustomerBack()
    {
        // A timed-out customer leaves with the angry voice and the sprite of the mood they
        // reached.
        if (isTimeOut)
        {
            if (chNumber < 3)
            {
                SoundManager.instance.femaleAngrySound(0.5f);
            }
            else
            {
                SoundManager.instance.maleAngrySound(0.5f);
            }
             character.GetComponent<Image>().sprite = expresrrions[expressionState];
        }

        if (isEaten)
        {
            // The reward is the one set by the last mood change; for example, a customer served
            // below half the timer earns 4.
            coinsAnimation.customerReward = reward;
            coinsAnimation.giveCoins();
        }
        SoundManager.instance.customerOutSound(1);
        // Walks out, hides the character, and moves it to position 2 in 0.1 s while it is hidden,
        // then waits.
        LeanTween.move(character.gameObject, customersPositions[1].transform.position, timeLeave).setOnComplete(()=> {
            character.gameObject.SetActive(false);
            LeanTween.move(character.gameObject, customersPositions[2].transform.position,0.1f).setOnComplete(()=> {
                StartCoroutine(waitForSomeTimeForEnterOtherCustomer());
            });
        });
    }

    IEnumerator waitForSomeTimeForEnterOtherCustomer()
    {
        // The integer Random.Range excludes its upper bound, so the wait is 2, 3 or 4 seconds.
        int randomTime= Random.Range(2,5);
        yield return new WaitForSeconds(randomTime);
        // Only customers who timed out are reported, and only while the level still has time;
        // served customers and those sent off by the level report nothing here.
        if (isTimeOut &&!orderManagerFF.isTimesUpOfLevel())
        {
            orderManagerFF.orderHasBeenTerminatedDueToTimeOutOM(customerNumber);
        }
    }
}
