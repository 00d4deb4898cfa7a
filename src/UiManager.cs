/*
 * Drives the kitchen's texts. Start shows the coins and score saved in PlayerPrefs,
 * showTargetScreen fills in the level goal, and clickOnPlay hides it and starts the GameManager.
 * startClock runs a coroutine that counts down one second per tick and calls
 * timeOverDoGameComplete at zero, unless stopTime cancels it first. Coins and score are written
 * straight to PlayerPrefs, so they carry over between levels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The kitchen's texts: target screen, level clock, customer counter, coins and score.
/// </summary>
public class UiManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;

    [Header("GameObjects")]
    public GameObject targetScreen;

    [Header("UI Stuff")]
    public Text levelText;
    public Text targetText;
    public Text timeText;
    public Text customersText;
    public Text coinsText;
    public Text scoreText;

    [Header("Other Variables")]
    public int totalCustomers;
    public int customersCome;
    private Coroutine clockCoroutine;

    void Start()
    {
        coinsText.text = PlayerPrefs.GetInt(GameConstants.totalCoins, 0).ToString();
        scoreText.text = PlayerPrefs.GetInt(GameConstants.totalScore, 0).ToString();
    }

    public void showTargetScreen()
    {
        targetScreen.SetActive(true);
        levelText.text = "Level " + gameManager.levelNumber;
        targetText.text = "Serve " + gameManager.targetCustomers + " of " + gameManager.totalCustomersOfLevel + " customers";
    }

    public void clickOnPlay()
    {
        SoundManager.instance.buttonSound(1f);
        targetScreen.SetActive(false);
        gameManager.startGame();
    }

    public void startClock(int seconds)
    {
        clockCoroutine = StartCoroutine(runClock(seconds));
    }

    IEnumerator runClock(int seconds)
    {
        while (seconds > 0)
        {
            // For 125 seconds the text reads 2:05: minutes are unpadded, seconds padded to two
            // digits.
            timeText.text = seconds / 60 + ":" + (seconds % 60).ToString("00");
            // WaitForSeconds counts scaled time, so the clock stands still while Time.timeScale is
            // 0.
            yield return new WaitForSeconds(1);
            seconds--;
        }
        timeText.text = "0:00";
        gameManager.timeOverDoGameComplete();
    }

    public void stopTime()
    {
        // A clock stopped here never reaches the call to timeOverDoGameComplete.
        StopCoroutine(clockCoroutine);
    }

    public void setTotalCustomers(int total)
    {
        totalCustomers = total;
        customersText.text = customersCome + "/" + totalCustomers;
    }

    public void updateCustomerCounter()
    {
        customersCome++;
        customersText.text = customersCome + "/" + totalCustomers;
    }

    public void addCoins(int coins)
    {
        // The total is read from PlayerPrefs each time, so the stored value, not the text, is what
        // counts.
        int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0) + coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
        coinsText.text = totalCoins.ToString();
    }

    public void subtractCoins(int coins)
    {
        // Subtracting adds the negated amount: taking 30 from 100 saves 70.
        addCoins(-coins);
    }

    public void addScore()
    {
        int totalScore = PlayerPrefs.GetInt(GameConstants.totalScore, 0) + 1;
        PlayerPrefs.SetInt(GameConstants.totalScore, totalScore);
        scoreText.text = totalScore.ToString();
    }
}
