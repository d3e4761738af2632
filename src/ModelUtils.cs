/*
 * Declares a fill contract returning edge and triangle index arrays, plus edge-split hit data.
 */
using UnityEngine;

public interface ITriangulator
{
    void Fill(out int[] newEdges, out int[] newTriangles, out int[] newTriangleEdges);
}

public struct EdgeHit
{
    public float scalar;
    public Edge splitA;
    public Edge splitB;
}

public struct Edge
{
}
