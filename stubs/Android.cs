// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject: each object
// keeps the calls made on it, and a call that returns nothing, such as startActivity, prints itself
// with its arguments and the calls that they keep.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string name;
        public readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            name = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";
        }

        // As the intent's builder calls do in Java, a call returns the object it was made on.
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            Console.WriteLine("Android: " + name + "." + calls[calls.Count - 1]);
        }

        public override string ToString()
        {
            return calls.Count == 0 ? name : name + " { " + string.Join("; ", calls) + " }";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // A static field is named by its class, as the value it stands for.
        public T GetStatic<T>(string fieldName)
        {
            string field = name + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}
