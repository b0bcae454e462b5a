/*
 * Drives a cartoon water shader: updateOnAwake looks up the shader by name, and updateShader
 * copies each inspector field onto the material. This class has no serialization override, so
 * these values reach only the material.
 */
using System;
using ni.camera.effects;
using UnityEngine;

namespace GameUi
{
  [ExecuteInEditMode]
  public class CartoonWaterEffect : BaseCameraEffect
  {
    /// <summary>
    /// Range only bounds the inspector slider, and values set from code are not clamped.
    /// </summary>
    [Range(0, 1000)]
    public float WaveSpeed = 0.85f;

    [Range(0, 1000)]
    public float Scale = 256;

    [Range(0, 1000)]
    public float Falloff = 64;

    [Range(0, 1000)]
    public float Spread = 10;

    [Range(0, 1000)]
    public float TimeFactor = 512;

    [Range(0f, 1f)]
    public float FinalAlpha = 0.2f;

    public Color GroundColor;

    public Color ShineColor;
    
    public override void updateOnAwake ()
    {
      shader = Shader.Find("VellaLio/Water/CartoonWater");
    }

    public override void updateShader ()
    {
      material.SetFloat("_WaveSpeed", WaveSpeed);
      material.SetFloat("_Scale", Scale);
      material.SetFloat("_Fallof", Falloff);
      material.SetFloat("_Spread", Spread);
      material.SetFloat("_TTT", TimeFactor);
      material.SetColor("_GroundColor", GroundColor);
      material.SetColor("_ShineColor", ShineColor);
      material.SetFloat("_FinalAlpha", FinalAlpha);
    }
  }
}
