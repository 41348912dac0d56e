using System.Collections.Generic;

namespace Dorvolor.DataTypes.PathFinding
{
    /// <summary>
    /// The nodes of a graph.
    /// </summary>
    public class NodeList : List<Node>
    {
    }
}
