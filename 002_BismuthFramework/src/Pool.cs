using System.Collections.Generic;

namespace Bismuth.Framework
{
    /// <summary>
    /// A fixed number of reusable items; Get gives null when none is free.
    /// </summary>
    public class Pool<T> where T : class, new()
    {
        private readonly Stack<T> _free = new Stack<T>();

        public Pool(int size)
        {
            for (int i = 0; i < size; i++)
            {
                _free.Push(new T());
            }
        }

        public T Get()
        {
            return _free.Count > 0 ? _free.Pop() : null;
        }

        public void Release(T item)
        {
            _free.Push(item);
        }
    }
}
