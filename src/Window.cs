/*
 * A UI window whose behaviour is set by its Settings. Show runs a coroutine that raises
 * OnShowStart, starts the show animations and subscribes the tap buttons. After showTime it resets
 * the animations, raises OnShowEnd and, for timed windows, schedules its own hide. Hide removes
 * the window from the Windows list, waits an optional delay, runs the hide animations, waits
 * hideTime, raises OnHideEnd and destroys the game object. Button taps arrive at SendEvent and go
 * to OnEvent subscribers, or hide the window when there are none and hideOnNullEvent is set.
 * Callbacks can also be stored one per EventHandlerType and raised through GetEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ObreDor;
using ME;
using UnityEngine;

[ExecuteInEditMode]
public class Window : MonoBehaviourExt
{
    /// <summary>
    /// Disabled while another window covers this one, so taps reach only the top window.
    /// </summary>
    public UICamera uiCamera;
    
    /// <summary>
    /// Set in InitOther, and used as the wait lengths of the show and hide coroutines.
    /// </summary>
    private float showTime;
    private float hideTime;
    private WindowType windowType;
    /// <summary>
    /// Not serialized, so the object passed to Init is never saved with the prefab or scene.
    /// </summary>
    [NonSerialized]
    public System.Object fromObjectSystem;
    
    /// <summary>
    /// Within Window, two-argument Action means this delegate, whose first parameter must be a
    /// Window; the one-argument Action&lt;Window&gt; still resolves to System.Action&lt;T&gt;.
    /// </summary>
    public delegate void Action<T1, T2>(T1 sender, T2 eventer) where T1 : Window;

    public event Action<Window> OnShowStart;
    public event Action<Window> OnHideStart;
    public event Action<Window> OnShowEnd;
    public event Action<Window> OnHideEnd;
    public event Action<Window, TBComponent> OnEvent;
    public event Action<Window, System.Object> OnManualEvent;

    [Serializable]
    public class Settings
    {
        
        /// <summary>
        /// A Timed window hides itself `time` seconds after its show finishes; a Manual one waits
        /// for a Hide call.
        /// </summary>
        public enum Type
        {
            Manual = 0,
            Timed,
        }
        public Type type;
        public float time;
        
        /// <summary>
        /// When set, Windows adds the window camera to TBInputManager on creation and removes it on
        /// destruction.
        /// </summary>
        public bool registerCameraEvents = true;
        /// <summary>
        /// When set, the window keeps its own camera depth and the shared depth counter is neither
        /// advanced nor rolled back.
        /// </summary>
        public bool depthIsStatic;
        /// <summary>
        /// Hides the window on a tap only when nothing is subscribed to OnEvent.
        /// </summary>
        public bool hideOnNullEvent;
        public bool animate = true;
        /// <summary>
        /// Both speeds are used as durations in seconds, for the coroutine waits and for the
        /// animation tweens.
        /// </summary>
        public float showSpeed = 1f;
        public float hideSpeed = 1f;

        public WindowAnimation[] windowAnimations;
        public Tweener animationTweener;

        /// <summary>
        /// Each entry must be a TBTap: SubscribeEvents casts it explicitly, and any other component
        /// type throws InvalidCastException.
        /// </summary>
        public TBComponent[] events;

        public void ApplyOnShowStart(Window window)
        {
            this.StartAnimation(window, true);
        }
        
        public void ApplyOnShowEnd(Window window)
        {
            this.EndAnimation(window, true);
        }

        public void ApplyOnHideStart(Window window)
        {
            this.StartAnimation(window, false);
        }
        
        public void ApplyOnHideEnd(Window window)
        {
            this.EndAnimation(window, false);
            // Destroy takes effect at the end of the frame, so the code after this call in
            // HideInternal still runs.
            Destroy(window.gameObject);
        }

        public void SubscribeEvents(Window win)
        {
            if (this.events != null && this.events.Length > 0)
            {
                for (int i = 0; i < this.events.Length; ++i) {
                    ((TBTap)this.events[i]).OnTap += win.SendEvent;
                }
            }
        }
        
        public void UnsubscribeEvents(Window win)
        {
            if (this.events != null && this.events.Length > 0)
            {
                for (int i = 0; i < this.events.Length; ++i)
                {
                    ((TBTap)this.events[i]).OnTap -= win.SendEvent;
                }
            }
        }
        
        /// <summary>
        /// Calls every supported animation's OnStart first, then every OnShow or OnHide, then every
        /// OnEnd, so each phase has run on all animations before the next begins. Nothing happens
        /// when the tweener is missing or animate is off.
        /// </summary>
        private void StartAnimation(Window window, bool forward)
        {
            if (this.animationTweener == null) return;
            
            if (this.animate == true && forward == true)
            {
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnStart(window, this.animationTweener);
                }
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnShow(window, this.showSpeed, this.animationTweener);
                }
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnEnd(window, this.animationTweener);
                }
            }
            
            if (this.animate == true && forward == false)
            {
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnStart(window, this.animationTweener);
                }
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnHide(window, this.hideSpeed, this.animationTweener);
                }
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnEnd(window, this.animationTweener);
                }
            }
        }
        
        /// <summary>
        /// Called after the show or hide wait; it passes the direction to each supported
        /// animation's OnReset.
        /// </summary>
        private void EndAnimation(Window window, bool forward)
        {
            if (this.animationTweener == null) return;
            
            if (this.animate == true && forward == true)
            {
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnReset(window, this.animationTweener, forward);
                }
            }
            
            if (this.animate == true && forward == false)
            {
                foreach (var e in this.windowAnimations)
                {
                    if (e.IsSupported() == true) e.OnReset(window, this.animationTweener, forward);
                }
            }
        }

    }

    /// <summary>
    /// Binds a callback to its window so it can be raised later without arguments; Raise with a
    /// null callback does nothing.
    /// </summary>
    public class ManualEvent
    {
        readonly Window window;
        readonly Action<Window> action;
        
        public ManualEvent(Window window, Action<Window> action)
        {
            this.window = window;
            this.action = action;
        }
        
        public void Raise()
        {
            if (this.action != null) this.action(this.window);
        }

    }
    
    /// <summary>
    /// Holds at most one callback per type; registering the same type again replaces the earlier
    /// one.
    /// </summary>
    readonly Dictionary<EventHandlerType, ManualEvent> manualEvents = new Dictionary<EventHandlerType, ManualEvent>();

    public string title = string.Empty;
    
    public Settings settings;
    public UIPanel[] panels;
    public UIPanel[] panelsInner;
    public Transform root;

    public string GetTitle()
    {
        return this.title;
    }

    public WindowType GetWindowType()
    {
        return this.windowType;
    }

    public void TurnOffUIEvents()
    {
        if (this.uiCamera != null) this.uiCamera.enabled = false;
    }

    public void TurnOnUIEvents()
    {
        if (this.uiCamera != null) this.uiCamera.enabled = true;
    }
    
    public void RegisterEvent(EventHandlerType type, Action<Window> action)
    {
        var e = new ManualEvent(this, action);
        if (this.manualEvents.ContainsKey(type) == true)
        {
            this.manualEvents[type] = e;
        } else {
            this.manualEvents.Add(type, e);
        }
    }

    public ManualEvent GetEvent(EventHandlerType type)
    {
        ManualEvent ev = null;
        // Gives null when nothing was registered for the type.
        this.manualEvents.TryGetValue(type, out ev);
        return ev;
    }

    /// <summary>
    /// Makes Init run only once; the Init call inside Show is then a no-op after Windows.Show has
    /// already initialized the window.
    /// </summary>
    bool inited;

    /// <summary>
    /// Both finger positions are ignored; any call simply hides the window.
    /// </summary>
    void OnPitchHide(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        this.Hide();
    }
    
    public void SetAlpha(float value)
    {
        // Both panel arrays must be non-null, since iterating a null array throws.
        foreach (var p in this.panels)
        {
            p.alpha = value;
        }
        foreach (var p in this.panelsInner)
        {
            p.alpha = value;
        }
    }

    public void Init(WindowType windowType, System.Object fromObject)
    {
        if (this.inited == true) return;

        this.windowType = windowType;
        this.fromObjectSystem = fromObject;

        this.InitOther();
        
        this.inited = true;
    }

    void InitOther()
    {
        // Example: animate on with showSpeed 1 gives a 1-second wait; animate off gives 0, so the
        // coroutine continues on the next frame.
        this.showTime = this.settings.animate == true ? this.settings.showSpeed : 0f;
        this.hideTime = this.settings.animate == true ? this.settings.hideSpeed : 0f;
    }

    public void Show()
    {
        // A window shown without a prior Init is initialized with whatever windowType and
        // fromObjectSystem it currently holds.
        this.Init(this.windowType, this.fromObjectSystem);
        StartCoroutine(this.ShowInternal());
    }

    IEnumerator ShowInternal()
    {
        if (this.OnShowStart != null) this.OnShowStart(this);
        this.settings.ApplyOnShowStart(this);
        
        // Taps are subscribed before the wait, so the buttons already respond during the show
        // animation.
        this.settings.SubscribeEvents(this);
        
        // WaitForSeconds follows scaled time, so Time.timeScale stretches or pauses the show.
        yield return new WaitForSeconds(this.showTime);

        this.settings.ApplyOnShowEnd(this);
        if (this.OnShowEnd != null) this.OnShowEnd(this);

        if (this.settings.type == Window.Settings.Type.Timed)
        {
            this.Hide(this.settings.time);
        }
    }
    
    public void Hide(TBComponent evt)
    {
        this.Hide();
    }

    public void Hide(float delay)
    {
        StartCoroutine(this.HideInternal(delay));
    }

    public void Hide()
    {
        StartCoroutine(this.HideInternal());
    }
    
    IEnumerator HideInternal(float delay = 0f)
    {

        Windows.OnWindowHideStart(this);
        
        // A negative delay counts as zero, and zero skips the extra wait entirely.
        if (delay < 0f) delay = 0f;
        if (delay > 0f)
        {
            yield return StartCoroutine(WaitForSecondsFixed(delay));
        }
        
        this.settings.ApplyOnHideStart(this);
        if (this.OnHideStart != null) this.OnHideStart(this);

        yield return new WaitForSeconds(this.hideTime);

        // OnHideEnd fires before ApplyOnHideEnd, which destroys the game object.
        if (this.OnHideEnd != null) this.OnHideEnd(this);
        this.settings.ApplyOnHideEnd(this);
        
        // Still runs after the Destroy call above, because destruction is deferred to the end of
        // the frame.
        this.settings.UnsubscribeEvents(this);
    }

    public void SendEvent(System.Object obj)
    {
        if (this.OnManualEvent != null) this.OnManualEvent(this, obj);
    } 

    /// <summary>
    /// Once anything subscribes to OnEvent, it takes every tap and hideOnNullEvent no longer
    /// applies.
    /// </summary>
    public void SendEvent(TBTap evt)
    {
        if (this.OnEvent != null) {
            this.OnEvent(this, evt);
        } else {
            if (this.settings.hideOnNullEvent == true)
            {
                this.Hide();
            }
        }
    }

    public void ArrangeButtonsByCircle(Vector2 position, float radius, float angle)
    {
        var buttonPosition = Vector2.zero;
        // An empty events array leaves the loop with nothing to do.
        var count = this.settings.events.Length;
        for (int i = 0; i < count; ++i)
        {
            // Adds the offset MathX gives for button i of count to the centre position; z is set
            // to 0 in the next line.
            buttonPosition = position + MathX.ArrangeByCircle(i, count, angle, radius, 0f);
            this.settings.events[i].transform.localPosition = new Vector3(buttonPosition.x, buttonPosition.y, 0f);
        }
        
    }

}
