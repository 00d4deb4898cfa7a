using UnityEngine;

/// <summary>
/// Passes boiled eggs from the boiler to the container, and sends eggs left waiting in the boiler
/// once a boiled egg is served.
/// </summary>
public class StoveManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;

    [Header("Stoves")]
    public EggBoiler eggBoiler;

    private int boiledEggsWaiting;

    public int eggBoiledPlaceInContainer()
    {
        int containerPlaceNumber = gameManager.eggBoiledPlaceInContainer();
        // A full container (10) leaves every egg still in the boiler boiled and waiting.
        boiledEggsWaiting = containerPlaceNumber == 10 ? eggBoiler.parentForEggs.childCount : 0;
        return containerPlaceNumber;
    }

    public void placeEggInContainer(GameObject egg, int containerPlaceNumber)
    {
        gameManager.placeEggInContainer(egg, containerPlaceNumber);
    }

    public void boiledEggServed()
    {
        // A raw egg put in the boiler since would go out unboiled with them, so they wait for the
        // next boiling then.
        if (boiledEggsWaiting > 0 && boiledEggsWaiting == eggBoiler.parentForEggs.childCount && !eggBoiler.isBoilerOn)
        {
            boiledEggsWaiting = 0;
            eggBoiler.placeEggInContainer();
        }
    }
}
