/*
 * Enums, interfaces and delegates shared by the pathfinding graphs. They cover options for
 * scanning, heuristics, graph layout and debug display, and the internal contract a graph
 * implements for scanning and serialization. They also give raycasting and traversal hooks and
 * callback signatures for graph, path and scan events. PathState tracks a path's stage and
 * PathCompleteState its outcome.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public enum CloseToDestinationMode
    {
        Stop = 0,
        ContinueToExactDestination = 1,
    }

    public enum ColliderType
    {
        Sphere = 0,
        Capsule = 1,
        Ray = 2,
    }

    public enum GraphDebugMode
    {
        Areas = 0,
        G = 1,
        H = 2,
        F = 3,
        Penalty = 4,
        Connections = 5,
        Tags = 6,
    }

    /// <summary>
    /// SeparateAndUnityInit is 3, the bitwise OR of SeparateThread (1) and UnityInit (2), and
    /// UnityPost is 4, so the members combine as bits; UnityThread (0) sets none.
    /// </summary>
    public enum GraphUpdateThreading
    {
        UnityThread = 0,
        SeparateThread = 1,
        UnityInit = 2,
        UnityPost = 4,
        SeparateAndUnityInit = 3,
    }

    public enum Heuristic
    {
        Manhattan = 0,
        DiagonalManhattan = 1,
        Euclidean = 2,
        None = 3,
    }

    public enum HeuristicOptimizationMode
    {
        None = 0,
        Random = 1,
        RandomSpreadOut = 2,
        Custom = 3,
    }

    public interface IGraphInternals
    {
        string SerializedEditorSettings { get; set; }
        void OnDestroy();
        void DestroyAllNodes();
        /// <summary>
        /// Returns a sequence of Progress values, so a scan can be stepped through with progress
        /// read between steps.
        /// </summary>
        IEnumerable<Progress> ScanInternal();
        void SerializeExtraInfo(Pathfinding.Serialization.GraphSerializationContext ctx);
        void DeserializeExtraInfo(Pathfinding.Serialization.GraphSerializationContext ctx);
        void PostDeserialization(Pathfinding.Serialization.GraphSerializationContext ctx);
        void DeserializeSettingsCompatibility(Pathfinding.Serialization.GraphSerializationContext ctx);
    }

    public interface INavmesh
    {
        void GetNodes(System.Action<GraphNode> del);
    }

    public interface IPathModifier
    {
        int Order { get; }
        void Apply(Path path);
        void PreProcess(Path path);
    }

    /// <summary>
    /// Each overload adds one input: a node hint, then hit details through out, then a trace list.
    /// </summary>
    public interface IRaycastableGraph
    {
        bool Linecast(Vector3 start, Vector3 end);
        bool Linecast(Vector3 start, Vector3 end, GraphNode hint);
        bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
        bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
    }

    public interface ITransformedGraph
    {
        Pathfinding.Util.GraphTransform transform { get; }
    }

    public interface ITraversalProvider
    {
        bool CanTraverse(Path path, GraphNode node);
        uint GetTraversalCost(Path path, GraphNode node);
    }

    public interface IVersionedMonoBehaviourInternal
    {
        int OnUpgradeSerializedData(int version, bool unityThread);
    }

    public interface IWorkItemContext
    {
        void QueueFloodFill();
        void EnsureValidFloodFill();
    }

    public enum InspectorGridMode
    {
        Grid = 0,
        IsometricGrid = 1,
        Hexagonal = 2,
        Advanced = 3,
    }

    /// <summary>
    /// Values are not neighbour counts: Four is 0, Eight is 1 and Six is 2, so casting to int does
    /// not give the count.
    /// </summary>
    public enum NumNeighbours
    {
        Four = 0,
        Eight = 1,
        Six = 2,
    }

    public delegate void OnGraphDelegate(NavGraph graph);

    public delegate void OnPathDelegate(Path p);

    public delegate void OnScanDelegate(AstarPath script);

    public delegate void OnScanStatus(Progress progress);

    public enum PathCompleteState
    {
        NotCalculated = 0,
        Error = 1,
        Complete = 2,
        Partial = 3,
    }

    public enum PathLog
    {
        None = 0,
        Normal = 1,
        Heavy = 2,
        InGame = 3,
        OnlyErrors = 4,
    }

    /// <summary>
    /// Stages numbered 0 to 4 in the listed order, with Created first and Returned last.
    /// </summary>
    public enum PathState
    {
        Created = 0,
        PathQueue = 1,
        Processing = 2,
        ReturnQueue = 3,
        Returned = 4,
    }

    public enum RayDirection
    {
        Up = 0,
        Down = 1,
        Both = 2,
    }

    /// <summary>
    /// Stored in a single byte.
    /// </summary>
    public enum Side : byte
    {
        Colinear = 0,
        Left = 1,
        Right = 2,
    }
}
