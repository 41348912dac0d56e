namespace Dorvolor.DataTypes.PathFinding
{
    /// <summary>
    /// An outgoing edge of a node: the node it leads to and its cost.
    /// </summary>
    public class EdgeToNeighbor
    {
        public EdgeToNeighbor(Node neighbor, int cost)
        {
            Neighbor = neighbor;
            Cost = cost;
        }

        public Node Neighbor { get; private set; }

        public int Cost { get; private set; }
    }
}
