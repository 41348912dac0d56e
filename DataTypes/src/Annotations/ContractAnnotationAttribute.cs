using System;

namespace Dorvolor.DataTypes.Annotations
{
    /// <summary>
    /// Describes dependency between method input and output.
    /// </summary>
    /// 
    /// <syntax>
    /// <p>Function Definition Table syntax:</p>
    /// <list>
    ///     <item>FDT      ::= FDTRow [;FDTRow]*</item>
    ///     <item>FDTRow   ::= Input =&gt; Output | Output &lt;= Input</item>
    ///     <item>Input    ::= ParameterName: Value [, Input]*</item>
    ///     <item>Output   ::= [ParameterName: Value]* {halt|stop|void|nothing|Value}</item>
    ///     <item>Value    ::= true | false | null | notnull | canbenull</item>
    /// </list>
    /// If syntax is incorrect, annotation is ignored.
    /// 
    /// <para>Examples of usage:</para>
    /// <list>
    ///     <item><c>[ContractAnnotation("s:null => true")]</c> <c>bool IsNullOrEmpty(string s)</c>, method returns <c>true</c> if string parameter is null.</item>
    ///     <item><c>[ContractAnnotation("halt &lt;= condition: false")]</c> <c>void Assert(bool condition, string text)</c>, if condition is false, execution is halted.</item>
    /// </list>
    /// </syntax>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public sealed class ContractAnnotationAttribute : Attribute
    {
        /// <param name="contract">Contract statement</param>
        public ContractAnnotationAttribute([NotNull] string contract) : this(contract, false)
        {
        }

        /// <param name="contract">Contract statement</param>
        /// <param name="forceFullStates">Forces full states analysis, may produce more warnings about possible exceptions, but may decrease performance</param>
        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
        {
            // The contract is stored as given. It is parsed only by the analysis tools that read
            // this attribute.
            Contract = contract;
            // The single-argument constructor passes false here, so full states analysis runs only
            // when it is asked for explicitly.
            ForceFullStates = forceFullStates;
        }

        /// <summary>
        /// Contract statement.
        /// </summary>
        public string Contract { get; private set; }

        /// <summary>
        /// Forces full states analysis, may produce more warnings about possible exceptions, but may decrease performance
        /// </summary>
        public bool ForceFullStates { get; private set; }
    }
}
