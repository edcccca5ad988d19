using System.Linq;

using UnityEngine;

/// <summary>
/// Custom Transform utilities class
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// Retrieve Component[] in children of current node while skipping a certain number of following levels.
    /// </summary>
    /// <typeparam name="T">Type of Component to retrieve</typeparam>
    /// <param name="transform">Transform component of the originating node</param>
    /// <param name="skipChildren">Number of childrens to skip; 0 - current node, 1 - child node, etc.</param>
    /// <param name="includeInactive">Include inactive Components in list; default false</param>
    public static T[] GetComponentsInChildren<T>(this Transform transform, int skipChildren, bool includeInactive = false)
        where T : Component
    {
        // Do not skip any children
        if (skipChildren == 0) return transform.GetComponentsInChildren<T>(includeInactive);
        
        // Skips specified number of children, calls GetComponentsInChildren on each one with skipChildren - 1
        skipChildren -= 1;
        // Each level down passes the reduced count to every direct child, so with a count of 2
        // only nodes two levels below this one start the normal search; a node with no children at
        // that depth adds nothing and gives an empty array.
        return transform.Cast<Transform>().SelectMany(child => child.GetComponentsInChildren<T>(skipChildren, includeInactive)).ToArray();
    }
}
