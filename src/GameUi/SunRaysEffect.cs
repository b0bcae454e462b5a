/*
 * Configures a sun-rays shader from a source X position, two ray colors and two speeds, and saves
 * and restores those values as JSON. serialize and _unSerializeImpl use the same keys as the
 * material properties, so each field has one name in both the shader and the JSON.
 */
using ni.camera.effects;
using ni.serialization;
using UnityEngine;

namespace GameUi
{
  [ExecuteInEditMode]
  public class SunRaysEffect : BaseCameraEffect
  {
    public float SourceX;

    public Color PrimaryRayColor;

    public Color SecondaryRayColor;

    public float PrimarySpeed = 1.5f;

    public float SecondarySpeed = 1.1f;

    public override void updateOnAwake () {
      shader = Shader.Find("VellaLio/Sun/SunRays");
    }

    public override void updateShader () {
      material.SetFloat("_X", SourceX);
      material.SetColor("_RayColor1", PrimaryRayColor);
      material.SetColor("_RayColor2", SecondaryRayColor);
      material.SetFloat("_Speed1", PrimarySpeed);
      material.SetFloat("_Speed2", SecondarySpeed);
    }

    public override void serialize (JsonSerializer json) {
      base.serialize(json);
      json.add("_X", SourceX);
      json.add("_RayColor1", SerializerHelper.stringFromColor(PrimaryRayColor));
      json.add("_RayColor2", SerializerHelper.stringFromColor(SecondaryRayColor));
      json.add("_Speed1", PrimarySpeed);
      json.add("_Speed2", SecondarySpeed);
    }

    protected override void _unSerializeImpl (JsonSerializer json, bool notifyCreated) {
      // Passing false stops the base from firing onCreated, which is raised below only after this
      // class's fields are loaded.
      base._unSerializeImpl(json, false);
      SourceX = json.getFloat("_X", 0);
      PrimaryRayColor = SerializerHelper.colorFromString(json.getString("_RayColor1", ""));
      SecondaryRayColor = SerializerHelper.colorFromString(json.getString("_RayColor2", ""));
      // Missing keys load as 0, not as the field defaults, so an absent _Speed1 gives 0 rather
      // than 1.5.
      PrimarySpeed = json.getFloat("_Speed1", 0);
      SecondarySpeed = json.getFloat("_Speed2", 0);
      if (notifyCreated)
      {
        onCreated();
      }
    }
  }
}
