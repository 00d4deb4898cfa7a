using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game the way the player does, through the example's start and typed lines, from a
/// new install each time.
/// </summary>
public static class Game
{
    public static StringWriter output;

    public static void Install()
    {
        PlayerPrefs.DeleteAll();
        PELDERIXInAppPurchases.paidByTest.Clear();
        GameConstants.checkForWatchVideo = null;
        Time.timeScale = 1;
        Engine.errors.Clear();
        output = new StringWriter();
        System.Console.SetOut(output);
        Player.Begin();
    }

    // Runs typed lines and returns what they printed.
    public static string Do(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            output.Write(Player.Do(line));
        }
        return output.ToString().Substring(start);
    }

    // Chooses a level on the map and presses Play; customers sets how many the level has.
    public static void Kitchen(int level = 1, int customers = 0)
    {
        PlayerPrefs.SetInt(GameConstants.levelNumber + level, 1);
        Player.Begin();
        Do("click Level" + level);
        if (customers > 0)
        {
            PlayerPrefs.SetInt(GameConstants.selectedLevelTotalCustomers, customers);
        }
        Do("wait 1", "click Play");
    }

    // Sends a customer with one of AllDataFF's orders to a free place at the counter, as the
    // game does for the next customer.
    public static Customer Order(int place, int order)
    {
        JsonData orders = OrderData.instance.jsonObject["Orders List"];
        Get<CustomerManager>("CustomerManager").loadOrderOM(place, orders[order]);
        Do("wait 2");
        return Get<Customer>("Customer" + (place + 1));
    }

    public static T Get<T>(string name)
    {
        GameObject go = Engine.Find(name);
        Assert.True(go != null, name + " is not on the screen");
        return go.GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return Engine.Find(name) != null;
    }

    public static int Coins()
    {
        return PlayerPrefs.GetInt(GameConstants.totalCoins);
    }
}
