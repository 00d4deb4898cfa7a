/*
 * Routes each item dropped on the table. Cones and ready bottles or ice cream go straight to the
 * GameManager. Raw grill, fry and egg items go onto a free stove or boiler they overlap. Burnt
 * food overlapping the trash is destroyed and frees its stove. Anything else is offered to an
 * overlapping customer whose order matches its name, and whatever is not destroyed is then sent
 * back through its own placeOnOriginalPosition, served bakery items and cakes included.
 */
using UnityEngine;

/// <summary>
/// Decides where a dropped item goes: onto a cone, a stove, a customer or the bin, or back to its
/// place.
/// </summary>
public class TableManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;

    [Header("Scripts")]
    public Cone[] cones;
    public Grill grill;
    public SmallGrill smallGrill;
    public EggBoiler eggBoiler;

    public void assignToppingItemToCone(GameObject item)
    {
        // A scoop goes to the first empty cone, a topping to the first cone that has its scoop.
        Cone cone = cones[0];
        for (int i = 0; i < cones.Length; i++)
        {
            // With tag "IC" the test wants isFree true, otherwise false: for cones free, taken,
            // free, an "IC" item picks cone 0 and a topping picks cone 1; when none match, cone 0
            // set before the loop is used.
            if (cones[i].isFree == (item.tag == "IC"))
            {
                cone = cones[i];
                break;
            }
        }
        cone.assignToppingItemToCone(item);
    }

    public void dropDrinks(GameObject machine)
    {
        if (machine.GetComponent<JuiceAndCoffee>().isMoveAble)
        {
            gameManager.itemDroped(machine);
        }
    }

    public void itemDroped(GameObject item)
    {
        // These skip the stove, trash and customer checks; the GameManager settles their drop.
        if (item.GetComponent<Cone>() != null || item.GetComponent<BottlesAndIceCream>() != null)
        {
            gameManager.itemDroped(item);
            return;
        }
        GrillItems grillItem = item.GetComponent<GrillItems>();
        FryItems fryItem = item.GetComponent<FryItems>();
        BakeryItems bakeryItem = item.GetComponent<BakeryItems>();
        Egg egg = item.GetComponent<Egg>();
        CupCake cupCake = item.GetComponent<CupCake>();
        Cake cake = item.GetComponent<Cake>();

        // An item goes on the grill only if it is raw, on no stove yet, overlapping the grill and
        // the grill is free; otherwise it falls through to the trash and customer checks, as for
        // the small grill below.
        if (grillItem != null && !grillItem.isCooked && !grillItem.isBurnt && grillItem.stoveOccupied == null && grill.isTriggerWithOtherItem && grill.isFree)
        {
            grill.grillItemsPlaceOnGrill(item);
            return;
        }
        if (fryItem != null && !fryItem.isCooked && !fryItem.isBurnt && fryItem.stoveOccupied == null && smallGrill.isTriggerWithOtherItem && smallGrill.isFree)
        {
            smallGrill.fryItemsPlaceOnGrill(item);
            return;
        }
        // A boiler that is on keeps its lid shut.
        if (egg != null && !egg.isBoiledEgg && !eggBoiler.isBoilerOn && eggBoiler.isTriggerWithOtherItem && eggBoiler.isBoilerFree())
        {
            eggBoiler.placeEggInBoiler(item);
            return;
        }

        // Only grill and fry items carry stoveOccupied and isBurnt; for other items these come out
        // null and false, so they never reach the trash branch.
        GameObject stoveOccupied = grillItem != null ? grillItem.stoveOccupied : fryItem != null ? fryItem.stoveOccupied : null;
        bool isBurnt = grillItem != null ? grillItem.isBurnt : fryItem != null && fryItem.isBurnt;
        if (isBurnt && gameManager.trash.isTriggerWithOtherObject)
        {
            // Clearing the flag means a later drop counts as binned only after the trash reports
            // an overlap again.
            gameManager.trash.isTriggerWithOtherObject = false;
            freeStove(stoveOccupied);
            Destroy(item);
            return;
        }

        // Burnt food has an empty name, so it matches no order.
        string itemName = grillItem != null ? grillItem.name : fryItem != null ? fryItem.name : bakeryItem != null ? bakeryItem.name : cupCake != null ? cupCake.name : cake.name;
        // Only a customer the item overlaps whose RTS equals the item's name is served; with no
        // match the item simply goes back to its place below.
        Customer customer = customerWaitingFor(itemName);
        if (customer != null)
        {
            customer.RTSRecievedRemoveIt();
            customer.isTriggerWithOtherObject = false;
            Tutorial.instance.offTutorial();
            // Grill and fry food is used up when served: it is destroyed, its stove freed, and it
            // does not return.
            if (grillItem != null || fryItem != null)
            {
                freeStove(stoveOccupied);
                Destroy(item);
                return;
            }
            if (cupCake != null)
            {
                cupCake.isUsed = true;
                item.SetActive(false);
            }
            else if (cake != null)
            {
                cake.isUsed = true;
                cake.isServed = true;
            }
            else
            {
                bakeryItem.isUsed = true;
                if (egg != null)
                {
                    item.SetActive(false);
                    // The served egg's slot, indexed by its containerPlaceNumber, is marked free
                    // for the next boiled egg.
                    gameManager.eggContainer.isPoistionFree[egg.containerPlaceNumber] = true;
                    gameManager.boiledEggServed();
                }
            }
        }

        // Served cup cakes, cakes and bakery items also come back here, already marked used; the
        // final branch handles the cake.
        if (grillItem != null)
        {
            grillItem.placeOnOriginalPosition();
        }
        else if (fryItem != null)
        {
            fryItem.placeOnOriginalPosition();
        }
        else if (bakeryItem != null)
        {
            bakeryItem.placeOnOriginalPosition();
        }
        else if (cupCake != null)
        {
            cupCake.placeOnOriginalPosition();
        }
        else
        {
            cake.placeOnOriginalPosition();
        }
    }

    private Customer customerWaitingFor(string itemName)
    {
        if (string.IsNullOrEmpty(itemName))
        {
            return null;
        }
        for (int i = 0; i < gameManager.customerManager.orders.Length; i++)
        {
            Customer customer = gameManager.customerManager.orders[i].GetComponent<Customer>();
            // The first customer in orders that overlaps and wants this name wins, so two
            // customers wanting the same item are served in array order.
            if (customer.isTriggerWithOtherObject && customer.RTS == itemName)
            {
                return customer;
            }
        }
        return null;
    }

    private void freeStove(GameObject stoveOccupied)
    {
        // Freeing a stove marks it free, stops its burntCoroutine if one is running, turns its
        // smoke off and puts the smoke object back under parentOfSmoke.
        Stove stove = stoveOccupied.GetComponent<Stove>();
        stove.isFree = true;
        if (stove.burntCoroutine != null)
        {
            stove.StopCoroutine(stove.burntCoroutine);
        }
        stove.doOffSmoke();
        stove.smoke.transform.SetParent(stove.parentOfSmoke.transform);
    }
}
