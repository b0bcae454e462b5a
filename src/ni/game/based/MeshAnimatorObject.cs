using ni.animation.mesh;
using UnityEngine;

namespace ni.game.based
{
    /// <summary>
    /// A scene object shown by a mesh animator.
    /// </summary>
    public class MeshAnimatorObject : DisplayObject
    {
        public MeshAnimator myMeshAnimator;

        public TransformDataComponent TransformDataComponent;

        private void Awake()
        {
            myMeshAnimator = gameObject.AddComponent<MeshAnimator>();
            TransformDataComponent = new TransformDataComponent(transform);
        }
    }

    /// <summary>
    /// An object's angle in degrees, kept as set (360 stays 360) and put on its transform by
    /// updateTransform.
    /// </summary>
    public class TransformDataComponent
    {
        private readonly Transform myTransform;
        private float myAngle;

        public TransformDataComponent(Transform transform)
        {
            myTransform = transform;
        }

        public void setAngle(float angle)
        {
            myAngle = angle;
        }

        public float getAngle()
        {
            return myAngle;
        }

        public void updateTransform()
        {
            myTransform.localRotation = Quaternion.Euler(0, 0, myAngle);
        }
    }
}
