/*
 * Lets a grill item be dragged through EventSystem pointer events, but only while isMovalbe is
 * true. Picking the item up swaps in dragImage, scales it 1.5 times and reparents it under
 * newParent. Dragging follows the mouse. Releasing passes the item to tableManager.itemDroped.
 * placeOnOriginalPosition tweens it back to its home and restores its parent and draw order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GrillItems : MonoBehaviour , IPointerDownHandler, IDragHandler, IPointerUpHandler {
	[Header("Manager")]
	public TableManager tableManager;
	[Header("GameObjects")]
	public GameObject newParent;
	public GameObject oldParent;
	public GameObject originalPosition;
	public GameObject stoveOccupied;
	[Header("Other Variables")]
	public string name;
	public bool isAvailabe = true;
	public bool isMovalbe = false;
	public bool isCooked = false;
	public bool isBurnt = false;
	public int siblingNumber;
	public bool isUsed = false;
	[Header("Camera")]
	public new Camera camera;
	[Header("UI Stuff")]
	public Sprite dragImage;
	
	//Input events
	public void OnPointerDown(PointerEventData eventData) {
		if (isMovalbe) {
			SoundManager.instance.itemPickSound(1);
			transform.GetComponent<Animation>().Stop();
			transform.GetComponent<Image>().color = new Color(1,1,1,1);
			transform.GetComponent<Image>().sprite = dragImage;
			transform.localScale = new Vector3(1.5f,1.5f,1.5f);
			transform.SetParent(newParent.transform);
		}
	}
	
	public void OnDrag(PointerEventData eventData) {
		if (isMovalbe) {
			Vector3 vec = Input.mousePosition;
			// The 20 pixel lift keeps the item visible above the finger. The z of 100 gives
			// ScreenToWorldPoint a depth in front of the camera.
			vec.y += 20;
			vec.z += 100;
			transform.position = camera.ScreenToWorldPoint(vec);
		}
	}
	
	public void OnPointerUp(PointerEventData eventData) {
		if (isMovalbe) {
			tableManager.itemDroped(transform.gameObject);
		}
	}
	
	//Place on original position
	public void placeOnOriginalPosition() {
		if (isMovalbe) {
			LeanTween.move(transform.gameObject, originalPosition.transform.position, 0.3f).setOnComplete(() => {
				transform.localScale = Vector3.one;
				transform.SetParent(oldParent.transform);
				// An uncooked, unburnt item goes back to alpha 0, so it stays hidden on its home
				// spot.
				if (!isCooked && !isBurnt) {
					transform.GetComponent<Image>().color = new Color(1,1,1,0);
				}
				// A return without isUsed plays the wrong-move sound; isUsed is cleared on every
				// return.
				if (!isUsed) {
					SoundManager.instance.wrongMoveSound(1);
				}
				isUsed = false;
				transform.SetSiblingIndex(siblingNumber);
			});
		}
	}
}
