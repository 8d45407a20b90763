/*
 * Base animation whose virtual hooks all do nothing. It reports itself as supported and not a post
 * effect, so a subclass overrides only the hooks it needs.
 */
using ObreDor;
using ME;
using UnityEngine;

public class WindowAnimation : MonoBehaviourExt
{

    public virtual void OnInit(Transform componentsStorage)
    {
        
    }

    public virtual void OnReset(Window window, Tweener tweener, bool forward)
    {
        
    }
    
    public virtual void OnStart(Window window, Tweener tweener)
    {
        
    }

    public virtual void OnEnd(Window window, Tweener tweener)
    {
        
    }
    
    public virtual void OnShow(Window window, float time, Tweener tweener)
    {
        
    }
    
    public virtual void OnHide(Window window, float time, Tweener tweener)
    {

    }

    /// <summary>
    /// Returning true makes every window that lists this animation count in Windows' post-effect
    /// queries.
    /// </summary>
    public virtual bool IsPostEffect()
    {
        return false;
    }

    public virtual bool IsSupported()
    {
        return true;
    }

}
