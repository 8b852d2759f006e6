/*
 * Gives BOSS_SKILL keyed storage: a static LIST shared by all instances, with GetKey1 returning
 * the ID and OnAlloc setting it.
 */
namespace Raldevex
{
    public class T_BOSS_SKILL : BOSS_SKILL, IContents<E_BOSS_SKILL>
    {
        public static Container_C1<T_BOSS_SKILL, E_BOSS_SKILL> LIST = new Container_C1<T_BOSS_SKILL, E_BOSS_SKILL>();

        public E_BOSS_SKILL GetKey1()
        {
            return ID;
        }
        public void OnAlloc(E_BOSS_SKILL key)
        {
            ID = key;
        }
        public void OnFree() { }
        public void Dispose() { }
    }
}
