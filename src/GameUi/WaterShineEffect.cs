/*
 * Sets up a water shine shader from a cell size plus ground and shine colors given as separate 0–1
 * channel floats. updateOnAwake finds the shader by name, and updateShader copies all eight fields
 * onto the material. serialize and _unSerializeImpl write and read the same eight values under the
 * material property names.
 */
using System;
using ni.camera.effects;
using ni.serialization;
using UnityEngine;

namespace GameUi
{
  [ExecuteInEditMode]
  public class WaterShineEffect : BaseCameraEffect
  {
    [Range(0, 1000)]
    public float CellSize = 8;

    [Range(0, 1)]
    public float RedGround = 0.6f;

    [Range(0, 1)]
    public float GreenGround = 0.6f;

    [Range(0, 1)]
    public float BlueGround = 0.8f;

    [Range(0, 1)]
    public float RedShine = 0.85f;

    [Range(0, 1)]
    public float GreenShine = 0.9f;

    [Range(0, 1)]
    public float BlueShine = 1f;

    /// <summary>
    /// AlphaShine is the only alpha value here, and the ground color is sent without one.
    /// </summary>
    [Range(0, 1)]
    public float AlphaShine = 0.1f;

    public override void updateOnAwake ()
    {
      shader = Shader.Find("VellaLio/Water/WaterShine");
    }

    public override void updateShader ()
    {
      material.SetFloat("_CellSize", CellSize);
      material.SetFloat("_RedGround", RedGround);
      material.SetFloat("_GreenGround", GreenGround);
      material.SetFloat("_BlueGround", BlueGround);
      material.SetFloat("_RedShine", RedShine);
      material.SetFloat("_GreenShine", GreenShine);
      material.SetFloat("_BlueShine", BlueShine);
      material.SetFloat("_AlphaShine", AlphaShine);
    }

    public override void serialize (JsonSerializer json) {
      base.serialize(json);
      json.add("_CellSize", CellSize);
      json.add("_RedGround", RedGround);
      json.add("_GreenGround", GreenGround);
      json.add("_BlueGround", BlueGround);
      json.add("_RedShine", RedShine);
      json.add("_GreenShine", GreenShine);
      json.add("_BlueShine", BlueShine);
      json.add("_AlphaShine", AlphaShine);
    }

    protected override void _unSerializeImpl (JsonSerializer json, bool notifyCreated) {
      // Passing false holds back the base's onCreated, so it fires once below, after every field
      // here has been read.
      base._unSerializeImpl(json, false);
      // An absent key yields 0, so a record without _CellSize loads CellSize as 0 instead of the
      // default 8.
      CellSize = json.getFloat("_CellSize", 0);
      RedGround = json.getFloat("_RedGround", 0);
      GreenGround = json.getFloat("_GreenGround", 0);
      BlueGround = json.getFloat("_BlueGround", 0);
      RedShine = json.getFloat("_RedShine", 0);
      GreenShine = json.getFloat("_GreenShine", 0);
      BlueShine = json.getFloat("_BlueShine", 0);
      AlphaShine = json.getFloat("_AlphaShine", 0);
      if (notifyCreated)
      {
        onCreated();
      }
    }
  }
}
