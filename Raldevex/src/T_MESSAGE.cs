/*
 * Keys MESSAGE entries by ID for a static LIST shared by all instances. OnAlloc sets the key,
 * GetKey1 returns it, and the other two methods do nothing.
 */
namespace Raldevex
{
    public class T_MESSAGE : MESSAGE, IContents<E_MESSAGE>
    {
        public static Container_C1<T_MESSAGE, E_MESSAGE> LIST = new Container_C1<T_MESSAGE, E_MESSAGE>();
        public E_MESSAGE GetKey1()
        {
            return ID;
        }
        public void OnAlloc(E_MESSAGE key)
        {
            ID = key;
        }
        public void OnFree() { }
        public void Dispose() { }
    }
}
