/*
 * Caches a handle per path, loading the asset from Resources only on the first request for that
 * path.
 */
using System.Collections.Generic;
using D;
using ni.utils.str;
using UnityEngine;

namespace ni.animation.mesh
{
    /// <summary>
    /// Loads the resources that meshes use from Resources, each once.
    /// </summary>
    public class MeshAnimationManager
    {
        private readonly Dictionary<Str, object> myResources = new Dictionary<Str, object>();

        public ResourceHandle<T> findResource<T>(Str path) where T : Object
        {
            if (!myResources.TryGetValue(path, out object handle))
            {
                myResources[path] = handle = new ResourceHandle<T>(Resources.Load<T>(path.String));
            }

            // A path asked for later with another T fails this cast.
            return (ResourceHandle<T>) handle;
        }
    }
}
