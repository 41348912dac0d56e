/*
 * Pairs a name with a list of ReportField elements; Elements is null until assigned.
 */
using System.Collections.Generic;

namespace Dorvolor.DataTypes
{
    public class SubgroupElementSet
    {
        public string Name { get; set; }
        public List<ReportField> Elements { get; set; }
    }
}
