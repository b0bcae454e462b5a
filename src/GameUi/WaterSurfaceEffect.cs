/*
 * Drives a water surface shader that scrolls and ripples along X, and saves those four settings as
 * JSON. updateShader sends the values to the material, and serialize and _unSerializeImpl store
 * them under the same keys.
 */
using System;
using ni.camera.effects;
using ni.serialization;
using UnityEngine;

namespace GameUi
{
  [ExecuteInEditMode]
  public class WaterSurfaceEffect : BaseCameraEffect
  {
    [Range(0, 100)]
    public float WaveSpeed = 10;

    /// <summary>
    /// ScrollX is the only setting whose range allows negatives, from -10 to 10.
    /// </summary>
    [Range(-10, 10)]
    public float ScrollX;

    [Range(0, 100)]
    public float FrequencyX = 34;

    [Range(0, 100)]
    public float AmplitudeX = 0.005f;

    public override void updateOnAwake ()
    {
      shader = Shader.Find("VellaLio/Water/WaterSurface");
    }

    public override void updateShader ()
    {
      material.SetFloat("_ScrollX", ScrollX);
      material.SetFloat("_WaveSpeed", WaveSpeed);
      material.SetFloat("_FrequencyX", FrequencyX);
      material.SetFloat("_AmplitudeX", AmplitudeX);
    }

    public override void serialize (JsonSerializer json) {
      base.serialize(json);

      json.add("_ScrollX", ScrollX);
      json.add("_WaveSpeed", WaveSpeed);
      json.add("_FrequencyX", FrequencyX);
      json.add("_AmplitudeX", AmplitudeX);
    }

    protected override void _unSerializeImpl (JsonSerializer json, bool notifyCreated) {
      base._unSerializeImpl(json, false);

      ScrollX = json.getFloat("_ScrollX", 0);
      // Missing keys read as 0, so an absent _WaveSpeed loads 0 instead of 10.
      WaveSpeed = json.getFloat("_WaveSpeed", 0);
      FrequencyX = json.getFloat("_FrequencyX", 0);
      AmplitudeX = json.getFloat("_AmplitudeX", 0);

      if (notifyCreated)
      {
        onCreated();
      }
    }
  }
}
