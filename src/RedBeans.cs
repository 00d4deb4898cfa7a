/*
 * Drag-and-drop for a bakery item with no begin-drag step. Pressing does the whole pickup: it
 * stops the stove's animation, shows the opaque drag sprite at 1.5 scale and moves the item under
 * newParent. Dragging follows the pointer, and release hands it to tableManager.itemDroped.
 * placeOnOriginalPosition tweens it back and uses isFull to choose the sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class RedBeans : BakeryItems
{
    [HeaderAttribute("Other Variables")]
    public bool isFull = false;
    
    /// <summary>
    /// Pickup happens on press, so even a plain tap reparents and enlarges the item until release
    /// sends it on through itemDroped.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(1f);
            if (stoveOccupied != null)
            {
                stoveOccupied.GetComponent<Animation>().Stop();
            }
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);

            transform.GetComponent<Image>().sprite = dragImage;
            transform.GetComponent<Image>().SetNativeSize();
            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f); //in size
            transform.SetParent(newParent.transform);
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            Vector3 pos = Input.mousePosition; // This is used to enable this object only on old position no on global position 
            pos.y = pos.y + 20; // This is used to adjust the object above our finger
            // Adding 100 to z gives ScreenToWorldPoint a distance of 100 in front of the camera;
            // without it the world point would sit at the camera.
            pos.z = pos.z + 100;
            transform.position = camera.ScreenToWorldPoint(pos);
        }
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(transform.gameObject);
        }

    }
    public override void placeOnOriginalPosition()
    {
        if (isMovalbe)
        {
            // First return uses dragEndImage because isFull starts false; after that isFull stays
            // true and dragImage is used.
            if (isFull)
            {
                transform.GetComponent<Image>().sprite = dragImage;
            }
            else
            {
                transform.GetComponent<Image>().sprite = dragEndImage;
            }
            isFull = true;
            transform.GetComponent<Image>().SetNativeSize();
            // The tween completion restores scale, parent, visibility and sibling index after 0.3
            // seconds.
            LeanTween.move(gameObject, originalPosition.transform.position, 0.3f).setOnComplete(() =>
            {
                transform.localScale = Vector3.one;
                transform.SetParent(oldParent.transform);
                if (!isCooked && !isBurnt)
                {
                    transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                }
                transform.SetSiblingIndex(siblingNumber);
            });
            
            // Unlike PanCake, this check runs right away rather than after the tween, so the
            // wrong-move sound plays as the item starts flying back.
            if (!isUsed)
            {
               
                SoundManager.instance.wrongMoveSound(1f);
            }
            isUsed = false;
        }
    }
}
