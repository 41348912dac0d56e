namespace Dorvolor.DataTypes.PathFinding
{
    /// <summary>
    /// A directed graph, held as the list of its nodes; each node holds its outgoing edges.
    /// </summary>
    public class Graph
    {
        private readonly NodeList _nodes = new NodeList();

        public NodeList Nodes
        {
            get { return _nodes; }
        }
    }
}
