/*
 * Changes a car's body material to match another material, either at once or by tweening. Static
 * entry points forward to the instance set in Awake. The public fields mirror shader properties:
 * UpdateValues reads a material into them, and Change writes them all to
 * carResources.bodyMaterial. The animated path reads the body's current values, then starts
 * HOTween tweens on the fields toward the target's values. Each update of the color tween calls
 * Change, which carries every field to the body. The tweeners list lets each new change kill the
 * previous tweens.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class MaterialManager : MonoBehaviour
{
  /// <summary>
  /// Both are shared by every tween, each of which lasts 0.5 s by default.
  /// </summary>
  public static EaseType easeType;
  public static float duration = 0.5f;
  /// <summary>
  /// It is set in Awake, so the color and vinyl entry points need Awake to have run; ChangeDisk
  /// does not use it.
  /// </summary>
  private static MaterialManager instance
  {
      get;
      set;
  }
 
  private CarResources carResources;

  /// <summary>
  /// These are tween targets that HOTween writes by field name, not values for Unity to serialize.
  /// </summary>
  [System.NonSerialized]
  public Color color;
  [System.NonSerialized]
  public Color candyColor;
  [System.NonSerialized]
  public float specPower;
  [System.NonSerialized]
  public float newSpecular_pow;
  [System.NonSerialized]
  public float fresnelPower;
  [System.NonSerialized]
  public float fresnelScale;
  [System.NonSerialized]
  public float colorFresnelPower;
  [System.NonSerialized]
  public float colorFresnelScale;
  [System.NonSerialized]
  public float reflectionPower;
  [System.NonSerialized]
  public float metallPower;

  readonly List<Tweener> tweeners = new List<Tweener>();

  public static void ChangeColorAnimating(CarResources car, Material mat, bool force)
  {
      // When force is true the change is applied instantly with no tween.
      if (force)
        instance.ChangeColorImmediateInstance(car, mat);
      else
        instance.ChangeColorAnimatingInstance(car, mat);
  }

  public static void ChangeVynil(CarResources car, Texture2D texture)
  {
      instance.ChangeVynilInstance(car, texture);
  }

  public static void ChangeDisk(CarResources car, Transform prefab)
  {
      car.UpdateDisks(prefab);
  }

  /// <summary>
  /// Only properties the material has are copied, and the rest keep their previous field values.
  /// </summary>
  private void UpdateValues(Material mat)
  {
      if (mat.HasProperty("_Color"))
          color = mat.GetColor("_Color");
      if (mat.HasProperty("_CandyColor"))
          candyColor = mat.GetColor("_CandyColor");
      if (mat.HasProperty("_SpecPower"))
          specPower = mat.GetFloat("_SpecPower");
      if (mat.HasProperty("_Specular_pow"))
          newSpecular_pow = mat.GetFloat("_Specular_pow");
      if (mat.HasProperty("_Fresnel_pow"))
          fresnelPower = mat.GetFloat("_Fresnel_pow");
      if (mat.HasProperty("_Fresnel_scale"))
          fresnelScale = mat.GetFloat("_Fresnel_scale");
      if (mat.HasProperty("_CFresnel_pow"))
          colorFresnelPower = mat.GetFloat("_CFresnel_pow");
      if (mat.HasProperty("_CFresnel_scale"))
          colorFresnelScale = mat.GetFloat("_CFresnel_scale");
      if (mat.HasProperty("_Reflection_pow"))
          reflectionPower = mat.GetFloat("_Reflection_pow");
      if (mat.HasProperty("_Metall_pow"))
          metallPower = mat.GetFloat("_Metall_pow");
  }

  /// <summary>
  /// This is called on each color-tween update and by the immediate path.
  /// </summary>
  private void Change()
  {
      var mat = carResources.bodyMaterial;
      UpdateMaterial(mat, "_Color", ref color);
      UpdateMaterial(mat, "_CandyColor", ref candyColor);
      UpdateMaterial(mat, "_SpecPower", ref specPower);
      UpdateMaterial(mat, "_Specular_pow", ref newSpecular_pow);
      UpdateMaterial(mat, "_Fresnel_pow", ref fresnelPower);
      UpdateMaterial(mat, "_Fresnel_scale", ref fresnelScale);
      UpdateMaterial(mat, "_CFresnel_pow", ref colorFresnelPower);
      UpdateMaterial(mat, "_CFresnel_scale", ref colorFresnelScale);
      UpdateMaterial(mat, "_Reflection_pow", ref reflectionPower);
      UpdateMaterial(mat, "_Metall_pow", ref metallPower);
  }

  private void UpdateMaterial(Material mat, string propName, ref Color prop)
  {
      if (mat.HasProperty(propName))
          mat.SetColor(propName, prop);
  }
  private void UpdateMaterial(Material mat, string propName, ref float prop)
  {
      if (mat.HasProperty(propName))
          mat.SetFloat(propName, prop);
  }

  /// <summary>
  /// Killed tweens stop where they are. The next change rereads its start values from the material,
  /// so partial values do not carry over.
  /// </summary>
  private void KillTweeners()
  {
      foreach (var item in tweeners)
          item.Kill();
      tweeners.Clear();
  }

  private void ChangeColorAnimatingInstance(CarResources car, Material mat)
  {
    // Killing first ensures no old tween keeps writing to fields that the new tweens start from.
    KillTweeners();

      carResources = car;
      var matBody = carResources.bodyMaterial;
      // Start values come from the body as it looks now, so the animation begins from the current
      // appearance.
      UpdateValues(matBody);

        //* These properites should be
        //* - only matBody - because of possibility to  use onUpdate
        //* - never before than color
      AddTweener(mat, "candyColor", "_CandyColor", ref candyColor);
      AddTweener(mat, "specPower", "_SpecPower", ref specPower);
      AddTweener(mat, "newSpecular_pow", "_Specular_pow", ref newSpecular_pow);
      AddTweener(mat, "fresnelPower", "_Fresnel_pow", ref fresnelPower);
      AddTweener(mat, "fresnelScale", "_Fresnel_scale", ref fresnelScale);
      AddTweener(mat, "colorFresnelPower", "_CFresnel_pow", ref colorFresnelPower);
      AddTweener(mat, "colorFresnelScale", "_CFresnel_scale", ref colorFresnelScale);
      AddTweener(mat, "reflectionPower", "_Reflection_pow", ref reflectionPower);
      AddTweener(mat, "metallPower", "_Metall_pow", ref metallPower);

      // The color tween is always created, even when the color already matches. For example, if
      // only _Fresnel_pow differs, color tweens from a value to itself for 0.5 s, and its updates
      // push the changing fresnelPower into the body material.
      AddTweener(mat, "color", "_Color", ref color, true);
  }

    /// <summary>
    /// HOTween sets the field by the name in varName through reflection, so it must match a field
    /// of this class exactly. A property that already equals its target gets no tween, except the
    /// one whose updates carry the others to the material.
    /// </summary>
    void AddTweener(Material mat, string varName, string matName, ref Color prop, bool complete = false)
    {
        if (!mat.HasProperty(matName))
            return;
        var matProp = mat.GetColor(matName);
        // Colors are compared exactly; a match skips the tween unless it is the update-driving
        // one.
        if (prop == matProp && !complete)
            return;

        TweenParms parms = new TweenParms()
            .Prop(varName, matProp).Ease(easeType);
        if (complete)
            parms = parms.OnUpdate(Change);

        tweeners.Add(HOTween.To(this, duration, parms));
    }

    void AddTweener(Material mat, string varName, string matName, ref float prop)
    {
        if (!mat.HasProperty(matName))
            return;
        var matProp = mat.GetFloat(matName);
        // An exact float match means there is nothing to tween, so no tweener is added.
        if (matProp == prop)
            return;
        var newTweener = HOTween.To(this, duration, new TweenParms()
            .Prop(varName, matProp).Ease(easeType));
        tweeners.Add(newTweener);
    }

  private void ChangeVynilInstance(CarResources car, Texture2D texture)
  {
    var mat = car.bodyMaterial;
    // The vinyl is set directly with no tween. Change never writes _VinylTex, so later color
    // changes keep the vinyl.
    mat.SetTexture("_VinylTex", texture);
  }

  /// <summary>
  /// Running tweens are killed, then the target values are copied straight into the fields and
  /// written to the body.
  /// </summary>
  private void ChangeColorImmediateInstance(CarResources car, Material mat)
  {
    KillTweeners();
    carResources = car;
    // Unlike the animated path, this reads the target material into the fields, and Change then
    // copies them to the body.
    UpdateValues(mat);
    Change();
  }

  void Awake()
  {
      // The most recently awakened instance is the one used.
      instance = this;
  }
}
