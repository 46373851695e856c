// Stand-in for the sign-in and leaderboard service: one local player, who always signs in, and the best
// score reported to each leaderboard.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        readonly Dictionary<string, long> best = new();

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        // Makes the one platform Social's active platform.
        public static void Activate() => Social.Active = instance ??= new();

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("Signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> board in best)
            {
                Console.WriteLine($"Leaderboard {board.Key}: best {board.Value}");
            }
        }
    }
}
