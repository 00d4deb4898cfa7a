using UnityEngine;

/// <summary>
/// Flies a served customer's coins to the counter, then pays them and sends the next customer.
/// </summary>
public class CoinsAnimation : MonoBehaviour
{
    [Header("Manager")]
    public CoinsAnimationManager coinsAnimationManager;

    [Header("Other Variables")]
    public int customerNumber;
    public int customerReward;

    [Header("GameObjects")]
    public GameObject coins;
    public GameObject startPosition;
    public GameObject coinsCounter;

    public void giveCoins()
    {
        coins.transform.position = startPosition.transform.position;
        coins.SetActive(true);
        SoundManager.instance.coinsCountSound(1f);
        // 1.5 seconds lets the served customer walk out before the next one is sent.
        LeanTween.move(coins, coinsCounter.transform.position, 1.5f).setOnComplete(() =>
        {
            coins.SetActive(false);
            coinsAnimationManager.addCoins(customerReward);
            coinsAnimationManager.updateUI();
            coinsAnimationManager.customerServedSendNextIfAvailable(customerNumber);
        });
    }
}
