using UnityEngine;
using UnityEngine.UI;
public class Tutorial : MonoBehaviour
{

    public static Tutorial instance; // This is static so that we can access this without using monobehaviour script
    [HeaderAttribute("GameObject")]
    public GameObject hand;
    public GameObject dummy;
    public GameObject toObject, fromObject;

    [HeaderAttribute("UI Stuff")]
    public Sprite[] handsImages;
    private void Awake()
    {
        // The first instance is kept; later Tutorial objects never replace it.
        if(instance == null)
        {
            instance = this;
        }
    }
    public void MoveHandOnPositionAndClick(GameObject position) // This is used to move the hand on required position and then simulate the clicking symbiliyan
    {
        // A null target does nothing and leaves the hand as it was.
        if(position != null)
        {
            hand.SetActive(true);
            hand.transform.position = position.transform.position;
            startClicking();
        }
       
    }
    void startClicking()
    {
        hand.GetComponent<Image>().sprite = handsImages[0];
        // Scaling dummy to its current size only acts as a 0.3 s timer; the hand sprite swaps
        // every 0.3 s and loops until offTutorial.
        LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() =>
        {
            hand.GetComponent<Image>().sprite = handsImages[1];
            LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() =>
            {
                startClicking();
            }); 
        }); 
    }
    public void draggingHand(GameObject from , GameObject to) // This is used to show a drag animation to player so that the player cloud know that he had to drag the object not click
    {
        fromObject = from;
        toObject = to;
        hand.transform.position = fromObject.transform.position;
        startMovingHand();
       
    }
    void startMovingHand()
    {
        hand.SetActive(true);
        hand.GetComponent<Image>().sprite = handsImages[0];
        // The hand is hidden on the way back, so the player only sees the from-to motion.
        LeanTween.move(hand, toObject.transform.position, .5f).setOnComplete(() =>
        {
            hand.SetActive(false);
            LeanTween.move(hand, fromObject.transform.position, .5f).setOnComplete(() =>
            {
                startMovingHand();
            });
        });
    }
    public void offTutorial()
    {
        // Cancelling the tweens on both hand and dummy ends the click and drag loops.
        LeanTween.cancel(hand);
        LeanTween.cancel(dummy);
        hand.SetActive(false);
    }
}
