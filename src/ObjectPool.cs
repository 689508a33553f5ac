using System;
using System.Collections.Generic;

/// <summary>
/// Per-type pool of plain objects. A reused object keeps the fields it had when returned, so callers
/// set them again. Locked: objects are taken on the socket thread and returned on the main thread.
/// </summary>
public static class ObjectPool {
    private static readonly Dictionary<Type, Stack<object>> pool = new Dictionary<Type, Stack<object>>();

    /// <summary>
    /// ctorArgs are used only when a new object has to be made.
    /// </summary>
    public static object getObject(Type type, params object[] ctorArgs) {
        lock (pool) {
            Stack<object> stack;
            if (pool.TryGetValue(type, out stack) && stack.Count > 0)
                return stack.Pop();
        }
        return Activator.CreateInstance(type, ctorArgs);
    }

    public static void addToPool(object obj) {
        if (obj == null)
            return;
        lock (pool) {
            Stack<object> stack;
            if (!pool.TryGetValue(obj.GetType(), out stack))
                pool[obj.GetType()] = stack = new Stack<object>();
            if (!stack.Contains(obj))
                stack.Push(obj);
        }
    }
}
