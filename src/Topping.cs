/*
 * Tapping a tappable topping clones it at the same position, gives the clone cloneFoodImage at
 * native size, and passes the clone to tableManager.assignToppingItemToCone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Topping : MonoBehaviour,IPointerClickHandler 
{
    public string name;
    public bool canTapOnItem;
    public TableManager tableManager;
    public Sprite cloneFoodImage;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (canTapOnItem)
        {
            GameObject item = Instantiate(transform.gameObject, transform.position, Quaternion.identity); // This is used to instantiate a new drag object
            item.GetComponent<Image>().sprite = cloneFoodImage;
            // The clone copies canTapOnItem as true, so it is switched off here so that tapping
            // the clone spawns no further copies.
            item.GetComponent<Topping>().canTapOnItem = false;
            item.GetComponent<Image>().SetNativeSize();
            tableManager.assignToppingItemToCone(item);
        }
    }
}
