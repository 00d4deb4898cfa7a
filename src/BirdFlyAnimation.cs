/*
 * Loops a bird flight: the bird is shown and tweened to the first point over nine seconds, then
 * hidden, moved to the second point and sent again, starting from Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirdFlyAnimation : MonoBehaviour
{
    public GameObject bird;
    public Transform[] pos;
    private void Start()
    {
        showBirdFlyAnimation();
    }
    public void showBirdFlyAnimation()
    {
        bird.SetActive(true);
        LeanTween.move(bird, pos[0].position, 9f).setOnComplete(() =>
        {
            bird.SetActive(false);
            bird.transform.position = pos[1].position;
            showBirdFlyAnimation();
        });
    }
    private void OnDestroy()
    {
        // cancelAll stops every LeanTween tween in the scene, not just this bird's, which also
        // breaks the recursive completion callback loop.
        LeanTween.cancelAll();
    }
}
