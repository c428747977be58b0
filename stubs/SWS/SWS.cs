// Stand-in for the SWS asset, outside code that cannot be had here: a path, and a mover that
// follows it, counting the distance it has gone.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour { }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        public float distance;

        void Update()
        {
            if (pathContainer != null) distance += speed * Time.deltaTime;
        }

        public void ChangeSpeed(float value) => speed = value;
    }
}
