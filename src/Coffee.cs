/*
 * Runs a coffee machine with two pour options, chosen by number 0 or any other value, on top of
 * the shared JuiceAndCoffee drag behaviour. startFillingDrinks locks all buttons and starts a
 * timed coroutine that animates the pour. When the pour ends, the cup becomes draggable and is
 * named by option. When the cup is returned, placeItemOnOriginalPosition either leaves the filled
 * cup waiting after a wrong drop or, once isUsed is set, empties it and unlocks the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Coffee : JuiceAndCoffee
{
    public Image[] handle;
    public Image fillDrink2;
    public Sprite[] pouringImages2;
    public Sprite[] handleStages;
    public Sprite[] handleStages2;

    public void startFillingDrinks(int number)
    {

        // isFilled and the raycast check keep a second press from starting another pour while one
        // is running or a filled cup is waiting.
        if (!isFilled && transform.GetComponent<Image>().raycastTarget)
        {
            if (number == 0)
            {
                handle[number].sprite = handleStages[0];

            }
            else
            {
                handle[number].sprite = handleStages2[0];
            }

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].GetComponent<Image>().raycastTarget = false;
            }

            Tutorial.instance.offTutorial();
            PlayerPrefs.SetInt(GameConstants.level2Tutorial + 1, 1);
            isFilled = true;
            isMoveAble = false;
            fillingOfDrink.fillAmount = 0.5f;
            fillDrink2.fillAmount = 0.5f;
            pouring.enabled = true;
            StartCoroutine(startFilling(GameConstants.timeOffillingIceCream, number));
        }

    }

    IEnumerator startFilling(float time,int number)
    {
        float timeOfFilling = time;
        float decreasingRatio = 0;
        int randomNumber = 0;
        while (true)
        {
            SoundManager.instance.saucePouringSound(0.5f);
            // differenceFromOne is the elapsed fraction. It is applied only from 0.5 up because
            // the cup starts half full, so with a 4 s time the level holds at 0.5 for 2 s and then
            // rises by 0.05 on each 0.2 s tick.
            decreasingRatio =  time / timeOfFilling  ;
            float differenceFromOne = 1 - decreasingRatio;
            if (differenceFromOne >= 0.5f)
            {
                if (number == 0)
                {
                    fillingOfDrink.fillAmount = differenceFromOne;
                }
                else
                {
                    fillDrink2.fillAmount = differenceFromOne;
                }
            }
            if (number == 0)
            {
                randomNumber = Random.Range(0, pouringImages.Length);
                pouring.sprite = pouringImages[randomNumber];
            }
            else
            {
                randomNumber = Random.Range(0, pouringImages2.Length);
                pouring.sprite = pouringImages2[randomNumber];
            }
            time -= 0.2f;
            yield return new WaitForSeconds(0.2f);
            if (time <= 0)
            {
                break;
            }
        }
        objectToDrag.GetComponent<Image>().raycastTarget = false;
        isMoveAble = true;
        if (number==0)
        {
            name = "YC";
        }
        else
        {
            name = "YCV";
        }
        if (number == 0)
        {
            handle[number].sprite = handleStages[1];
        }
        else
        {
            handle[number].sprite = handleStages2[1];
        }
        // The level-2 drag hint is shown once, guarded by a PlayerPrefs flag, and only on level 2.
        if (PlayerPrefs.GetInt(GameConstants.level2Tutorial + 2, 0) == 0 && tableManager.gameManager.levelNumber == 2)
        {
            PlayerPrefs.SetInt(GameConstants.level2Tutorial + 2, 1);
            Tutorial.instance.draggingHand(tableManager.gameManager.tutrialObjects[5], tableManager.gameManager.tutrialObjects[2]);
        }
        pouring.enabled = false;
    }

    public override void placeItemOnOriginalPosition()
    {
        LeanTween.move(objectToDrag, basePosition.transform.position, 0.3f).setOnComplete(()=>{
            objectToDrag.transform.SetParent(oldParent.transform);
            // Sibling index 0 puts the cup first among its siblings, so it is drawn behind them.
            objectToDrag.transform.SetSiblingIndex(0);
            objectToDrag.transform.localScale = Vector3.one;
            if (!isUsed)
            {
                SoundManager.instance.wrongMoveSound(1f);
            }
            else
            {
                // A served cup resets to the half-full empty state, and the buttons accept presses
                // again, which allows the next pour.
                isFilled = false;
                isMoveAble = false;
                fillingOfDrink.fillAmount = 0.5f;
                fillDrink2.fillAmount = 0.5f;
                objectToDrag.SetActive(true);
                for (int i= 0; i < buttons.Length; i++)
                {
                    buttons[i].GetComponent<Image>().raycastTarget = true;
                }
            }
            isUsed = false;
        });
    }
}
