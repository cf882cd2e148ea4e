// Stand-in for Curvy's spline follower: a component that the game's scripts switch off. No spline
// is followed.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class FollowSpline : MonoBehaviour { }
}
