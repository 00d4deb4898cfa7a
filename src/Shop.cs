/*
 * Shop screen. Start shows the saved coin total and greys out any purchase already recorded in
 * PlayerPrefs. Purchase buttons pass a product key to PELDERIXInAppPurchases with this shop as
 * receiver. PurchaseSuccessful then saves the matching flag, disables the button and unlocks
 * content. The free coins button tags the video with checkForWatchVideo before showing it, and the
 * static rewarded-video event adds 20 coins only when that tag matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour, IGSSInAppPurchases
{
    [HeaderAttribute("Manager")]
    public GameManager gameManager;
    public LevelManager levelManager;

    [HeaderAttribute("GameObject")]
    public GameObject unlockEverythingButton;
    public GameObject removeAdsButton,unlockAllLevelsButton;

    [HeaderAttribute("UI Stuff")]
    public Text coinsText;
    void Start()
    {
        // Subscribes to a static event; the matching removal in OnDestroy keeps a destroyed shop
        // from still being called back.
        ConsoliAds.onRewardedVideoAdCompletedEvent += rewardOnRewardedVideo;
        int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = coins.ToString();
    
        
       
        // A saved value of 0, or no saved value, means not bought; anything else greys the button
        // out.
        if(PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 0)
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            // Disabling the Button component stops it reacting to clicks, while the gray tint
            // shows the item is already owned.
            unlockEverythingButton.GetComponent<Button>().enabled = false;
        }
        
        if(PlayerPrefs.GetInt(GameConstants.isRemoveAds, 0) == 0)
        {
            removeAdsButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
    
        }

        if(PlayerPrefs.GetInt(GameConstants.isunlockAllLevels, 0) == 0)
        {
            unlockAllLevelsButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            unlockAllLevelsButton.GetComponent<Image>().color = Color.gray;
            unlockAllLevelsButton.GetComponent<Button>().enabled = false;
        }
    }
    private void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= rewardOnRewardedVideo;
    }
    public void clickonUnlockAllLevelButton()
    {
        SoundManager.instance.buttonSound(1f);
        ConsoliGSSUtills.logScreen("Unlock all Levels button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.unlockAllLevel, this);
    }
    public void clickonUnlockAllButton()
    {
        SoundManager.instance.buttonSound(1f);
        ConsoliGSSUtills.logScreen("Unlock Everything button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.unlockEverythingKey,this);
    }
    public void clickOnRemoveAdsButton()
    {
        SoundManager.instance.buttonSound(1f);
        ConsoliGSSUtills.logScreen("Remove Ads button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.removeAdsKey, this);
    }
    public void clickOnGetFreeCoins()
    {
        // The tag is set before the video is shown so the completion handler can tell a shop video
        // from one started elsewhere.
        GameConstants.checkForWatchVideo = "ShopCheck";
        SoundManager.instance.buttonSound(1f);
        ConsoliGSSUtills.logScreen("Watch Video button Clicked");
        Debug.Log("Reward Given after watch Video");
        ConsoliGSSUtills.showRewardedVideo();
        
    }
    public void rewardOnRewardedVideo()
    {
        Debug.Log("rewardOnRewardedVideo reward Given ");
        // Any completed rewarded video raises the event; only videos tagged by this shop pay out
        // here.
        if (GameConstants.checkForWatchVideo == "ShopCheck")
        {
            int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            // Reward is a fixed 20 coins added to the saved total, for example 35 becomes 55,
            // shown and then saved.
            coins += 20;
            coinsText.text = coins.ToString();
            SoundManager.instance.coinsCountSound(1f);
            PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
            Debug.Log("Reward Given " + coins);

        }
    }
    /// <summary>
    /// Saves the new total first, then animates the label toward it, so the stored value is already
    /// correct during the animation.
    /// </summary>
    public void addCoins(int coins)
    {
        int totalCoins=0;
        totalCoins=PlayerPrefs.GetInt(GameConstants.totalCoins,0);
        totalCoins+=coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins,totalCoins);
        StartCoroutine(countCoins(totalCoins));
       
    }
    public void showCoins()
    {
       int coins= PlayerPrefs.GetInt(GameConstants.totalCoins,0);
        coinsText.text=coins.ToString();
    }
    /// <summary>
    /// Flickers the label with random numbers for about two seconds, 0.1 s per step and roughly 20
    /// steps, then shows the real total.
    /// </summary>
    IEnumerator countCoins(int coins)
    {
        float time = 2f;
        while (true)
        {
            // Integer Random.Range leaves out its upper bound, so the flicker values stay below
            // the final total that is set after the loop.
            int randomCoins = Random.Range(0, coins);
            coinsText.text = randomCoins.ToString();
            SoundManager.instance.coinsCountSound(1);
            time -= .1f;
            yield return new WaitForSeconds(.1f);
            if (time <= 0f)
            {
                break;
            }
        }
        coinsText.text = coins.ToString();
    }
    /// <summary>
    /// The SKU is compared with each product key in turn; a key that matches none changes nothing.
    /// </summary>
    public void PurchaseSuccessful(string sku)
    {
        if(sku.Equals(GameConstants.unlockEverythingKey))
        {
            PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
            ConsoliGSSUtills.logScreen("Everything Unlocked");
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;
            // Managers may be unassigned in a scene, so the live unlocks only run when present;
            // the saved flag is written regardless.
            if(gameManager != null)
            {
                gameManager.unlockAllItems();
            }
        }
        else if(sku.Equals(GameConstants.removeAdsKey))
        {
            PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
            ConsoliGSSUtills.logScreen("Ads Removed");
            ConsoliGSSUtills.removeAds();
        }
        else if(sku.Equals(GameConstants.unlockAllLevel))
        {
            PlayerPrefs.SetInt(GameConstants.isunlockAllLevels, 1);
            unlockAllLevelsButton.GetComponent<Image>().color = Color.gray;
            unlockAllLevelsButton.GetComponent<Button>().enabled = false;
            ConsoliGSSUtills.logScreen("unlock All Levels");
            // Concatenates levelNumber with 0 through 30 to build 31 level keys and sets each one
            // to 1.
            for(int i=0;i<31;i++)
            {
                PlayerPrefs.SetInt(GameConstants.levelNumber + i, 1);
            }
            if(levelManager != null)
            {
               
                // Calls wrappUp on every level entry in levelManager so the current screen shows
                // the change without reloading.
                for(int i=0;i<levelManager.level.Length;i++)
                {
                    levelManager.level[i].wrappUp();
                }
            }
        }
    }

   
    /// <summary>
    /// A cancelled purchase leaves prefs and buttons unchanged.
    /// </summary>
    public void PurchaseCanceled(string sku)
    {        
      
    }
    public void clickOnRestore()
    {
        ConsoliGSSUtills.logScreen("Click On Restore Button");
        // Passes this shop to the restore call, the same way the purchase buttons pass it to
        // PurchaseItem.
        PELDERIXInAppPurchases.restorePurchases(this);
    }
}
