// Stand-in of the Unity engine's script runtime (UnityScript and Boo helpers) for running the game
// without it: the JavaScript-style Array, length of built-in arrays, enumeration and string concat.
using System;
using System.Collections;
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

    public static class Extensions
    {
        public static int get_length(System.Array a) => a.Length;
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => obj is IEnumerable e ? e.GetEnumerator() : new object[0].GetEnumerator();
        // Writes a changed value-type element back into the enumerated collection: nothing to do for
        // the reference types (Transforms) the game enumerates.
        public static void Update(IEnumerator e, object newValue) { }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(object lhs, string rhs) => Convert.ToString(lhs) + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + Convert.ToString(rhs);
    }
}
