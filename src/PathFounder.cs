/*
 * Computes shortest routes between NavPoints with Dijkstra's algorithm over straight-line edge
 * lengths. RefreshGraph must run first: it builds one node per point, maps points to nodes, and
 * turns each point's navLinks into edges sorted by length. FoundPath resets every node's distance,
 * visited flag and predecessor, relaxes the whole reachable graph, and then walks predecessors
 * back from the destination to build the point list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class GraphLink {
    public GraphNode linkedNode;
    public float distance;
}

public class PathFounder {

    private GraphNode[] nodes;
    /// <summary>
    /// Maps each NavPoint to its node. Add throws if the same point appears twice in the array.
    /// </summary>
    private Dictionary<NavPoint, GraphNode> nodesFounder = new Dictionary<NavPoint, GraphNode>();
    
    public void RefreshGraph(NavPoint[] points) {
        nodes = new GraphNode[points.Length];
        nodesFounder.Clear();
        
        for (int i = 0; i < points.Length; i++) {
            GraphNode newNode = new GraphNode();
            {
                newNode.curDistance = 0;
                newNode.visited = false;
                newNode.refPoint = points[i];
                newNode.lastNode = null;
            }
            nodes[i] = newNode;
            nodesFounder.Add(points[i], newNode);
        }

        for (int i = 0; i < nodes.Length; i++) {
            int pointLinksCount = points[i].navLinks.Count;
            GraphLink[] graphLinks = new GraphLink[pointLinksCount];
            for (int j = 0; j < pointLinksCount; j++) {
                NavPoint findPoint = points[i].navLinks[j];
                int pointIndex = Array.FindIndex(points, 
                        point => point == findPoint);
                // Links to points outside the given array are skipped with a warning. They leave
                // null slots that the FindAll below removes.
                if(pointIndex != -1) {
                    GraphLink newLink = new GraphLink();
                    {
                        newLink.linkedNode = nodes[pointIndex];
                        newLink.distance = Vector3.Distance(points[i].transform.position, findPoint.transform.position);
                    }
                    graphLinks[j] = newLink;
                }
                else {
                    Debug.LogWarning("Linked node not found in navigation points! Check links for node "+points[i].name);
                }
            }
            graphLinks = Array.FindAll(graphLinks, link => link != null);
            // Orders the edges by ascending length. This changes only the order of relaxation, not
            // which path is found.
            Array.Sort(graphLinks, 
                (link, graphLink) => {
                    if (link.distance > graphLink.distance) {
                        return 1;
                    }
                    else if(link.distance < graphLink.distance) {
                        return -1;
                    }
                    else {
                        return link.distance.CompareTo(graphLink.distance);
                    }
                });

            nodes[i].links = graphLinks;
        }
    }

    public void FoundPath(NavPoint sourcePoint, NavPoint destinationPoint, out List<NavPoint> foundPath) {
        GraphNode source;
        GraphNode destination;
        if(nodesFounder.TryGetValue(sourcePoint, out source) && 
                nodesFounder.TryGetValue(destinationPoint, out destination)) {

            // Sets all distances to float.MaxValue first. The source is then the only node at 0,
            // so it is picked first.
            ClearGraph();
            source.curDistance = 0;

            FoundByDejkstra(source, destination, out foundPath);
        }
        else {
            Debug.LogWarning("Navigation graph not refreshed. Do it for found paths");
            foundPath = null;
        }
    }

    private void ClearGraph() {
        foreach (var node in nodes) {
            node.curDistance = float.MaxValue;
            node.visited = false;
            node.lastNode = null;
        }
    }

    private void FoundByDejkstra(GraphNode sourceNode, GraphNode destinationNode, out List<NavPoint> foundPath) {

        // Runs until no unvisited node has a finite distance, so the whole reachable graph is
        // processed, not just up to the destination.
        while (true) {
            GraphNode nextNode = FoundNextNode();
            if (nextNode != null) {
                UpdateNode(nextNode);
            }
            else {
                break;
            }
        }

        foundPath = new List<NavPoint>();
        GraphNode pointedNode = destinationNode;
        // Walks predecessors from the destination back toward the source.
        while (pointedNode != null && pointedNode != sourceNode) {
            foundPath.Add(pointedNode.refPoint);
            pointedNode = pointedNode.lastNode;
        }
        // An unreachable destination has no predecessor, so the walk adds only the destination and
        // ends on null. When source equals destination the walk adds nothing, and the result is
        // just [source].
        if (foundPath.Count == 1 && pointedNode == null) {
            foundPath = null;
            Debug.Log("Path not found! Check links for nodes.");
        }
        else {
            foundPath.Add(sourceNode.refPoint);
            foundPath.Reverse();
            Debug.Log("Path is found! Distance: " + destinationNode.curDistance);
        }
        
    }

    private GraphNode FoundNextNode() {
        float nextSmallestDist = float.MaxValue;
        GraphNode nextNode = null;
        foreach (var node in nodes) {
            // The strict comparison skips nodes still at float.MaxValue, so unreachable nodes are
            // never picked and the loop ends.
            if (!node.visited && node.curDistance < nextSmallestDist) {
                nextNode = node;
                nextSmallestDist = node.curDistance;
            }
        }
        return nextNode;
    }

    private void UpdateNode(GraphNode node) {
        foreach(GraphLink link in node.links) {
            float linkDist = node.curDistance + link.distance;
            // Relaxes an edge only into unvisited nodes, and only when it gives a shorter total.
            // For example, a node at 5 with an edge of 3 lowers a neighbour from 10 to 8 and makes
            // itself the neighbour's predecessor.
            if(!link.linkedNode.visited && link.linkedNode.curDistance > linkDist) {
                link.linkedNode.curDistance = linkDist;
                link.linkedNode.lastNode = node;
            }
        }
        node.visited = true;
    }
}
