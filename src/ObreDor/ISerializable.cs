/*
 * Saves an object as a string-keyed dictionary and loads it back from one.
 */
using System.Collections.Generic;

namespace ObreDor
{
    public interface ISerializable
    {
        Dictionary<string, object> Save();
        void Load(Dictionary<string, object> data);
    }
}
