using d;
using F;
using ni.animation.mesh;
using ni.serialization;
using ni.utils.str;
using UnityEngine;

namespace ni.game.based
{
    /// <summary>
    /// A scene object shown by a mesh animator; its meshes are blank unit squares here, as there is
    /// no art.
    /// </summary>
    public class MeshAnimatorObject : DisplayObject
    {
        public MeshAnimator myMeshAnimator;

        public TransformDataComponent TransformDataComponent;

        private Str myMesh;
        private Entity myEntity;

        private void Awake()
        {
            myMeshAnimator = gameObject.AddComponent<MeshAnimator>();
            TransformDataComponent = new TransformDataComponent(transform);
        }

        public void setMesh(Str mesh)
        {
            myMesh = mesh;
        }

        /// <summary>
        /// The size of the mesh's bounding box, scaled.
        /// </summary>
        public Vector3 getAABBSize()
        {
            return new Vector3(transform.localScale.x, transform.localScale.y, 0);
        }

        /// <summary>
        /// Also makes the mesh's "parts", each played by an animator of its own.
        /// </summary>
        protected override void _unSerializeImpl(JsonSerializer json, bool notifyCreated)
        {
            JsonSerializer.Array parts = json.getArray("parts");
            for (int i = 0; parts != null && i < parts.size(); i++)
            {
                GameObject part = new GameObject(parts.getItem(i).getString("name", ""));
                part.transform.parent = transform;
                myMeshAnimator.getParts().Add(new SequencePart(Str.create(part.name), part.AddComponent<MeshAnimator>()));
            }

            base._unSerializeImpl(json, notifyCreated);
        }

        /// <summary>
        /// The object's entity, made with its tween store and mesh parts on first use.
        /// </summary>
        public Entity getEntity()
        {
            if (myEntity == null)
            {
                myEntity = new Entity();
                myEntity.addComponent(EntityComponent.componentType, new EntityComponent());
                myEntity.addComponent(MeshPartsComponent.componentType, new MeshPartsComponent(myMeshAnimator));
            }

            return myEntity;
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
