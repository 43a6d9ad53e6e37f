/*
 * Sorted map from integer keys to strings, enumerated in ascending key order.
 */
using System.Collections.Generic;

namespace NodeContainer
{
    public class NodeID_NameDict : SortedDictionary<int, string>
    {
        public NodeID_NameDict()
        {
        }
    }
}
