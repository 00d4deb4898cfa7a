/*
 * Drives one cake on the counter that is served one bite at a time by dragging. Pressing it
 * advances a bite counter and shows the next bite sprite on the parent plate, while the dragged
 * copy follows the pointer. Releasing hands the cake to TableManager.itemDroped, and
 * placeOnOriginalPosition tweens it back, undoing the bite unless isServed was set. When the last
 * bite sprite is reached, the draggable image is hidden, a ten-second clock runs, and reloadCake
 * restores the whole cake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Advertisements;
public class Cake : MonoBehaviour ,IPointerDownHandler,IDragHandler,IPointerUpHandler {

    [Header("Manager")]
    public TableManager tableManager;
    [Header("GameObjects")]
    public GameObject newParent;
    public GameObject oldParent;
    public GameObject parent;
    public GameObject originalPosition;
    public GameObject clock;
    public Image greenBarOfClock;
    public ParticleSystem particles;
    [Header("Other Variables")]
    public string name;
    public bool isAvailabe;
    public bool isMovalbe;
    public bool isServed;
    public Vector2 size;
    public bool isUsed;
    [Header("Camera")]
    public Camera camera;
    [Header("UI Stuff")]
    public Sprite[] biteImages;
    /// <summary>
    /// Counts bites taken, not bites left: it rises on each pickup and indexes biteImages, so 0 is
    /// the whole cake and biteImages.Length-1 is the empty plate.
    /// </summary>
    public int bitesRemaining;
    public void OnPointerDown(PointerEventData eventData)
    {
        // Pickup is refused once the counter reaches the last sprite; with four sprites the
        // counter can go 0, 1, 2, 3, and a press at 3 does nothing.
        if (isMovalbe && bitesRemaining < biteImages.Length-1)
        {
            bitesRemaining++;
            parent.GetComponent<Image>().sprite = biteImages[bitesRemaining];
            SoundManager.instance.itemPickSound(1f);
            size = transform.GetComponent<RectTransform>().sizeDelta;
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            transform.GetComponent<Image>().SetNativeSize();
            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            transform.SetParent(newParent.transform);
        }
      
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe && bitesRemaining < biteImages.Length)
        {
            // Mouse z is 0, so adding 100 places the item 100 units in front of the camera for
            // ScreenToWorldPoint, and the extra 20 pixels keep it slightly above the pointer.
            Vector3 newPos = Input.mousePosition;
            newPos.y = newPos.y + 20;
            newPos.z = newPos.z + 100;
            transform.position = camera.ScreenToWorldPoint(newPos);
        }



    }

    public void OnPointerUp(PointerEventData eventData)
    {
      if (isMovalbe && bitesRemaining < biteImages.Length)
        {
            tableManager.itemDroped(transform.gameObject);
        }
        
    }

    public void placeOnOriginalPosition()
    {
        if (isMovalbe)
        {
            transform.GetComponent<Image>().SetNativeSize();
            LeanTween.move(transform.gameObject, originalPosition.transform.position, 0.3f).setOnComplete(() =>
            {
                if (!isServed)
                {
                    // An unserved drop takes back the bite counted on pickup, so the plate shows
                    // the previous sprite again.
                    bitesRemaining--;
                    parent.GetComponent<Image>().sprite = biteImages[bitesRemaining];
                }
                else
                {
                    parent.GetComponent<Image>().sprite = biteImages[bitesRemaining];

                }
                // Reached only when a served pickup took the last bite, e.g. the counter going
                // from 2 to 3 with four sprites; the image is disabled so it cannot be pressed
                // until reloadCake re-enables it.
                if (bitesRemaining == biteImages.Length-1)
                {
                    transform.GetComponent<Image>().enabled = false;
                    StartCoroutine(runClockAnimation(10f));
                }
                if (!isUsed)
                {
                    SoundManager.instance.wrongMoveSound(1f);
                }
                isUsed = false;
                isServed = false;
                transform.localScale = Vector3.one;
                transform.SetParent(oldParent.transform);
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                transform.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, size.y);
                
            });
        }
    }

    IEnumerator runClockAnimation(float time)
    {
        clock.SetActive(true);
        LeanTween.scale(clock, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
            LeanTween.scale(clock, new Vector3(1f, 1f, 1f), 0.1f);});
        yield return new WaitForSeconds(0.3f);
        float constantTime = time;
        while (true)
        {
            // The bar drains from 1 toward 0 in 0.1 s steps; with the 10 s passed in, that is
            // about 100 steps of 1.0, 0.99, 0.98 and so on.
            float decreasingRatio = time / constantTime;
            greenBarOfClock.fillAmount=decreasingRatio;
            time -= 0.1f;
            yield return new WaitForSeconds(0.1f);
            if (time <= 0)
            {
                break;
            }
        }
        LeanTween.scale(clock, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(()=> {
            LeanTween.scale(clock, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(()=> {
                clock.SetActive(false);
                particles.transform.position=clock.transform.position;
                particles.gameObject.SetActive(true);
                reloadCake();
            });
        });
        // This wait starts as soon as the end tweens are scheduled, so the particles stay visible
        // for roughly 2.8 s after they appear.
        yield return new WaitForSeconds(3f);
        particles.gameObject.SetActive(false);
    }

    public void reloadCake()
    {
        bitesRemaining = 0;
        parent.GetComponent<Image>().sprite = biteImages[bitesRemaining];
        LeanTween.scale(parent, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
            LeanTween.scale(parent, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(()=> {
                transform.GetComponent<Image>().enabled = true;
            }); });
    }

}
