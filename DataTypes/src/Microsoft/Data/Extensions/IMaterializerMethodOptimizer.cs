using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Microsoft.Data.Extensions
{
    /// <summary>
    /// Optimizers may be run against query results, allowing the materialization of records to be replaced
    /// by optimized method calls.
    /// </summary>
    public interface IMaterializerMethodOptimizer
    {
        /// <summary>
        /// Given a method call that would normally be performed by the standard Materializer, optionally returns an optimized implementation of that method.
        /// </summary>
        /// <param name="fieldNames">The list of field names is that available in the result set that we are materializing.</param>
        /// <param name="recordParameter">The parameter of the materializer where object materialization wil be performed.</param>
        /// <param name="methodCall">A method call that would otherwise be performed by the materilizer. If the optimizer is able to specialize this operation, it should return an expression representing the optimized method call.</param>
        /// <returns>An expression that should replace the standard method call, or <paramref name="methodCall"/>, if the method call does not need to be optimized.</returns>
        Expression OptimizeMethodCall(
            ReadOnlyCollection<string> fieldNames,
            ParameterExpression recordParameter,
            MethodCallExpression methodCall);
    }
}
