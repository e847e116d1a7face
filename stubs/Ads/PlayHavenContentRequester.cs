// Stand-in for the PlayHaven plugin's content requester: prints the placement it would fetch or show.
using UnityEngine;

namespace PlayHaven
{
    public class PlayHavenContentRequester : MonoBehaviour
    {
        public string placement;

        public void PreFetch()
        {
            Debug.Log("[PlayHaven] prefetch " + placement);
        }

        public void Request()
        {
            Debug.Log("[PlayHaven] content shown: " + placement);
        }
    }
}
