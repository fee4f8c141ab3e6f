using System;
using System.Linq;


namespace CRUFL_GaldaDex
{
    /// <summary>
    /// Does the host's part: calls a function of IExchangeUfl by name, as a report formula does,
    /// e.g. Example.exe SendTweet "Sales report printed", and prints its answer.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            IExchangeUfl ufl = new CrystalTweet();
            object answer = typeof(IExchangeUfl).GetMethod(args[0]).Invoke(ufl, args.Skip(1).ToArray());
            Console.WriteLine(answer);
        }
    }
}
