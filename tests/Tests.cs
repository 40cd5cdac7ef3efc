/*
 * Checks the scripts against the scene that Program builds. The field initializers rebuild the
 * scene for each test instance. The constructor then sends console output to log and sends Awake
 * and Start, so assertions can search what was printed. GameObject.all, Input, Time, PlayerPrefs
 * and payInTests are static and shared by all tests, so tests run one at a time and each must
 * leave that state as it found it.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with the start's scene, Awake and Start sent.
public class Tests
{
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Initializers run in textual order, so holder at 529 is found in the scene just built here.
    /// </summary>
    readonly GameObject game = Program.Scene();
    readonly UiController ui;
    readonly Transform holder = GameObject.Find("MisilHolder").transform;

    public Tests()
    {
        // Output is redirected before Awake, so messages from Awake and Start land in log.
        Console.SetOut(log);
        Program.Send("Awake");
        Program.Send("Start");
        ui = game.GetComponent<UiController>();
    }

    string Count(int type)
    {
        return ui.cantidadMisiles[type].GetComponent<Text>().text;
    }

    [Fact]
    public void NoAdsPurchaseIsAppliedOnlyWhenPaid()
    {
        // As at the game's first start: the store is kept in a static field across tests.
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        var iap = game.GetComponent<IAPManager>();
        // The store field was just cleared, so the test expects the "Not initialized" message.
        iap.BuyNoAds();
        Assert.Contains("BuyProductID FAIL. Not initialized.", log.ToString());
        // Sending Start again initializes the store, which calls back at once, so the next
        // purchase reaches the store.
        game.SendMessage("Start");
        iap.BuyNoAds();
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'disable_ads'", log.ToString());
        // PlayerPrefs lives for the whole run; a declined purchase must leave Ads at its
        // missing-key value of 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
        Assert.True(ui.NoAds.activeSelf);
        UnityPurchasing.payInTests = true;
        iap.BuyNoAds();
        // Reset at once so later tests see declined purchases again.
        UnityPurchasing.payInTests = false;
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
        Assert.False(ui.NoAds.activeSelf);
        // An unknown product still returns Complete; the test only checks the logged message.
        Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = new Product("other") }));
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'other'", log.ToString());
    }

    [Fact]
    public void LevelButtonsUpToNivelAreLocked()
    {
        Assert.False(GameObject.Find("Level1").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("Level3").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TouchLaunchesTheChosenMissileAtTheTapOrPushedOutToMinDistance()
    {
        // At 10/1920 units per pixel, (540,1500) maps to (0, 2.8125); that is 2.81 from the
        // origin, beyond minDistance 2, so the missile is expected at the tap itself.
        Program.Frame(new Vector2(540, 1500), 0.5f);
        game.GetComponent<LaunchMisil>().misilType = 3;
        // (732,1152) maps to (1, 1), only 1.41 from the origin, so the missile is expected at
        // (1.41, 1.41), on the same direction at distance 2.
        Program.Frame(new Vector2(732, 1152), 0.5f);
        // Each launched type's count drops from 2 to 1.
        Assert.Equal("1 1", Count(0) + " " + Count(3));
        Assert.Equal(2, holder.childCount);
        Assert.Equal("misil0(Clone) (0.00, 2.81, 0.00)", holder.GetChild(0).gameObject.name + " " + holder.GetChild(0).position);
        Assert.Equal("misil3(Clone) (1.41, 1.41, 0.00)", holder.GetChild(1).gameObject.name + " " + holder.GetChild(1).position);
    }

    [Fact]
    public void NothingIsLaunchedWithinTheCooldownOutsideTheRangeWithButtonsHiddenOrWithoutMissiles()
    {
        // The test expects none of these five frames to launch anything, so the holder stays empty
        // and count 0 keeps the "0" it is given.
        Program.Frame(new Vector2(540, 1500), 0.4f);
        Program.Frame(new Vector2(540, 200), 0.5f);
        Program.Frame(new Vector2(540, 1900), 0.5f);
        ui.botones.SetActive(false);
        Program.Frame(new Vector2(540, 1500), 0.5f);
        ui.botones.SetActive(true);
        // A label reading "0" means no missiles of type 0 are left.
        ui.cantidadMisiles[0].GetComponent<Text>().text = "0";
        Program.Frame(new Vector2(540, 1500), 0.5f);
        Assert.Equal(0, holder.childCount);
        Assert.Equal("0", Count(0));
    }

    [Fact]
    public void LaunchRadiusIsDrawnAroundThePlanet()
    {
        // After the Update, the sphere is expected at the moved nucleo, with radius 2 matching
        // minDistance from Scene.
        GameObject.Find("nucleo").transform.position = new Vector3(1, -1, 0);
        Program.Send("Update");
        game.SendMessage("OnDrawGizmosSelected");
        Assert.Contains("DrawSphere center (1.00, -1.00, 0.00) radius 2 color RGBA(1.000, 1.000, 1.000, 0.196)", log.ToString());
    }

    [Fact]
    public void AdEventsSetTheLoadedFlag()
    {
        var ads = game.GetComponent<LoadedAdController>();
        ads.goTrue();
        Assert.True(ads.adLoadedMisil);
        ads.goFalse();
        Assert.False(ads.adLoadedMisil);
    }

    [Fact]
    public void OnlyADisabledMisilEnteringTheVoidIsMarkedInside()
    {
        // Instantiate copies each component, so the clone keeps misil0's disabled Misil.
        Program.Frame(new Vector2(540, 1500), 0.5f);
        var missile = holder.GetChild(0).gameObject;
        // An untagged collider must not mark the missile.
        missile.SendMessage("OnTriggerEnter2D", new GameObject("wall").AddComponent<Collider2D>());
        Assert.False(missile.GetComponent<Misil>().dentroD);
        var vacio = GameObject.Find("vacio").GetComponent<Collider2D>();
        missile.SendMessage("OnTriggerEnter2D", vacio);
        Assert.Equal("True 1", missile.GetComponent<Misil>().dentroD + " " + missile.GetComponent<Misil>().dentro);
        // misil[1] is the unlaunched original, whose Misil is enabled.
        var enabled = game.GetComponent<LaunchMisil>().misil[1];
        enabled.SendMessage("OnTriggerEnter2D", vacio);
        Assert.False(enabled.GetComponent<Misil>().dentroD);
    }
}
