/*
 * Blur post effect. OnInit clones two prefabs that carry Blur components under the given storage
 * transform. On show, the first blur camera goes half a depth step beneath the new window, and its
 * blur size tweens from 0 up to strength. At the same time, the second blur camera goes beneath
 * the next post-effect window down and fades out there, so the blur moves up to the new top
 * window. Hiding reverses both tweens. The tweens run on the Windows manager's tweener, not the
 * one passed in, although Settings still calls these hooks only when the window has its own
 * animationTweener.
 */
using System.Linq;
using ObreDor;
using ME;
using UnityEngine;

public class WindowAnimationBlur : WindowAnimation
{
    /// <summary>
    /// Both prefabs must carry a Blur component, which OnInit reads into the fields below.
    /// </summary>
    public GameObject sourceFirst;
    public GameObject sourceSecond;
    /// <summary>
    /// Blur size reached at tween value 1; for example, value 0.5 gives 1.5 with the default.
    /// </summary>
    public float strength = 3f;
    Blur blurComponentFirst;
    Blur blurComponentSecond;

    public override bool IsSupported()
    {
        return true;
    }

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
        this.blurComponentFirst = obj.GetComponent<Blur>();
        
        obj = Instantiate(this.sourceSecond) as GameObject;
        obj.transform.parent = componentsStorage;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.zero;
        this.blurComponentSecond = obj.GetComponent<Blur>();
    }

    public override void OnStart(Window window, ME.Tweener tweener)
    {
        // Removes tweens for the window from the given tweener before OnShow or OnHide adds new
        // ones.
        tweener.removeTweens(window);
    }
    
    public override void OnEnd(Window window, ME.Tweener tweener)
    {
    }

    public override void OnReset(Window window, ME.Tweener tweener, bool forward)
    {
        this.Reset(window, tweener, forward);
    }

    public override void OnShow(Window window, float time, ME.Tweener _tweener)
    {
        // The tweener argument is ignored; the blur tweens go on Windows.instance.tweener.
        this.SetBlur(window, time, Windows.instance.tweener);
    }
    
    public override void OnHide(Window window, float time, ME.Tweener _tweener)
    {
        this.UnsetBlur(window, time, Windows.instance.tweener);
    }
    
    public void Reset(Window window, ME.Tweener tweener, bool forward)
    {
    }

    /// <summary>
    /// Removing the component's tweens first lets a new transition replace one still in flight. The
    /// component is disabled on completion or cancel only when it is fading out (to ≤ 0).
    /// </summary>
    void SetEffect(Blur comp, float depth, float time, ME.Tweener tweener, float from, float to)
    {
        comp.camera.depth = depth;
        comp.enabled = true;
        tweener.removeTweens(comp);
        tweener.addTween(comp, time, from, to).
            onUpdate((blur, value) => {
                blur.enabled = true;
                // Maps the tween value (0..1) onto a blur size from 0 to strength.
                blur.blurSize = Mathf.Lerp(0f, this.strength, value);
            }).onComplete(blur => {
                if (to <= 0f) comp.enabled = false;
            }).onCancel((blur) => {
                if (to <= 0f) comp.enabled = false;
            }).
            tag(comp);
    }
    
    public void SetBlur(Window window, float time, ME.Tweener tweener)
    {
        // Example: window depth 21.0 and step 0.5 put the blur camera at 20.75, between this
        // window and the previous one at 20.5.
        this.SetEffect(this.blurComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0f, 1f);

        var postEffectCount = Windows.GetCountCreatedWithPostEffect();
        if (postEffectCount > 0)
        {
            // The showing window is already in the list, so when it is the last post-effect
            // window, index count - 1 is the window itself and the exclude rule drops to the one
            // beneath. With [A, B] and B showing, the call gives A.
            var windowBelow = Windows.GetWindowWithPostEffect(postEffectCount - 1, window);
            if (windowBelow != null)
            {

                // Fades the blur out under the lower window while it fades in under the new one,
                // so only one blur layer stays visible.
                this.SetEffect(this.blurComponentSecond, windowBelow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1f, 0f);

            } else {
                
                // With no post-effect window beneath, the second blur is cleared at once instead
                // of tweened.
                this.blurComponentSecond.blurSize = 0f;
                this.blurComponentSecond.enabled = false;
                
            }
        } else {
            
            this.blurComponentSecond.blurSize = 0f;
            this.blurComponentSecond.enabled = false;
            
        }        
    }
    
    public void UnsetBlur(Window window, float time, ME.Tweener tweener)
    {
        // Hiding has already taken this window out of the list, so index count - 1 is the top
        // remaining post-effect window, and its blur fades back in from 0 to strength.
        this.SetEffect(this.blurComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1f, 0f);

        var postEffectCount = Windows.GetCountCreatedWithPostEffect();
        if (postEffectCount > 0)
        {
            var windowBelow = Windows.GetWindowWithPostEffect(postEffectCount - 1, window);
            if (windowBelow != null)
            {

                this.SetEffect(this.blurComponentSecond, windowBelow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0f, 1f);
                
            } else {
                
                // No post-effect window remains beneath, so the second blur stays off.
                this.blurComponentSecond.blurSize = 0f;
                this.blurComponentSecond.enabled = false;
                
            }
        } else {
            
            this.blurComponentSecond.blurSize = 0f;
            this.blurComponentSecond.enabled = false;
            
        }  
    }
}
