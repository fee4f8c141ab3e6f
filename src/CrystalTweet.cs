using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Twitterizer;


namespace CRUFL_GaldaDex
{
    /// <summary>
    /// COM-visible with no generated class interface, so COM callers reach it only through
    /// IExchangeUfl; the fixed Guid keeps its class identity stable across registrations.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CB457627-BC0F-4B02-A9F4-E384FA20D504")]
    [ComVisible(true)]

    public class CrystalTweet : IExchangeUfl
    {
        /// <summary>
        /// Returns "Success" or an error text instead of throwing, so the caller always gets a
        /// string; any exception, including a failed registry read, comes back as its message.
        /// </summary>
        public string SendTweet(string message)
        {
            try
            {
                OAuthTokens tokens = TokenFactory.FetchToken();

                // Unlicensed installs get a hashtag appended before posting, so the posted text is
                // longer than the caller's message.
                if (!TokenFactory.IsLicensed())
                {
                    message += " #CrystalTweet";
                }

                TwitterResponse<TwitterStatus> tweet = TwitterStatus.Update(tokens, message);
                if (tweet.Result == RequestResult.Success)
                {
                    return "Success";
                }
                else
                {
                    // Failure text is the result name and the service's error message, separated
                    // by a newline.
                    return tweet.Result.ToString() + "\n" + tweet.ErrorMessage.ToString();
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }

        }

        /// <summary>
        /// The licence is checked before any token is fetched, so an unlicensed call never reads
        /// the token values or reaches the network.
        /// </summary>
        public string SendDirectMessage(string message, string toUser)
        {
            if (TokenFactory.IsLicensed())
            {
                try
                {
                    OAuthTokens tokens = TokenFactory.FetchToken();
                    TwitterResponse<TwitterDirectMessage> directMessage = TwitterDirectMessage.Send(tokens, toUser, message);
                    if (directMessage.Result == RequestResult.Success)
                    {
                        return "Success";
                    }
                    else
                    {
                        // Unlike SendTweet, only the error message is returned, without the result
                        // name.
                        return directMessage.ErrorMessage;
                    }
                }
                catch (Exception exception)
                {
                    return exception.Message;
                }
            }
            else
            {
                return "Need a license to send a Direct Message. Go to www.northwindlabs.example for more information.";
            }
        }


        public int Version()
        {
            return 1;
        }

        /// <summary>
        /// Holds process-wide static state shared by both send methods.
        /// </summary>
        private sealed class TokenFactory
        {
            private static OAuthTokens twitterToken;
            /// <summary>
            /// Empty means not yet checked; after the first check it holds "Y" or "N" for the life
            /// of the process.
            /// </summary>
            private static string license = "";

            /// <summary>
            /// Tokens are read from the registry once and cached statically, so later registry
            /// edits take effect only in a new process. A read that throws caches nothing.
            /// </summary>
            public static OAuthTokens FetchToken()
            {
                if (twitterToken == null)
                {
                    OAuthTokens tokens = new OAuthTokens();
                    // If the registry key itself is missing, GetValue returns null and ToString
                    // throws, so nothing is cached and the send method returns the exception
                    // message.
                    tokens.AccessToken = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Northwind Labs", "Token", "").ToString();
                    tokens.AccessTokenSecret = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Northwind Labs", "TokenSecret", "").ToString();
                    tokens.ConsumerKey = "YOUR_CONSUMER_KEY";
                    tokens.ConsumerSecret = "YOUR_CONSUMER_SECRET";
                    twitterToken = tokens;
                }

                return twitterToken;
            }

            public static bool IsLicensed()
            {
                // Only the first call reads the registry, and a missing value defaults to "N". A
                // key passes when it is eight characters long and its first "A" is at index three;
                // any read error counts as unlicensed.
                if (license == "")
                {
                    try
                    {
                        license = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Northwind Labs", "Key", "N").ToString();
                        if (license.Length == 8 && license.IndexOf("A") == 3)
                        {
                            license = "Y";
                        }
                        else
                        {
                            license = "N";
                        }
                    }
                    catch (Exception)
                    {
                        license = "N";
                    }

                }
                return (license == "Y");
            }
        }
    }
}
