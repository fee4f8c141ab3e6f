/*
 * Exercises CrystalTweet through IExchangeUfl against the Twitterizer stub, which appends each
 * accepted post to twitter.txt. Before each test, the constructor stores a token and its secret in
 * the registry. Each test checks the answer string, and Recorded() shows whether a post was
 * written.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;


namespace CRUFL_GaldaDex
{
    /// <summary>
    /// One class, since CrystalTweet caches the registry tokens and the licence answer for the
    /// whole process. The install under test is unlicensed.
    /// </summary>
    public class CrystalTweetTests
    {
        private readonly IExchangeUfl ufl = new CrystalTweet();

        public CrystalTweetTests()
        {
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Northwind Labs", "Token", "test-token");
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Northwind Labs", "TokenSecret", "test-secret");
        }

        private static string Recorded()
        {
            return File.Exists("twitter.txt") ? File.ReadAllText("twitter.txt") : "";
        }

        [Fact]
        public void SendTweetPostsTheTextWithTheHashtag()
        {
            Assert.Equal("Success", ufl.SendTweet("Sales report printed"));
            // twitter.txt keeps growing across tests and runs, so only its last line is checked.
            string[] lines = File.ReadAllLines("twitter.txt");
            Assert.Equal("Sales report printed #CrystalTweet", lines[lines.Length - 1]);
        }

        [Fact]
        public void SendTweetAnswersTheRefusal()
        {
            string before = Recorded();
            // 130 characters plus the 14 of " #CrystalTweet" make 144, which is over the limit of
            // 140. The answer is the result name and the error message joined by a newline.
            Assert.Equal("BadRequest\nThe text is over 140 characters.", ufl.SendTweet(new string('x', 130)));
            Assert.Equal(before, Recorded());
        }

        [Fact]
        public void SendDirectMessageNeedsALicence()
        {
            string before = Recorded();
            Assert.Equal("Need a license to send a Direct Message. Go to www.northwindlabs.example for more information.", ufl.SendDirectMessage("Report ready", "alice"));
            Assert.Equal(before, Recorded());
        }

        [Fact]
        public void VersionIsOne()
        {
            Assert.Equal(1, ufl.Version());
        }
    }
}
