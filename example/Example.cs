// The start: does the engine's part, then calls the plug-in as a game and an editor script would.
using System;
using System.IO;
using com.unity3d.player;
using Dordevel;
using Dordevel.IDChecker;
using IDCheckerInternalDordevel;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Builds the plug-in's GameObject and then sends Start to it by hand, because this program has
    /// no engine loop to call Start.
    /// </summary>
    public static GameObject StartPlugin()
    {
        GameObject plugin = new GameObject("Ads");
        // showOnStart is set before Start is sent so that Start sees it; on the device the tests
        // expect LoadAd(True) to result.
        plugin.AddComponent<DordevelAds>().showOnStart = true;
        plugin.SendMessage("Start");
        return plugin;
    }

    public static void Main(string[] args)
    {
        // The handlers are subscribed before the plug-in starts, so no event raised by the calls
        // below is missed.
        DordevelAds.AdClosed += () => Console.WriteLine("Ad closed");
        DordevelAds.ButtonLoaded += () => Console.WriteLine("Button loaded: \"" + DordevelAds.seeAlsoButton.Text + "\", "
            + DordevelAds.seeAlsoButton.Texture.width + "x" + DordevelAds.seeAlsoButton.Texture.height);
        StartPlugin();
        Console.WriteLine("Ad ready: " + DordevelAds.isAdReady);
        DordevelAds.ShowAd();
        DordevelAds.LoadButton();
        DordevelAds.RunButtonAction();
        DordevelAds.SendEvent("level_complete", "1");
        // Calls records what reached the activity, one entry per LoadAd, RunButtonAction or
        // SendEvent call.
        Console.WriteLine("Reached the SDK: " + string.Join("; ", UnityPlayer.currentActivity.Calls));
        // With no file argument only the ads part runs; otherwise args[0] is read as an ID server
        // reply, its tokens are stored and each one is printed back.
        if (args.Length == 0)
            return;

        TokenInformation.ParseJSON(File.ReadAllText(args[0]));
        Console.WriteLine("Tokens read back from " + DordevelIDChecker.LocalTokenStorageFullPath + ":");
        foreach (TokenType type in Enum.GetValues<TokenType>())
            Console.WriteLine("  " + type + ": " + DordevelIDChecker.GetTokenByType(type));
        // IsValid asks the server at Request.IdServerUrl, so it prints false unless a server
        // answers there.
        Console.WriteLine("IsValid: " + DordevelIDChecker.IsValid());
    }
}
