using System.Collections.Generic;

namespace Dorvolor.DataTypes.PathFinding
{
    /// <summary>
    /// A graph node: a key, an optional description, its outgoing edges, and the search state
    /// (IsVisited, PathParent) that PathFinder sets and resets.
    /// </summary>
    public class Node
    {
        private readonly List<EdgeToNeighbor> _neighbors = new List<EdgeToNeighbor>();

        public Node(int key, string description)
        {
            Key = key;
            Description = description;
        }

        public int Key { get; private set; }

        public string Description { get; private set; }

        public List<EdgeToNeighbor> Neighbors
        {
            get { return _neighbors; }
        }

        public bool IsVisited { get; set; }

        public Node PathParent { get; set; }
    }
}
