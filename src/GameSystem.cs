/*
 * Wraps Unity's global random generator and seeds it once in Awake, so runs repeat the same
 * sequence. It also offers a keyed integer draw that limits how often one value repeats, and a
 * linear range-mapping helper.
 */
using UnityEngine;
using System.Collections;

public class GameSystem : MonoBehaviour {
    public static GameSystem instance;
    public int seedToSetup = 256;
    private bool seedApplied = false;
    private bool useSeed = true;

    private void Awake() {
        instance = this;
        if (useSeed && !seedApplied) {
            setSeed(seedToSetup);
            seedApplied = true;
        }
    }
    public static void setSeed(int _seed) {
        Random.seed = _seed;
    }
    public static int RandomRange(int min, int max) {
        return Random.Range(min, max);
    }
    private static Hashtable randomIntegers;
    /// <summary>
    /// Keeps, for each key, the values drawn since the last reset. If the new draw already appears
    /// more than allow times, it moves up by one, wraps to min at max, and the history restarts.
    /// With min 0, max 3, allow 1 and history [2, 2], a draw of 2 counts 2, becomes 3, wraps to 0,
    /// and the history becomes [0].
    /// </summary>
    public static int RandomRange(int min, int max, string key, int allow = 1) {
        if(randomIntegers == null) {
            randomIntegers = new Hashtable();
        }
        int randomInteger = Random.Range(min, max); 
        System.Collections.Generic.List<int> list;
        if(randomIntegers.Contains(key)) {
            list = randomIntegers[key] as System.Collections.Generic.List<int>;
            int numOf = 0;
            foreach(int integer in list) {
                if(randomInteger == integer) {
                    numOf += 1;
                }
            }
            if(numOf > allow) {
                randomInteger += 1;
                if(randomInteger >= max) {
                    randomInteger = min;
                }
                list.Clear();
            }
            list.Add(randomInteger);
            // Hashtable.Add throws on an existing key, so the entry is removed before the list is
            // added back.
            randomIntegers.Remove(key);
        }
        else {
            list = new System.Collections.Generic.List<int>();
            list.Add(randomInteger);
        }
        randomIntegers.Add(key, list);
        return randomInteger; 
    }
    public static float RandomRange(float min, float max) {
        return Random.Range(min, max);
    }
    public static float mapRange(float a1, float a2, float b1, float b2, float s) {
        // Maps s linearly from [a1, a2] onto [b1, b2]: mapRange(0, 10, 0, 100, 5) gives 50. If a1
        // equals a2, this divides by zero.
        return b1 + ((s - a1) * (b2 - b1) / (a2 - a1));
    }

}
