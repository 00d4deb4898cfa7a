/*
 * Manages a cone that is built up by dropping a scoop and then toppings onto it, and that can
 * itself be dragged to serve it. assignToppingItemToCone accepts a scoop at any time, and each of
 * four toppings once and only after a scoop is present. It records what was added in
 * coneInformations and parents the item under the cone, and anything else dropped is destroyed.
 * Dropping the cone goes to TableManager.itemDroped, after which placeOnOriginalPosition returns
 * the cone and, if isUsed was set, clears it for the next order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;
public class Cone : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [Header("Managers")]
    public TableManager tableManager;

    [Header("Variables")]
    public bool isMovable;
    public bool isFree;
    public bool[] isItemPlaced;
    public string name;
    public int siblingNumber;
    public bool isUsed;
    /// <summary>
    /// Slot 0 holds the cone marker C, slot 1 the scoop name and slots 2 to 5 the toppings; Garbage
    /// marks a cleared slot.
    /// </summary>
    public string[] coneInformations;
    [Header("GameObjects")]
    public GameObject[] itemPlaced;
    public GameObject[] positionObjects;
    public GameObject basePosition;
    public GameObject parent;
    public GameObject oldParent;
    [Header("Camera")]
    public Camera mainCamera;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMovable)
        {
            SoundManager.instance.itemPickSound(1f);
            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            transform.SetParent(parent.transform);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMovable)
        {
            Vector3 newPos = Input.mousePosition;
            newPos.y = newPos.y + 20;
            newPos.z = newPos.z + 100;
            transform.position = mainCamera.ScreenToWorldPoint(newPos);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isMovable)
        {
            tableManager.itemDroped(transform.gameObject);
        }
    }

    public void placeOnOriginalPosition()
    {
        if (isMovable)
        {
            LeanTween.move(transform.gameObject, basePosition.transform.position, 0.3f).setOnComplete(()=>
            {
                
                transform.SetParent(oldParent.transform);
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                // siblingNumber restores the cone's original draw order among its siblings after
                // it was reparented for dragging.
                transform.SetSiblingIndex(siblingNumber);
                transform.localScale = Vector3.one;
                if (!isUsed)
                {
                    SoundManager.instance.wrongMoveSound(1f);
                }
                else
                {
                    // Serving clears every placed flag, destroys the scoop and toppings and
                    // overwrites the recorded slots, so the cone is empty for the next order.
                    for (int i = 0; i < isItemPlaced.Length; i++)
                    {
                        isItemPlaced[i] = false;
                    }
                    isFree = true;
                    for (int i = 0; i < itemPlaced.Length; i++)
                    {
                        Destroy(itemPlaced[i]);
                    }
                    for (int i = 0; i < coneInformations.Length; i++)
                    {
                        coneInformations[i] = "Garbage";
                    }
                }
                isUsed = false;

            });
        }
    }

    public void assignToppingItemToCone(GameObject topping)
    {
        if (topping.GetComponent<Topping>() != null && topping.tag=="IC")
        {
            isFree = false;
            // A new scoop replaces any child already tagged IC, so only one scoop sits on the
            // cone.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).tag == "IC")
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
            }
            Tutorial.instance.offTutorial();
            PlayerPrefs.SetInt(GameConstants.level1Tutorial + 1, 1);
            itemPlaced[0] = topping;
            coneInformations[0] = "C";
            itemPlaced[1] = topping;
            coneInformations[1] = topping.GetComponent<Topping>().name;
            commonThingsForSetParent(topping,1,0);
        }
        else if (topping.GetComponent<Topping>().name == "CC" && !isItemPlaced[0] && !isFree)
        {
            isItemPlaced[0] = true;
            itemPlaced[2] = topping;
            coneInformations[2] = topping.GetComponent<Topping>().name;
            commonThingsForSetParent(topping, 2, 1);
        }
        else if (topping.GetComponent<Topping>().name == "MM" && !isItemPlaced[1] && !isFree)
        {
            isItemPlaced[1] = true;
            itemPlaced[3] = topping;
            coneInformations[3] = topping.GetComponent<Topping>().name;
            commonThingsForSetParent(topping, 3, 2);
        }
        else if (topping.GetComponent<Topping>().name == "S" && !isItemPlaced[2] && !isFree)
        {
            isItemPlaced[2] = true;
            itemPlaced[4] = topping;
            coneInformations[4] = topping.GetComponent<Topping>().name;
            commonThingsForSetParent(topping, 4, 3);
        }
        else if (topping.GetComponent<Topping>().name == "B" && !isItemPlaced[3] && !isFree)
        {
            isItemPlaced[3] = true;
            itemPlaced[5] = topping;
            coneInformations[5] = topping.GetComponent<Topping>().name;
            commonThingsForSetParent(topping, 5, 4);
        }
        else
        {
            // Drops that match no branch, such as a repeated topping or a topping on an empty
            // cone, remove the dragged item.
            Destroy(topping);
        }

    }

    public void commonThingsForSetParent(GameObject item,int siblingNumber,int positionNumber)
    {
        if (PlayerPrefs.GetInt(GameConstants.level1Tutorial + 2, 0) == 0 && tableManager.gameManager.levelNumber == 1)
        {
            PlayerPrefs.SetInt(GameConstants.level1Tutorial + 2, 1);
            Tutorial.instance.draggingHand(tableManager.gameManager.tutrialObjects[1], tableManager.gameManager.tutrialObjects[2]);
        }
        SoundManager.instance.itemPlacementSound(1f);
        // The sibling index sets draw order under the cone, so the scoop at 1 sits below toppings
        // at 2 to 5.
        item.transform.position = positionObjects[positionNumber].transform.position;
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.transform.SetSiblingIndex(siblingNumber);
    }


}
