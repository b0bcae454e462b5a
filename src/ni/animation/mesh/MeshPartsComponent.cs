using ni.utils.str;

namespace ni.animation.mesh
{
    /// <summary>
    /// The entity component that gives the mesh animator whose parts can change.
    /// </summary>
    public class MeshPartsComponent
    {
        public static readonly Str componentType = Str.create("meshParts");

        private readonly MeshAnimator myMeshAnimator;

        public MeshPartsComponent(MeshAnimator meshAnimator)
        {
            myMeshAnimator = meshAnimator;
        }

        public MeshAnimator getMeshAnimator()
        {
            return myMeshAnimator;
        }
    }

    /// <summary>
    /// A named part of a mesh, played by its own animator.
    /// </summary>
    public class SequencePart
    {
        public readonly Str mySequenceName;
        public readonly object mySequencePart;

        public SequencePart(Str sequenceName, object sequencePart)
        {
            mySequenceName = sequenceName;
            mySequencePart = sequencePart;
        }
    }
}
