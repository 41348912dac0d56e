using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorvolor.DataTypes.PathFinding
{
    /// <summary>
    /// Search state lives on the nodes themselves (IsVisited, PathParent), so every search resets
    /// all nodes of Graph before it returns, whether or not a path was found.
    /// </summary>
    public class PathFinder
    {
        #region Class Member(s)

        // Our Graph is Directed and can have cycles.
        private Graph graph = new Graph();

        /// <summary>
        /// Keyed by Node.Key. dist holds the cheapest known total edge cost to that node, and route
        /// holds the node it is reached from. Both are filled and emptied within one ShortestPath
        /// call.
        /// </summary>
        private Hashtable dist = new Hashtable();
        private Hashtable route = new Hashtable();

        #endregion Class Member(s)


        #region Breadth First Search

        public List<Node> BreadthFirstSearch(Node start, Node end)
        {
            // Create the ready/waiting queue.
            var workQueue = new Queue<Node>();

            // Add the starting point. A race condition 
            // could happen if the PathFinder instance is shared.
            workQueue.Enqueue(start);

            while (workQueue.Count != 0)
            {
                // End is returned as soon as it is discovered and is never enqueued, so this check
                // can only match start itself. When start shares end's Key the search returns
                // null.
                var currentNode = workQueue.Dequeue();
                // If the currentNode is the end node, we're done.
                if (currentNode.Key == end.Key)
                    break;

                // Neighbors are already marked when discovered. This line matters for start, so an
                // edge cycling back to it does not requeue it.
                currentNode.IsVisited = true;
                
                // Otherwise, process the current node.
                // First find its unvisited neighbors and add them
                // to the ready queue.
                foreach (EdgeToNeighbor neighbor in currentNode.Neighbors)
                {
                    // Marking on discovery keeps each node in the queue at most once, so cycles
                    // cannot loop forever.
                    if (!neighbor.Neighbor.IsVisited)
                    {
                        neighbor.Neighbor.IsVisited = true;
                        // This will set the path
                        // back from this discovered Neighbor node 
                        // up the chain of Parents they were found through.
                        // This will end up representing the solution
                        // path in reverse order from the end to start.
                        // Because BFS finds the nodes with an adjacency
                        // of 0 from the start, then 1, then 2...
                        // the first path solution found will be the 
                        // shortest. This works because BFS
                        // looks at all Nodes n steps away before processing
                        // Nodes n+1 steps away from the start.
                        if (neighbor.Neighbor.Key != end.Key)
                        {
                            neighbor.Neighbor.PathParent = currentNode;
                        }
                        else
                        {
                            neighbor.Neighbor.PathParent = currentNode;
                            // GetNodePath must run before ResetNodes, since the reset clears the
                            // PathParent links the path is read from.
                            var solution = GetNodePath(neighbor.Neighbor);
                            // Clean up some of our shared resources
                            // so that the PathFinder can be
                            // used to find one or more solutions to the problem.
                            ResetNodes();
                            return solution;
                        }
                        workQueue.Enqueue(neighbor.Neighbor);
                    }
                }
            }
            // If the workQueue has been exhausted and there was no
            // goal (end) node found.
            ResetNodes();
            return null;
        }
        #endregion Breadth First Search


        #region Depth First Search
        public List<Node> DepthFirstSearch(Node start, Node end)
        {
            var workStack = new Stack<Node>();
            workStack.Push(start);

            while (workStack.Count != 0)
            {
                var currentNode = workStack.Pop();
                // Unlike BFS this compares the nodes with == rather than by Key. As in BFS, only
                // start can match here, and that gives a null result.
                if (currentNode == end)  
                    break;

                currentNode.IsVisited = true;

                foreach (EdgeToNeighbor neighbor in currentNode.Neighbors)
                {
                    // Marking on push keeps each node on the stack at most once, so cycles cannot
                    // loop forever.
                    if (!neighbor.Neighbor.IsVisited)
                    {
                        neighbor.Neighbor.IsVisited = true;

                        // This will set the path
                        // back from this discovered Neighbor node 
                        // up the chain of Parents they were found through.
                        // This will end up representing the path in reverse 
                        // order from the end to the start if one is found.
                        // If this all never happens, there was no path.
                        if (neighbor.Neighbor != end)
                        {
                            neighbor.Neighbor.PathParent = currentNode;
                        }
                        else
                        {
                            neighbor.Neighbor.PathParent = currentNode;
                            var solution = GetNodePath(neighbor.Neighbor);
                            // Clean up some of our shared resources
                            // so that the PathFinder can be
                            // used to find one or more solutions to the problem.
                            ResetNodes();
                            return solution;
                        }
                        workStack.Push(neighbor.Neighbor);
                    }
                }
            }
            ResetNodes();
            return null;
        }
        #endregion Depth First Search


        #region Helper Functions

        /// <summary>
        /// Clears only the nodes listed in Graph.Nodes. Nodes outside the graph keep their marks.
        /// </summary>
        private void ResetNodes()
        {
            foreach (Node current in Graph.Nodes)
            {
                current.PathParent = null;
                current.IsVisited = false;
            }
        }

        /// <summary>
        /// Initialize the shortest path calculation data structures.
        /// </summary>
        /// <param name="start">The node key to begin the path at.</param>
        private void InitDistRouteTables(int start)
        {
            // In the implementation of Dijkstra's algorithm
            // we can think of the distance table and the route 
            // table as being parallel arrays where the distance
            // table has costs to various nodes and the route table 
            // has the path to them represented as going backwards. 
            // The distance along the route is the number of 
            // nodes along the route. The route to a node
            // is represented as "backwards" in that the destination node
            // is the key, and the value is the node 
            // you have to backtrack through.
            dist.Clear();
            route.Clear();
            foreach (Node n in graph.Nodes)
            {
                // Hashtable.Add throws on a key already present, so both tables are emptied first
                // and node keys must be unique. ShortestPath clears them before it returns.
                dist.Add(n.Key, int.MaxValue);
                // Equivilant to a None or Null reference.
                route.Add(n.Key, null);
            }
            // Start at cost 0, with int.MaxValue everywhere else, makes GetMin pick start first.
            dist[start] = 0;
        }


        /// <summary>
        /// This method is responsible for updating the dist and route tables.
        /// </summary>
        /// <param name="uCity">The start node.</param>
        /// <param name="vCity">The neighbor node we may cost update the route to.</param>
        /// <param name="cost">An edge weigth representing the cost to travel.</param>
        private void Relax(Node uCity, Node vCity, int cost)
        {
            // Get the number of nodes from the route's start node to u.
            int startToU = (int) dist[uCity.Key];

            // Get the number of nodes from the route's start node to v.
            int startToV = (int) dist[vCity.Key];

            // Is the route to v from u cheaper then the current 
            // route to v in terms of cost?
            if (startToU != int.MaxValue && startToV > (startToU + cost))
            {
                // The int.MaxValue check on u guards this sum, because an unreachable u plus a
                // positive cost would wrap negative in unchecked arithmetic and look cheapest.
                // Example: dist[u]=3, cost=4, dist[v]=10 sets dist[v]=7 and route[v]=u.
                dist[vCity.Key] = startToU + cost;
                route[vCity.Key] = uCity;
            }
        }

        private Node GetMin(NodeList nodes)
        {
            int minValue = int.MaxValue;
            Node minNode = null;
            foreach (Node n in nodes)
            {
                // Using <= lets a node still at int.MaxValue be chosen, so the result is null only
                // for an empty list. On ties the last node in list order wins.
                if ((int) dist[n.Key] <= minValue)
                {
                    minValue = (int) dist[n.Key];
                    minNode = n;
                }
            }
            return minNode;
        }


        #endregion Helper Functions


        #region Shortest Path Algorithm
        /// <summary>
        /// The findng of a shortest path is accomplished using
        /// the dist and route tables as a number of paths are built 
        /// and explored. This method performs that process.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns>The distance and the hops from start to end, or null when no path was computed.</returns>
        public string ShortestPath(Node start, Node end)
        {
            // Returns before the tables are built, so there is nothing to clear.
            if (start == end)
                return null;

            InitDistRouteTables(start.Key);
            
            NodeList vertices = new NodeList();
            vertices.AddRange(graph.Nodes);

            // Each time through the loop we visit 
            // one vertex in the graph until there are no 
            // more nodes to visit in the graph.
            while (vertices.Count > 0)
            {
                // Get the vertex in the graph with the 
                // current shortest distance (fewest number of hops).
                Node u = GetMin(vertices);

                // Remove the shortest distance node from the nodes still to visit.
                vertices.Remove(u);

                // For each neighbor of u, update dist and route
                // to the neighbor of u if appropriate.
                foreach (EdgeToNeighbor ev in u.Neighbors)
                {
                    // When u is unreachable its dist is int.MaxValue, and Relax leaves every
                    // neighbor unchanged.
                    Relax(u, ev.Neighbor, ev.Cost);
                }
            }

            // Here starts the display of the results code.
            string s =
                "The shortest path from " + start.Key + " to " + end.Key
                + " is " + dist[end.Key] + " miles and goes as follows: ";

            Stack displayStack = new Stack();
            // A copy is enough because only its Key is used for route lookups.
            Node hopFrom = new Node(end.Key, end.Description);

            Node hopTo = null;
            // Walks route backwards from end and stops on reaching start. An unreachable end
            // clears the tables and returns null. The stack then yields the hops start-first.
            while (true)
            {
                hopTo = hopFrom;
                hopFrom = (Node)route[hopFrom.Key];
                if (hopFrom == null)
                {
                    dist.Clear();
                    route.Clear();
                    return null;
                }
                displayStack.Push(hopFrom.Key + " to " + hopTo.Key + "\r\n");
                if (hopFrom.Key == start.Key)
                {
                    break;
                }
            }

            {
                // The builder starts with the heading in s. Capacity assumes about 30 characters
                // per hop, so 4 hops gives 120. The builder still grows if needed.
                var pathBuilder = new System.Text.StringBuilder(s, 30 * displayStack.Count);
                while (displayStack.Count > 0)
                {
                    pathBuilder.Append((string)displayStack.Pop());
                }
                // We are finished with these objects and need
                // to clean them up so the PathFinder instance
                // can be reused again.
                dist.Clear();
                route.Clear();
                return pathBuilder.ToString();
            }
        }
        #endregion Shortest Path Algorithm


        #region Core Functionality
        public virtual Graph Graph
        {
            get
            {
                return graph;
            }
            set
            {
                graph = value;
            }
        }

        public void ShowEdges()
        {
            foreach (Node n in graph.Nodes)
            {
                foreach (EdgeToNeighbor edge in n.Neighbors)
                {
                }
            }
        }

        public void PrintPath(Node node)
        {
            string pathDescription = "";
            // Walks from node back to its first ancestor, prepending each label so the text reads
            // start-first. Description is used when set, otherwise Key. Example: keys 1, 2, 3
            // without descriptions give "1 -> 2 -> 3".
            while (node != null)
            {
                if (pathDescription == "")
                {
                    if (node.Description == null)
                    {
                        pathDescription = node.Key.ToString();
                    }
                    else
                    {
                        pathDescription = node.Description;
                    }
                }
                else
                {
                    if (node.Description == null)
                    {
                        pathDescription = node.Key + " -> " + pathDescription;
                    }
                    else
                    {
                        pathDescription = node.Description + " -> " + pathDescription;
                    }
                }
                node = node.PathParent;
            }
        }

        /// <summary>
        /// Returns the path from the start to the specified node.
        /// Useful for TreeViews and such...maybe.
        /// </summary>
        /// <param name="node">The node key at the end of the path.</param>
        /// <returns>The path from the most distant parent to the starting node.</returns>
        public List<Node> GetNodePath(Node node)
        {
            var tempList = new List<Node>();

            // Follows PathParent until a null link, which start has after a reset. Example: C's
            // parent B and B's parent A give [A, B, C].
            while (node != null)
            {
                // Insertion at the front allows us 
                // to reverse the path when we're done. 
                tempList.Insert(0, node);
                node = node.PathParent;
            }

            return tempList;
        }
        #endregion Core Functionality
    }
}
