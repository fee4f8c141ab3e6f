using System.Runtime.InteropServices;


namespace CRUFL_GaldaDex
{
    /// <summary>
    /// The functions that a report calls on CrystalTweet through COM.
    /// </summary>
    [Guid("F765DF6A-4282-46C4-92D8-FC17FC08E9E4")]
    [ComVisible(true)]

    public interface IExchangeUfl
    {
        string SendTweet(string message);

        string SendDirectMessage(string message, string toUser);

        int Version();
    }
}
