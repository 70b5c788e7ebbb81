// Stand-in of the Unity engine's script runtime (UnityScript) for running the game without it: the
// JavaScript-style Array.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    // A list of objects (JavaScript Array).
    public class Array
    {
        readonly List<object> items = new List<object>();

        public Array() { }

        public static implicit operator Array(System.Array a)
        {
            var r = new Array();
            if (a != null) foreach (var e in a) r.items.Add(e);
            return r;
        }

        // Setting past the end grows the list.
        public object this[int index]
        {
            internal get => items[index];
            set { while (items.Count <= index) items.Add(null); items[index] = value; }
        }

        // A built-in array of the given element type, each element converted to it.
        public System.Array ToBuiltin(Type type)
        {
            var r = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                var v = items[i];
                if (v != null && !type.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, type);
                r.SetValue(v, i);
            }
            return r;
        }
    }
}
