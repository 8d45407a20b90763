/*
 * Grayscale post effect built like the blur one: two cloned GrayscaleEffect components with their
 * own cameras. On show, the first one fades in half a depth step beneath the new window, while the
 * second fades out beneath the next post-effect window down. Hiding reverses both. Unlike the
 * blur, it tweens on the tweener passed in from the window's settings, and its OnStart clears the
 * effect components' tweens rather than the window's.
 */
using System.Linq;
using ObreDor;
using ME;
using UnityEngine;

public class WindowAnimationGrayscale : WindowAnimation
{
    /// <summary>
    /// Both prefabs must carry a GrayscaleEffect component, which OnInit reads into the fields
    /// below.
    /// </summary>
    public GameObject sourceFirst;
    public GameObject sourceSecond;
    /// <summary>
    /// Effect strength reached at tween value 1; value 0.5 gives 0.5 with the default.
    /// </summary>
    public float strength = 1f;
    GrayscaleEffect grayscaleComponentFirst;
    GrayscaleEffect grayscaleComponentSecond;

    public override bool IsPostEffect()
    {
        return true;
    }

    public override void OnInit(Transform componentsStorage)
    {
        var obj = Instantiate(this.sourceFirst) as GameObject;
        obj.transform.parent = componentsStorage;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.zero;
        this.grayscaleComponentFirst = obj.GetComponent<GrayscaleEffect>();
        
        obj = Instantiate(this.sourceSecond) as GameObject;
        obj.transform.parent = componentsStorage;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.zero;
        this.grayscaleComponentSecond = obj.GetComponent<GrayscaleEffect>();
    }

    public override void OnStart(Window window, ME.Tweener tweener)
    {
        // Stops both effects' running tweens so a hide begun mid-show starts from a clean state.
        tweener.removeTweens(this.grayscaleComponentFirst);
        tweener.removeTweens(this.grayscaleComponentSecond);
    }
    
    public override void OnEnd(Window window, ME.Tweener tweener)
    {

    }

    public override void OnReset(Window window, ME.Tweener tweener, bool forward)
    {
        this.Reset(window, tweener, forward);
    }

    public override void OnShow(Window window, float time, ME.Tweener tweener)
    {
        this.SetGrayscale(window, time, tweener);
    }
    
    public override void OnHide(Window window, float time, ME.Tweener tweener)
    {
        this.UnsetGrayscale(window, time, tweener);
    }
    
    /// <summary>
    /// Removing the component's tweens first lets a new transition replace one still running. The
    /// component is disabled on completion or cancel only when it is fading out (to ≤ 0).
    /// </summary>
    void SetEffect(GrayscaleEffect comp, float depth, float time, ME.Tweener tweener, float from, float to)
    {
        comp.camera.depth = depth;
        comp.enabled = true;
        tweener.removeTweens(comp);
        tweener.addTween(comp, time, from, to).
            onUpdate((eff, value) => {
                comp.enabled = true;
                // Maps the tween value (0..1) onto a strength from 0 to the configured strength.
                comp.strength = Mathf.Lerp(0f, this.strength, value);
            }).onComplete(eff => {
                if (to <= 0f) comp.enabled = false;
            }).onCancel((eff) => {
                if (to <= 0f) comp.enabled = false;
            }).
            tag(comp);
        
    }
    
    public void Reset(Window window, ME.Tweener tweener, bool forward)
    {
    }
    
    public void SetGrayscale(Window window, float time, ME.Tweener tweener)
    {
        // Places the first effect camera half a step beneath the window; for example, depth 21.0
        // with step 0.5 gives 20.75.
        this.SetEffect(this.grayscaleComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0f, 1f);

        var postEffectCount = Windows.GetCountCreatedWithPostEffect();
        if (postEffectCount > 0)
        {
            // The showing window is already listed, so when it is the last post-effect window, the
            // exclude rule turns index count - 1 into the post-effect window beneath it, or null
            // if there is none.
            var windowBelow = Windows.GetWindowWithPostEffect(postEffectCount - 1, window);
            if (windowBelow != null)
            {

                // Fades the lower window's grayscale out while the new one fades in, so one layer
                // stays active.
                this.SetEffect(this.grayscaleComponentSecond, windowBelow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1f, 0f);

            } else {
                
                // No post-effect window lies beneath, so the second effect is cleared immediately.
                this.grayscaleComponentSecond.strength = 0f;
                this.grayscaleComponentSecond.enabled = false;
                
            }
        } else {
            
            this.grayscaleComponentSecond.strength = 0f;
            this.grayscaleComponentSecond.enabled = false;
            
        }
    }
    
    public void UnsetGrayscale(Window window, float time, ME.Tweener tweener)
    {
        // Fades this window's grayscale from full strength down to 0, after which SetEffect
        // disables it.
        this.SetEffect(this.grayscaleComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1f, 0f);

        var postEffectCount = Windows.GetCountCreatedWithPostEffect();
        if (postEffectCount > 0)
        {
            // The hiding window has already left the list, so index count - 1 is the top remaining
            // post-effect window.
            var windowBelow = Windows.GetWindowWithPostEffect(postEffectCount - 1, window);
            if (windowBelow != null)
            {

                // Brings the grayscale back in beneath the remaining top post-effect window, from
                // 0 to full strength.
                this.SetEffect(this.grayscaleComponentSecond, windowBelow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0f, 1f);
                
            } else {
                
                this.grayscaleComponentSecond.strength = 0f;
                this.grayscaleComponentSecond.enabled = false;
                
            }
        } else {
            
            // No post-effect windows remain, so the second effect is turned off at once.
            this.grayscaleComponentSecond.strength = 0f;
            this.grayscaleComponentSecond.enabled = false;
            
        }
    }
}
