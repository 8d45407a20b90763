/*
 * Keeps a static list of open windows in creation order, treating the last entry as the top
 * window, and gives each new window a camera depth and z position that grow by fixed steps. Show
 * loads the window prefab and adds it to the list. It then calls OnWindowCreate, which sets depth
 * and position, turns off UI input on the window below and may register the camera with the input
 * manager. Only after that does it run Init and Show, so the show animations already see the final
 * depth. A window leaves the list when its hide starts, and its destruction rolls the depth
 * counter back and re-enables input on the new top window. Every static helper reads the singleton
 * set in Awake, so a Windows component must have awakened before any window is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ME;
using UnityEngine;

namespace ObreDor
{
    [ExecuteInEditMode]
	public class Windows : MonoBehaviourExt
	{
        /// <summary>
        /// Manager-level animations; each supported one is given this object's transform as its
        /// component storage once, in Awake.
        /// </summary>
        public WindowAnimation[] windowAnimations;
        /// <summary>
        /// Resources paths indexed by the integer value of WindowType, so the entry order must
        /// follow the enum's values.
        /// </summary>
        public string[] typesStrings;
        public Tweener tweener;
        public static Windows instance;
        
        /// <summary>
        /// Each window with a non-static depth gets the counter after one step: the first gets
        /// 20.5, the second 21.0.
        /// </summary>
        float currentDepth = 20f;
        float depthStep = 0.5f;
        /// <summary>
        /// Each window is placed one step further along z than the last (first at 1100). Nothing in
        /// the shown code lowers this value, so it only grows.
        /// </summary>
        float zPosition = 1000f;
        float zPositionStep = 100f;

        public void Awake()
        {
            // Only the first Windows to awake becomes the instance; later ones return before
            // initializing anything.
            if (Windows.instance != null) return;
            Windows.instance = this;
            // ExecuteInEditMode makes Awake run in the editor too, so the animations are
            // initialized only in play mode.
            if (Application.isPlaying == true) {
                foreach (var animation in this.windowAnimations)
                {
                    if (animation.IsSupported())
                    {
                        animation.OnInit(this.transform);
                    }
                }
            }
        }
        /// <summary>
        /// Creation order, with the last entry as the top window; entries are removed when hiding
        /// starts, not when the window is destroyed.
        /// </summary>
        static readonly List<Window> windows = new List<Window>();

        static float GetNextDepth()
        {
            Windows.instance.currentDepth += Windows.instance.depthStep;
            return Windows.instance.currentDepth;
        }

        static Vector3 GetNextPosition()
        {
            Windows.instance.zPosition += Windows.instance.zPositionStep;
            return new Vector3(0f, 0f, Windows.instance.zPosition);
        }

        public static int GetCountCreatedWithPostEffect()
        {
            return Windows.GetWindowsWithPostEffect().Count;
        }

        public static int GetCountCreated()
        {
            return windows.Count;
        }

        public static Window GetWindow(int index)
        {
            // An index outside 0..Count-1 gives null instead of throwing.
            if (index < 0 || Windows.windows.Count <= index) return null;
            return Windows.windows[index];
        }

        public static Window GetWindowWithPostEffect(int index, Window exclude = null)
        {
            var withEffect = Windows.GetWindowsWithPostEffect();
            // Example: post-effect windows [A, B], index 1, exclude B gives A; with only [B],
            // index 0, exclude B, the index drops to -1 and the result is null.
            if (index < 0 || withEffect.Count <= index) return null;
            // Where the index-th is the excluded window, the one under it is taken instead.
            if (withEffect[index] == exclude) --index;
            return index < 0 ? null : withEffect[index];
        }

        static List<Window> GetWindowsWithPostEffect()
        {
            // A window counts as a post-effect window when any animation in its own settings
            // reports IsPostEffect. The list is rebuilt on each call.
            return Windows.windows.Where(window => window.settings.windowAnimations.Any(animation => animation.IsPostEffect())).ToList();
        }

        public static Window GetLastWindow()
        {
            var count = Windows.GetCountCreated();
            if (count == 0) return null;
            return Windows.windows[count - 1];
        }
        
        public static float GetDepthStep()
        {
            return Windows.instance.depthStep;
        }

        public static void OnWindowHideStart(Window window)
        {
            // Removing the window here means it stops counting as the top or as a post-effect
            // window while its hide delay and animation still run.
            Windows.windows.Remove(window);
        }
        
        public static void OnWindowDestroy(MonoBehaviourExt obj)
        {
            var win = obj as Window;
            if (win == null) return;
            
            // Undoes the step taken in GetNextDepth so depths stay compact; a window whose depth was
            // static took no step.
            if (win.settings.depthIsStatic == false) Windows.instance.currentDepth -= Windows.instance.depthStep;
            
            // Unsubscribing stops a second destroy notification from rolling the depth counter
            // back twice.
            win.OnDestroyEvent -= Windows.OnWindowDestroy;
            
            if (win.settings.registerCameraEvents == true)
            {
                Windows.UnregisterCamera(win.camera);
            }
            
            // A window that went through Hide has already left the list, so the last remaining
            // entry is the new top and gets its UI input back.
            var count = Windows.windows.Count;
            if (count == 0)
            {
                Windows.OnAllWindowsClosed();
                
            } else {

                var topWindow = Windows.windows[count - 1];
                topWindow.TurnOnUIEvents();
            }
        }

        public static void OnWindowCreate(Window window, object fromObject)
        {
            // A static-depth window keeps the camera depth it was given in its prefab and leaves
            // the counter unchanged.
            if (window.settings.depthIsStatic == false) window.camera.depth = Windows.GetNextDepth();
            window.transform.position = Windows.GetNextPosition();
            
            var count = Windows.windows.Count;
            Window previousWindow = null;
            // CreateInstance has already appended the new window, so it sits at count - 1 and the
            // window under it at count - 2. With a single window there is no previous one.
            if (count > 1) previousWindow = Windows.windows[count - 2];
            if (previousWindow != null) {

                previousWindow.TurnOffUIEvents();

            }
            
            if (window.settings.registerCameraEvents == true)
            {
                Windows.RegisterCamera(window.camera);
            }
        }

        public static void OnAllWindowsClosed()
        {
        }

        public static void UnregisterCamera(Camera camera)
        {
            TBInputManager.RemoveCamera(camera);
        }

        public static void RegisterCamera(Camera camera)
        {
            TBInputManager.AddCamera(camera);
        }
        
        public static Window Show(WindowType windowType)
        {
            return Windows.Show(windowType, null);
        }

        public static Window Show(WindowType windowType, object fromObject)
        {
            var windowInstance = Windows.CreateInstance(windowType);
            // Keeps the window alive across scene loads; it then goes away only through its own
            // hide path or another Destroy.
            DontDestroyOnLoad(windowInstance);
            
            // Depth is set before Init and Show because the post-effect animations place their
            // cameras relative to window.camera.depth when showing starts.
            Windows.OnWindowCreate(windowInstance, fromObject);
            
            windowInstance.Init(windowType, fromObject);
            windowInstance.Show();
            return windowInstance;
        }

        private static Window Instantiate_INTERNAL(WindowType windowType)
        {
            // Casts the enum to an index into typesStrings, loads that prefab from Resources and
            // clones it.
            return Instantiate(Resources.Load<Window>(Windows.instance.typesStrings[(int)windowType]));
        }
        
        private static Window CreateInstance(WindowType windowType)
        {
            var window = Windows.Instantiate_INTERNAL(windowType);

            // Subscribing here lets the destruction roll back depth, unregister the camera and
            // re-enable input on the window beneath.
            window.OnDestroyEvent += Windows.OnWindowDestroy;
            
            Windows.windows.Add(window);
            
            return window;
        }
    }
}
