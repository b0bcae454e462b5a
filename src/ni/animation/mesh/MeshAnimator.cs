using System.Collections.Generic;
using ni.game.logic.actions;
using ni.utils.str;
using UnityEngine;

namespace ni.animation.mesh
{
    public enum SequenceSwitchType
    {
        Normal,
    }

    /// <summary>
    /// Plays named sequences of a mesh and takes left-button clicks once it has a collider.
    /// </summary>
    public class MeshAnimator : MonoBehaviour
    {
        private readonly List<CompletionCallback> myClickListeners = new List<CompletionCallback>();
        private readonly List<SequencePart> myParts = new List<SequencePart>();
        private readonly Dictionary<Str, int> mySequenceFPS = new Dictionary<Str, int>();
        private Str mySequence;

        /// <summary>
        /// Whether a click must also hit the mesh itself in the mesh animation system; there is no
        /// such system here, so the collider alone decides.
        /// </summary>
        public bool CheckMeshAnimationSystem = true;

        public RendererHolder rendererHolder;

        private void Awake()
        {
            rendererHolder = new RendererHolder(gameObject.AddComponent<Renderer>());
        }

        public void setSequence(Str sequence, SequenceSwitchType switchType)
        {
            mySequence = sequence;
        }

        public Str getSequence()
        {
            return mySequence;
        }

        public void setSequenceFPS(Str sequence, int fps)
        {
            mySequenceFPS[sequence] = fps;
        }

        public int getSequenceFPS(Str sequence)
        {
            return mySequenceFPS.GetValueOrDefault(sequence);
        }

        public List<SequencePart> getParts()
        {
            return myParts;
        }

        public void setActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Adds a box collider around the mesh; a shape is not needed for a box.
        /// </summary>
        public void addCollider(object shape)
        {
            gameObject.AddComponent<BoxCollider>();
        }

        public void addLBClickListener(CompletionCallback listener)
        {
            myClickListeners.Add(listener);
        }

        public void removeAllLBClickListeners()
        {
            myClickListeners.Clear();
        }

        private void OnMouseUpAsButton()
        {
            new List<CompletionCallback>(myClickListeners).ForEach(listener => listener());
        }
    }

    /// <summary>
    /// The shader settings of a mesh's renderer: they reach its material on updateShader.
    /// </summary>
    public class RendererHolder
    {
        private readonly Material myMaterial = new Material(Shader.Find("ni/MeshAnimation"));
        private Vector4 myHSBA = new Vector4(0, 0, 0, 1);
        private Vector4 myRGBT = new Vector4(1, 1, 1, 1);
        private Texture myTexture;

        public RendererHolder(Renderer renderer)
        {
            renderer.sharedMaterial = myMaterial;
        }

        /// <summary>
        /// Hue, saturation and brightness shifts, and alpha.
        /// </summary>
        public void setHSBA(Vector4 hsba)
        {
            myHSBA = hsba;
        }

        /// <summary>
        /// Tint colour and its strength.
        /// </summary>
        public void setRGBT(Vector4 rgbt)
        {
            myRGBT = rgbt;
        }

        public void setTexture(Texture texture)
        {
            myTexture = texture;
        }

        public void updateShader()
        {
            myMaterial.SetVector("_HSBA", myHSBA);
            myMaterial.SetVector("_RGBT", myRGBT);
            myMaterial.SetTexture("_MainTex", myTexture);
        }
    }
}
