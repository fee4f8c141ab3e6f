// Stand-in for the Twitterizer library and Twitter's service: it checks a post as the service
// would and records it as a line of twitter.txt in the working directory instead of sending it.
using System;
using System.IO;


namespace Twitterizer
{
    public enum RequestResult
    {
        Success,
        Unauthorized,
        BadRequest
    }

    public class OAuthTokens
    {
        public string AccessToken { get; set; }
        public string AccessTokenSecret { get; set; }
        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
    }

    public class TwitterResponse<T>
    {
        public RequestResult Result { get; set; }
        public string ErrorMessage { get; set; }

        internal static TwitterResponse<T> Post(OAuthTokens tokens, string text, string line)
        {
            TwitterResponse<T> response = new TwitterResponse<T>();
            // Only the access token and its secret are checked here, and ConsumerKey and
            // ConsumerSecret are ignored, while the real library signs each request with all four
            // values.
            if (string.IsNullOrEmpty(tokens.AccessToken) || string.IsNullOrEmpty(tokens.AccessTokenSecret))
            {
                response.Result = RequestResult.Unauthorized;
                response.ErrorMessage = "Not signed in: the access token or its secret is empty.";
            }
            else if (text.Length > 140)
            {
                response.Result = RequestResult.BadRequest;
                response.ErrorMessage = "The text is over 140 characters.";
            }
            else
            {
                File.AppendAllText("twitter.txt", line + Environment.NewLine);
                response.Result = RequestResult.Success;
            }
            return response;
        }
    }

    public class TwitterStatus
    {
        public static TwitterResponse<TwitterStatus> Update(OAuthTokens tokens, string text)
        {
            return TwitterResponse<TwitterStatus>.Post(tokens, text, text);
        }
    }

    public class TwitterDirectMessage
    {
        public static TwitterResponse<TwitterDirectMessage> Send(OAuthTokens tokens, string screenName, string text)
        {
            return TwitterResponse<TwitterDirectMessage>.Post(tokens, text, "@" + screenName + " " + text);
        }
    }
}
