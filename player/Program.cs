// Starts the PC build (or the iOS one) at the Logo scene and runs the commands typed on standard
// input, one a line, until quit or the end of the input; on quit it prints the addresses opened since
// the last show.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        bool ios = false, trial = false;
        int? seed = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--ios":
                    ios = true;
                    break;
                case "--trial":
                    trial = true;
                    break;
                case "--prefs":
                    prefs = args[++i];
                    break;
                case "--seed":
                    seed = int.Parse(args[++i]);
                    break;
                default:
                    Console.Error.WriteLine("usage: player [--ios] [--trial] [--prefs FILE] [--seed N]");
                    return 2;
            }
        }
        Player player = Player.Start(prefs, ios, trial, seed);
        string line;
        while (!UnityEngine.Host.Quitted && (line = Console.ReadLine()) != null)
        {
            string output = player.Do(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output.TrimEnd());
            }
        }
        if (UnityEngine.Host.Quitted && UnityEngine.Host.Urls.Count > 0)
        {
            Console.WriteLine("opened: " + string.Join(", ", UnityEngine.Host.Urls));
        }
        return 0;
    }
}
