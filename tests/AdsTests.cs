using System;
using com.unity3d.player;
using Dordevel;
using UnityEngine;
using Xunit;

// The plug-in's statics and the scene are shared by all tests, and TokenTests changes the current folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests
{
    // The scene as the example builds it, started once.
    static readonly GameObject plugin = Example.StartPlugin();

    [Fact]
    public void StartRenamesThePluginLoadsAnAdOnTheDeviceAndDestroysASecondPlugin()
    {
        Assert.Equal("UnityDordevelSDKPlugin", plugin.name);
#if UNITY_EDITOR
        Assert.Empty(UnityPlayer.currentActivity.Calls); // the Java bridge is the device's alone
#else
        Assert.Contains("LoadAd(True)", UnityPlayer.currentActivity.Calls);
#endif
        GameObject second = Example.StartPlugin();
        Assert.Null(GameObject.Find(second.name));
    }

    [Fact]
    public void AdLeftApplicationMessageRaisesItsEvent()
    {
        Assert.Raises(h => DordevelAds.AdLeftApplication += h, h => DordevelAds.AdLeftApplication -= h,
            () => UnityPlayer.UnitySendMessage(plugin.name, "MessageHandler", "ad_left_application"));
    }

    [Theory]
    [InlineData("no json")]
    [InlineData("{\"image\": \"\"}")]
    [InlineData("{\"text\": \"Play\"}")]
    public void ButtonReceiverDropsAButtonItCannotRead(string buttonData)
    {
        WazzButton before = DordevelAds.seeAlsoButton;
        int loaded = 0;
        Action onLoaded = () => loaded++;
        DordevelAds.ButtonLoaded += onLoaded;
        UnityPlayer.UnitySendMessage(plugin.name, "ButtonReceiver", buttonData);
        DordevelAds.ButtonLoaded -= onLoaded;
        Assert.Equal(0, loaded);
        Assert.Same(before, DordevelAds.seeAlsoButton);
    }

#if !UNITY_EDITOR
    [Fact]
    public void ShowAdRaisesAdClosed()
    {
        Assert.True(DordevelAds.isAdReady);
        Assert.Raises(h => DordevelAds.AdClosed += h, h => DordevelAds.AdClosed -= h, DordevelAds.ShowAd);
    }

    [Fact]
    public void LoadButtonRaisesButtonLoadedWithTheButton()
    {
        Assert.Raises(h => DordevelAds.ButtonLoaded += h, h => DordevelAds.ButtonLoaded -= h, DordevelAds.LoadButton);
        Assert.Equal("See also", DordevelAds.seeAlsoButton.Text);
        Assert.Equal((2, 1), (DordevelAds.seeAlsoButton.Texture.width, DordevelAds.seeAlsoButton.Texture.height));
    }

    [Fact]
    public void SendEventAndRunButtonActionReachTheSdk()
    {
        DordevelAds.SendEvent("level", "3", "won");
        DordevelAds.RunButtonAction();
        Assert.Equal(new[] { "SendEvent(level, 3, won)", "RunButtonAction()" }, UnityPlayer.currentActivity.Calls[^2..]);
    }
#endif
}
