namespace Microsoft.Data.Extensions
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// This attribute may be applied to methods of a <see cref="Materializer{T}"/> that are capable of
    /// optimizing some portion of a materializer expression.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class MaterializerOptimizedMethodAttribute : Attribute
    {
        /// <summary>Cached optimizer instance.</summary>
        private readonly IMaterializerMethodOptimizer optimizer;

        /// <summary>Constructs a new <see cref="MaterializerOptimizedMethodAttribute"/> instance.</summary>
        public MaterializerOptimizedMethodAttribute(Type optimizerType)
        {
            // Throws for a null type before any reflection on it.
            Utility.CheckArgumentNotNull(optimizerType, "optimizerType");
            // GetConstructor returns null when there is no public parameterless constructor, which
            // the check below relies on.
            ConstructorInfo optimizerConstructor = optimizerType.GetConstructor(Type.EmptyTypes);

            // Rejects the type unless it implements IMaterializerMethodOptimizer and can be
            // created without arguments.
            if (!typeof(IMaterializerMethodOptimizer).IsAssignableFrom(optimizerType) || null == optimizerConstructor)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Messages.InvalidOptimizerType, typeof(IMaterializerMethodOptimizer)), "optimizerType");
            }

            // do not catch exceptions here
            optimizer = (IMaterializerMethodOptimizer)optimizerConstructor.Invoke(null);
        }

        /// <summary>Gets the declared type of the optimizer.</summary>
        public Type OptimizerType
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The constructor ensures that optimizer is not null.")]
            get { return optimizer.GetType(); }
        }

        /// <summary>Returns the optimizer instance declared by this attribute.</summary>
        internal IMaterializerMethodOptimizer Optimizer
        {
            // Built once in the constructor, so every read returns the same instance, and it is
            // never null.
            get { return optimizer; }
        }
    }
}
