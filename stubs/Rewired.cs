// Stand-in for the Rewired input plug-in: one fixed keyboard map read through the Input stand-in.
// MoveHorz D/A, MoveVert W/S, Smash J, RotLeft Q, RotRight E.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();

        public class PlayerHelper
        {
            public Player GetPlayer(int playerId) => new Player();
        }
    }

    public class Player
    {
        // An axis: its positive key, then its negative one.
        static readonly Dictionary<string, KeyCode[]> map = new Dictionary<string, KeyCode[]>
        {
            ["MoveHorz"] = new[] { KeyCode.D, KeyCode.A }, ["MoveVert"] = new[] { KeyCode.W, KeyCode.S },
            ["Smash"] = new[] { KeyCode.J }, ["RotLeft"] = new[] { KeyCode.Q }, ["RotRight"] = new[] { KeyCode.E },
        };

        public float GetAxis(string actionName) => (Input.GetKey(map[actionName][0]) ? 1f : 0f) - (Input.GetKey(map[actionName][1]) ? 1f : 0f);
        public bool GetButtonDown(string actionName) => Input.GetKeyDown(map[actionName][0]);
        public bool GetButtonUp(string actionName) => Input.GetKeyUp(map[actionName][0]);
    }
}
