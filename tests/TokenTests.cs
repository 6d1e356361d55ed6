using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Dordevel.IDChecker;
using IDCheckerInternalDordevel;
using Xunit;

#if UNITY_EDITOR
// Each test runs in a temporary folder, the Unity project's folder, with no tokens loaded.
public class TokenTests : IDisposable
{
    const string Ios = """{"bundle": "com.space", "platformName": "ios", "wazzappAdsToken": "ads-i", "flurryId": "flurry-i", "unityAdsUnits": "unity-i", "admobUnits": ["banner-i", "inter-i"]}""";
    const string Android = """{"bundle": "com.space", "platformName": "Android", "wazzappAdsToken": "ads-a", "flurryId": "flurry-a", "unityAdsUnits": "unity-a", "admobUnits": ["banner-a", "inter-a"]}""";

    readonly string home = Directory.GetCurrentDirectory();
    readonly DirectoryInfo folder = Directory.CreateTempSubdirectory();

    public TokenTests()
    {
        Directory.SetCurrentDirectory(folder.FullName);
        TokenInformation.CurrentInstance = null;
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(home);
        folder.Delete(true);
    }

    static string Reply(string id, params string[] data)
    {
        return $$"""{"_id": {"$oid": "{{id}}"}, "isCompleted": true, "applicationName": "Space: The Game, Deluxe", "amplitudeId": "amp-1", "data": [{{string.Join(", ", data)}}]}""";
    }

    [Fact]
    public void ParsedTokensAreReadBackFromTheAssetForThisPlatform()
    {
        TokenInformation.ParseJSON(Reply("1", Ios, Android));
        Assert.Equal(new[] { "ads-a", "flurry-a", "unity-a", "banner-a", "inter-a" }, Enum.GetValues<TokenType>().Select(DordevelIDChecker.GetTokenByType));
    }

    [Fact]
    public void AnErrorReplyGivesNullAndWritesNothing()
    {
        Assert.Null(TokenInformation.ParseJSON("""{"error": "no such app"}"""));
        Assert.False(Directory.Exists("Assets"));
    }

    [Fact]
    public void ANameThatIsNoTokenTypeGivesEmpty()
    {
        TokenInformation.ParseJSON(Reply("1", Android));
        Assert.Equal("", TokenInformation.GetTokenByName("dordeVel"));
    }

    [Fact]
    public void AReplyWithNoEntryForThisPlatformGivesEmpty()
    {
        TokenInformation.ParseJSON(Reply("1", Ios));
        Assert.Equal("", DordevelIDChecker.GetTokenByType(TokenType.DordeVel));
    }

    [Fact]
    public void AmplitudeIdIsTrimmedOfAllWhiteSpace()
    {
        TokenInformation.ParseJSON(Reply("1", Android).Replace("amp-1", "\\tamp-1\\n"));
        Assert.Equal("amp-1", TokenInformation.Read().AmplitudeID);
    }

    [Theory]
    [InlineData("1", true)]  // the server holds this record; its name has a colon and a comma
    [InlineData("2", false)] // the server's record has another token
    [InlineData("3", false)] // the server knows no such id
    public void IsValidAsksTheIdServer(string id, bool valid)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Request.IdServerUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        using (new IdServer("[" + Reply("1", Ios, Android) + ", " + Reply("2", Android.Replace("ads-a", "ads-x")) + "]", Request.IdServerUrl))
        {
            TokenInformation.ParseJSON(Reply(id, Ios, Android));
            Assert.Equal(valid, DordevelIDChecker.IsValid());
        }
        Assert.False(DordevelIDChecker.IsValid()); // no server answers
    }

    [Fact]
    public void WithNoStoredTokensTheyAreEmptyAndInvalid()
    {
        Assert.Equal("", DordevelIDChecker.GetTokenByType(TokenType.Unity));
        Assert.False(DordevelIDChecker.IsValid());
    }
}
#endif
