// Stand-in for the outside waypoint controller asset, not that asset: a small working replacement
// with only what the game's scripts read.
using UnityEngine;

namespace TurnTheGameOn
{
    public class WaypointController : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
        // The waypoint being driven to: 0 at the start, one more each time the car enters it.
        public int nextWP;

        public int TotalWaypoints => waypoints.Length;

        void OnTriggerEnter(Collider other)
        {
            if (nextWP < waypoints.Length && other.transform == waypoints[nextWP])
                nextWP++;
        }
    }
}
