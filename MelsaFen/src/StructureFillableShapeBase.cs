/*
 * Adds a settable spline-fill flag to the shared structure shape base.
 */
namespace MelsaFen {

    public abstract class StructureFillableShapeBase : StructureShapeBase
    {
        public bool FillSpline { get; set; }

        protected StructureFillableShapeBase()
        {
        }
    }
}
