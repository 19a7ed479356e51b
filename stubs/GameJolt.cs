// Stand-in for the Game Jolt API plug-in (the game's score server and sign-in): scores kept in memory per
// table. Nobody is signed in unless a test signs a user in.
using System;
using System.Collections.Generic;
using System.Linq;
using GameJolt.API.Objects;

namespace GameJolt.API
{
    public class Manager
    {
        public static Manager Instance { get; } = new Manager();
        public User CurrentUser { get; set; }
    }

    public static class Scores
    {
        internal static readonly Dictionary<int, List<Score>> tables = new Dictionary<int, List<Score>>();

        static List<Score> Table(int tableID) => tables.TryGetValue(tableID, out var t) ? t : tables[tableID] = new List<Score>();

        /// <summary>Answers with the table's best scores first, at most `limit`.</summary>
        public static void Get(Action<Score[]> callback, int tableID, int limit, bool currentUserOnly) =>
            callback(Table(tableID).Where(s => !currentUserOnly || s.PlayerName == Manager.Instance.CurrentUser?.Name)
                .OrderByDescending(s => s.Value).Take(limit).ToArray());

        /// <summary>Adds a guest's score under the given name.</summary>
        public static void Add(int value, string guestName, int tableID)
        {
            Table(tableID).Add(new Score { PlayerName = guestName, Value = value });
            Console.WriteLine($"[game jolt] table {tableID}: {guestName} {value}");
        }

        /// <summary>Adds the signed-in user's score; refused when nobody is signed in.</summary>
        public static bool Add(int value, int tableID)
        {
            if (Manager.Instance.CurrentUser == null) return false;
            Add(value, Manager.Instance.CurrentUser.Name, tableID);
            return true;
        }
    }
}

namespace GameJolt.API.Objects
{
    public class Score
    {
        public string PlayerName;
        public int Value;
    }

    public class User
    {
        public string Name;
    }
}

namespace GameJolt.UI
{
    public class Manager
    {
        public static Manager Instance { get; } = new Manager();

        /// <summary>No overlay here: prints the table.</summary>
        public void ShowLeaderboards(int tableID) =>
            API.Scores.Get(s => Console.WriteLine($"[game jolt] leaderboard {tableID}: " + string.Join(", ", s.Select(x => x.PlayerName + " " + x.Value))), tableID, 10, false);
    }
}
