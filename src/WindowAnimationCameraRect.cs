/*
 * Animates the window's own camera. Showing keeps the full-screen viewport and tweens the
 * orthographic size from 0.75 to 1. Hiding shrinks the viewport from full screen to a centred
 * rectangle covering 80% of width and height. Both tweens use an OutExpo ease and are tagged with
 * the window.
 */
using ME;
using UnityEngine;

public class WindowAnimationCameraRect : WindowAnimation
{
    Rect normalRect = new Rect(0f, 0f, 1f, 1f);
    /// <summary>
    /// Leaves a 10% margin on every side of the viewport.
    /// </summary>
    Rect endToRect = new Rect(0.1f, 0.1f, 0.8f, 0.8f);
    float endFromSize = 0.75f;
    
    public override void OnStart(Window window, ME.Tweener tweener)
    {
        // Clears the window's tweens before OnShow or OnHide adds a new one.
        tweener.removeTweens(window);
        
    }

    public override void OnEnd(Window window, ME.Tweener tweener)
    {
        
    }

    public override void OnShow(Window window, float time, ME.Tweener tweener)
    {
        
        tweener.addTween(window, time, 0f, 1f).
            ease(Ease.OutExpo).
            onUpdate((_window, value) => {
                // The window can be gone before the tween ends, so a destroyed target is skipped.
                if (_window != null) this.SetCameraRect(_window.camera, false, value);
            }).tag(window);
        
    }

    public override void OnHide(Window window, float time, ME.Tweener tweener)
    {
        
        // Runs from 1 to 0; value 1 gives the full viewport, 0.5 gives x 0.05 and width 0.9, and 0
        // gives endToRect.
        tweener.addTween(window, time, 1f, 0f).
            ease(Ease.OutExpo).
            onUpdate((_window, value) => {
                if (_window != null) this.SetCameraRect(_window.camera, true, value);
            }).tag(window);
        
    }

    void SetCameraRect(Camera camera, bool useRect, float value)
    {
        if (useRect == true) {
            camera.rect = new Rect(Mathf.Lerp(this.endToRect.x, this.normalRect.x, value),
                                   Mathf.Lerp(this.endToRect.y, this.normalRect.y, value),
                                   Mathf.Lerp(this.endToRect.width, this.normalRect.width, value),
                                   Mathf.Lerp(this.endToRect.height, this.normalRect.height, value)
                                  );
        } else {
            // On show the viewport is set back to full, and value 0 gives an orthographic size of
            // 0.75, value 1 gives 1.
            camera.rect = this.normalRect;
            camera.orthographicSize = Mathf.Lerp(this.endFromSize, 1f, value);
        }
    }
}
