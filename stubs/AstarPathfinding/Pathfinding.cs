// Stand-in for the A* Pathfinding Project: AstarPath.Scan does no work and a Seeker answers each
// request with a straight path from the start to the target, on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;
    void Awake() => active = this;
    void OnDestroy() { if (active == this) active = null; }
    public void Scan() { }
}

namespace Pathfinding
{
    public class GraphNode { }
    public class NavGraph { }
    public struct Progress { }
    public struct GraphHitInfo { }

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    public class Seeker : MonoBehaviour
    {
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            // A real Seeker returns a path that is still being searched, and fills its vectorPath
            // only when the search ends; this one returns a path that already holds the start and
            // end points.
            var p = new Path();
            p.vectorPath.Add(start);
            p.vectorPath.Add(end);
            if (callback != null) StartCoroutine(Deliver(p, callback));
            return p;
        }

        IEnumerator Deliver(Path p, OnPathDelegate callback)
        {
            yield return null;
            callback(p);
        }
    }

    public class FunnelModifier : MonoBehaviour { }

    public abstract class VersionedMonoBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UniqueComponentAttribute : Attribute { public string tag; }

    public interface IAstarAI
    {
        Vector3 destination { get; set; }
        Action onSearchPath { get; set; }
        bool reachedEndOfPath { get; }
        bool pathPending { get; }
        void SearchPath();
    }
}

namespace Pathfinding.Serialization
{
    public class GraphSerializationContext { }
}

namespace Pathfinding.Util
{
    public class GraphTransform { }
}
