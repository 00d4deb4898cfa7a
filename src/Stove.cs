/*
 * Base for a cooking station. It holds the state that subclasses such as SmallGrill drive: the
 * smoke particles, the fadeImage used for cross-fades, the isFree and isItemBurnt flags, and the
 * burn coroutine handle. doOffSmoke does nothing here until a subclass overrides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stove : MonoBehaviour
{
    [HeaderAttribute("Manager")]
    public StoveManager stoveManager;
    [HeaderAttribute("Particles")]
    public ParticleSystem smoke;
    [HeaderAttribute("GameObjects")]
    public GameObject parentOfSmoke;
    [HeaderAttribute("Other Variables")]
    public bool isFree = false;
    public bool isItemBurnt = false;
    [HeaderAttribute("Ui Stuff")]
    public Image fadeImage;
    [HeaderAttribute("Coroutine")]
    public Coroutine burntCoroutine;
    public virtual void doOffSmoke()
    {

    }

}
