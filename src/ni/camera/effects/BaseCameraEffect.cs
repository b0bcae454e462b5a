using ni.game.based;
using UnityEngine;

namespace ni.camera.effects
{
    /// <summary>
    /// A full-screen effect on a camera: the subclass names its shader on Awake, and writes its
    /// settings into the material each time the camera renders.
    /// </summary>
    public abstract class BaseCameraEffect : BaseObject
    {
        public Shader shader;

        public Material material;

        public abstract void updateOnAwake();

        public abstract void updateShader();

        private void Awake()
        {
            updateOnAwake();
            material = new Material(shader);
        }

        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            updateShader();
            Graphics.Blit(source, destination, material);
        }
    }
}
