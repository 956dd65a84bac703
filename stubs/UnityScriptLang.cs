// Stand-in for the UnityScript runtime (UnityScript.Lang): the JavaScript-style Array and the
// parseInt built-in. Written from the game's calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public Array() { }
        public Array(IEnumerable values) { foreach (var v in values) items.Add(v); }
        public static implicit operator Array(System.Array values) => new Array(values);
        public int length => items.Count;
        /// <summary>Writing at index length appends.</summary>
        public object this[int index]
        {
            get => items[index];
            set { if (index == items.Count) items.Add(value); else items[index] = value; }
        }
        public void Add(object value) => items.Add(value);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string s) => int.TryParse(s, out var i) ? i : 0;
        public static int parseInt(float f) => (int)f;
    }
}
