using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SmallGrill : Stove
{

    [HeaderAttribute("Other Variables")]
    public bool isTriggerWithOtherItem = false;
    [HeaderAttribute("UI Stuff")]
    public Sprite tomatoCook;
    public Sprite tomatoBurnt, onionCook, onionBurnt, brocolyCook, brocolyBurnt;
    
    /// <summary>
    /// Any 2D collider sets or clears the flag; the other collider is not checked.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherItem = true;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }
    public void fryItemsPlaceOnGrill(GameObject item)
    {
        // Marks the stove busy and locks the item (isMovalbe false) until itemHasBeenCooked
        // unlocks it.
        isFree = false;
        Tutorial.instance.offTutorial();
        isTriggerWithOtherItem = false;
        item.GetComponent<FryItems>().stoveOccupied = transform.gameObject;
        item.GetComponent<FryItems>().originalPosition = fadeImage.gameObject;
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.GetComponent<Image>().SetNativeSize();
        item.GetComponent<FryItems>().isMovalbe = false;
        item.GetComponent<FryItems>().oldParent = transform.gameObject;
        item.transform.position = fadeImage.transform.position;
        // Only Onion, Tomato and Brocoly start a cooking coroutine here; any other item is
        // parented and placed but nothing cooks it.
        if (item.GetComponent<Onion>())
        {
            StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item, onionCook));
        }
        else if (item.GetComponent<Tomato>())
        {
            StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item, tomatoCook));
        }
        else if (item.GetComponent<Brocoly>())
        {
            StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item, brocolyCook));
        }
        smoke.gameObject.SetActive(true);
        // MainModule is a view onto the particle system, so setting startColor on this copy
        // changes the real smoke.
        ParticleSystem.MainModule em = smoke.main; // always set em here because these are variables inside the class so they always appear null but they are not
        em.startColor = new ParticleSystem.MinMaxGradient(new Color(1, 1, 1, 0.2f));
        // Smoke is parented to the item so it follows the item when it is dragged away.
        smoke.transform.SetParent(item.transform);
        smoke.transform.localScale = Vector3.one;
        
    }
    public void itemHasBeenCooked(GameObject item)
    {
        item.GetComponent<FryItems>().isCooked = true;
        item.GetComponent<FryItems>().isMovalbe = true;
        item.GetComponent<Animation>().Play();
        if (item.GetComponent<Onion>())
        {
            item.GetComponent<Onion>().dragImage = onionCook;
            // Setting name through the component renames its GameObject; the names ON, T and BR
            // are cleared to "" once burnt.
            item.GetComponent<Onion>().name = "ON";
            // The handle is kept on the stove so this burning wait can be stopped with
            // StopCoroutine.
            burntCoroutine = StartCoroutine(burnItem(GameConstants.burntTime, item, onionBurnt));
         
        }
        else if (item.GetComponent<Tomato>())
        {
            item.GetComponent<Tomato>().name = "T";

            item.GetComponent<Tomato>().dragImage = tomatoCook;
            burntCoroutine = StartCoroutine(burnItem(GameConstants.burntTime, item, tomatoBurnt));
        }
        else if (item.GetComponent<Brocoly>())
        {
            item.GetComponent<Brocoly>().name = "BR";

            item.GetComponent<Brocoly>().dragImage = brocolyCook;
            burntCoroutine = StartCoroutine(burnItem(GameConstants.burntTime, item, brocolyBurnt));
        }
       
    }
    IEnumerator startCooking(float time, GameObject item, Sprite fryItem)
    {
        float constantTime = time;
        fadeImage.sprite = fryItem;
        fadeImage.SetNativeSize();
        SoundManager.instance.grillSound(1f);
        while (true)
        {
            // Example: time 4 with 1 s left gives 0.25, so the raw image is at alpha 0.25 and the
            // cooked fadeImage at 0.75.
            float decreaseFading = time / constantTime; // This is used so change the frist image from y eliows to 0 
            float increaseFading = 1 - decreaseFading; // This is used to change the second image from 0 to green and so on

                // This is used to change the color of images from yeliow to green and from 0 to yeliow(fading effect)
                item.GetComponent<Image>().color = new Color(1, 1, 1, decreaseFading);
                fadeImage.color = new Color(1, 1, 1, increaseFading);
               
                yield return null;
                time -= Time.deltaTime;
                // The yield comes before the check, so at least one frame of fading always runs.
                if (time <= 0)
                {
                
                    break;
                
                } 
            
        }
        item.GetComponent<Image>().sprite = fryItem;
        item.GetComponent<Image>().SetNativeSize();
        fadeImage.color = new Color(1, 1, 1, 0);
        item.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        itemHasBeenCooked(item);
        SoundManager.instance.cookSound(1f);

    }
    IEnumerator burnItem(float wait, GameObject item, Sprite burntForm)
    {
        // isItemBurnt stays false for the whole wait and turns true only once it ends.
        isItemBurnt = false;
        yield return new WaitForSeconds(wait);
        isItemBurnt = true;

        SoundManager.instance.burntSound(1);
        ParticleSystem.MainModule em = smoke.main; // always set em here because these are variables inside the class so they always appear null but they are not
        // The smoke darkens even if the item has been destroyed, because that check comes after
        // this.
        em.startColor = new ParticleSystem.MinMaxGradient(new Color(0.1f, 0.1f, 0.1f, 0.2f));
        // A destroyed item compares equal to null, so an item removed during the wait is skipped.
        if (item != null)
        {
            item.GetComponent<Image>().sprite = burntForm;
            // if a player want to burn an item then it should be cooked first
            item.GetComponent<FryItems>().isCooked = false;
            item.GetComponent<FryItems>().isBurnt = true; // This is used to check that player want to trash the item without eating
            if (item.GetComponent<Onion>())
            {
                item.GetComponent<Onion>().name = "";

                item.GetComponent<Onion>().dragImage = onionBurnt;
            }
            else if (item.GetComponent<Tomato>())
            {
                item.GetComponent<Tomato>().name = "";

                item.GetComponent<Tomato>().dragImage = tomatoBurnt;

            }
            else if (item.GetComponent<Brocoly>())
            {
                item.GetComponent<Brocoly>().name = "";

                item.GetComponent<Brocoly>().dragImage = brocolyBurnt;
            }
        }
    }
    public override void doOffSmoke()
    {
        smoke.gameObject.SetActive(false);
    }
}
